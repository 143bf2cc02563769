namespace Selbera.Comm.Devices.HPCTask
{
    public enum DIUnitType : byte
    {
        /*below three item cannot be changed*/
        /*should be same as CDP : PressureType*/
        Undefined = byte.MinValue,
        Pressure = 1,
        /// <summary>
        /// Temperature is implicitly 2; the values 3 to 10 name no member.
        /// </summary>
        Temperature,


        /*add new meter type below*/
        Current = 11,
        Voltage = 12,
        Resistance = 13,
        Frequency = 14,
        Percent = 15,
        Position = 16,


        Textual = 100

    };
}
