namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 测试设置
    /// </summary>
    public class DITTestInfo
    {
        /// <summary>
        /// 示值测试
        /// </summary>
        public bool IndicationEnable { get; set; }

        /// <summary>
        /// 触点测试
        /// </summary>
        public bool ContactEnable { get; set; }

        public DITProcessTestSettings ProcessSetting { get; set; }
    }
}
