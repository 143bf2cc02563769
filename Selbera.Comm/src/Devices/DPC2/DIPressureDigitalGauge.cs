namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 数字压力表
    /// </summary>
    public class DIPressureDigitalGauge : DIPressureInstrument
    {
    }
}
