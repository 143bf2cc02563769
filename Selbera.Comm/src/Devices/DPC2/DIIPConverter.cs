namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 电气阀门定位器(I/P)
    /// </summary>
    public class DIIPConverter : DIPressureInstrument
    {
    }
}
