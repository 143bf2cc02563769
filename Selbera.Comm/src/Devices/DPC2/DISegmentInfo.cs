/*
 * Bounds of one error segment; each bound keeps its own decimal count, and both bounds share one
 * unit.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 分段的范围
    /// </summary>
    public class DISegmentInfo
    {
        public double Lower { get; set; }

        public int LowerDecimals { get; set; }

        public double Upper { get; set; }

        public int UpperDecimals { get; set; }

        public DIUnit Unit { get; set; }
    }
}
