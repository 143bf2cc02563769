namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 变送器的测试设置
    /// </summary>
    public class DITTransmitterProcessTestSettings : DITProcessTestSettings
    {
        /// <summary>
        /// 是否回路供电
        /// </summary>
        public bool LoopCurrent { get; set; }
    }
}
