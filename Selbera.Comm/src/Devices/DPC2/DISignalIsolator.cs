namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 信号隔离器
    /// </summary>
    public class DISignalIsolator : DIInstrument
    {
    }
}
