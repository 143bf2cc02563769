/*
 * Range of an input or output: lower and upper values, unit, digits, a name, and an accuracy kept
 * as text.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 量程
    /// </summary>
    public class DITRange
    {
        public string Accuracy { get; set; }

        public int Digits { get; set; }

        public double LRV { get; set; }

        public double URV { get; set; }

        public string Name { get; set; }

        public DIUnit Unit { get; set; }
    }
}
