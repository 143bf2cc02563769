namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 阀门开度表
    /// </summary>
    public class DIValveOpeningMeter : DIPressureInstrument
    {
    }
}
