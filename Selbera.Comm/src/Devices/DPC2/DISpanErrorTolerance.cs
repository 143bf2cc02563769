/*
 * Error limit, given as an accuracy value with its decimal count and the unit it is expressed in.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 量程误差限
    /// </summary>
    public class DISpanErrorTolerance
    {
        public double Accuracy { get; set; }

        public int AccuracyDecimals { get; set; }

        public DIUnit ToleranceUnit { get; set; }
    }
}
