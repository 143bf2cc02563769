namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 误差分段的上下限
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
