/*
 * Allowed-error settings: how the error is computed, how the range may be split, and one error
 * entry for each segment.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 允许误差
    /// </summary>
    public class DITError
    {
        public ErrorCalType CalType { get; set; }

        public ErrorDivideType DivideType { get; set; }

        /// <summary>
        /// 各分段的误差
        /// </summary>
        public DISegmentError[] Errors { get; set; }
    }
}
