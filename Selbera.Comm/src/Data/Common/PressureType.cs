namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// 压力类型: 表压、绝压、差压
    /// </summary>
    public enum PressureType : ushort
    {
        GAUGE_PRESSURE = 0,
        ABSOLUTE_PRESSURE = 1,
        DIFFERENTIAL_PRESSURE = 2,

        // DPC2 压力系列
        Type111 = GAUGE_PRESSURE,
        Type910 = ABSOLUTE_PRESSURE,
        Type911 = DIFFERENTIAL_PRESSURE,

        None = 0xFF
    }
}
