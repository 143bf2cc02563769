/*
 * Allowed error for one segment: the error kind, the segment's bounds and the tolerance that
 * applies within them.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 一个分段的误差
    /// </summary>
    public class DISegmentError
    {
        public ErrorType ErrorType { get; set; }

        public DISegmentInfo SegmentInfo { get; set; }

        public DISpanErrorTolerance Tolerace { get; set; }
    }
}
