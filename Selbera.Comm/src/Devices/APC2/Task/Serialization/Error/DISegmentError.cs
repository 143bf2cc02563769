namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 一段量程上的误差
    /// </summary>
    public class DISegmentError
    {
        public ErrorType ErrorType { get; set; }

        public DISegmentInfo SegmentInfo { get; set; }

        /// <summary>
        /// 允差
        /// </summary>
        public DISpanErrorTolerance Tolerace { get; set; }
    }
}
