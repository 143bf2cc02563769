namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 回路变送器
    /// </summary>
    public class DILoopTransmitter : DIInstrument
    {
    }
}
