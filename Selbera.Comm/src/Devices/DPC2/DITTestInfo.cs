/*
 * Test settings: an indication flag plus the process settings, which may be any subclass.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 测试设置
    /// </summary>
    public class DITTestInfo
    {
        public bool IndicationEnable { get; set; }

        public DITProcessTestSettings ProcessSetting { get; set; }
    }
}
