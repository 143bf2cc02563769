using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 表类仪表的过程测试设置
    /// </summary>
    public class DITDialGaugeProcessTestSettings : DITProcessTestSettings
    {
        public ReadoutFormatType ReadoutFormat { get; set; }

        public bool TapEnable { get; set; }
    }
}
