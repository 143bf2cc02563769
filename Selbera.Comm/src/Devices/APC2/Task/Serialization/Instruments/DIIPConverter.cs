namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 电气阀门定位器(I/P)
    /// </summary>
    public class DIIPConverter : DIPressureInstrument
    {
    }
}
