namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 压力传感器
    /// </summary>
    public class DIPressureTransducer : DIPressureInstrument
    {
    }
}
