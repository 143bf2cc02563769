namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 量程误差允差
    /// </summary>
    public class DISpanErrorTolerance
    {
        public float Accuracy { get; set; }

        public int AccuracyDecimals { get; set; }

        public DIUnit ToleranceUnit { get; set; }
    }
}
