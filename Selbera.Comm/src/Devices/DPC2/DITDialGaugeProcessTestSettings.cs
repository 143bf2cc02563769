/*
 * Process test settings for dial gauges; they add a readout format and whether tapping is on to
 * the shared settings.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 压力表的测试设置
    /// </summary>
    public class DITDialGaugeProcessTestSettings : DITProcessTestSettings
    {
        public ReadoutFormatType ReadoutFormat { get; set; }

        /// <summary>
        /// 是否轻敲
        /// </summary>
        public bool TapEnable { get; set; }
    }
}
