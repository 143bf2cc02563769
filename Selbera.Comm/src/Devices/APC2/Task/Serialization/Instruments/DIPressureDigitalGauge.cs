namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 数字压力表
    /// </summary>
    public class DIPressureDigitalGauge : DIPressureInstrument
    {
    }
}
