namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 量程的位数与上下限设置
    /// </summary>
    public class DITRangeSetting
    {
        public int DigitsLower { get; set; }

        public int DigitsUpper { get; set; }

        public double LowerLimit { get; set; }

        public double UpperLimit { get; set; }
    }
}
