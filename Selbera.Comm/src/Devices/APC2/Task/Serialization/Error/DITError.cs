namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 误差设置
    /// </summary>
    public class DITError
    {
        public ErrorCalType CalType { get; set; }

        public ErrorDivideType DivideType { get; set; }

        /// <summary>
        /// 分段误差
        /// </summary>
        public DISegmentError[] Errors { get; set; }
    }
}
