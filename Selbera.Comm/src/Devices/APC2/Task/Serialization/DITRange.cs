namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 量程
    /// </summary>
    public class DITRange
    {
        public string Accuracy { get; set; }

        public int Decimals { get; set; }

        public int Digits { get; set; }

        public string Name { get; set; }

        public DITRangeSetting Setting { get; set; }

        public double LRV { get; set; }

        public double URV { get; set; }

        public DIUnit Unit { get; set; }
    }
}
