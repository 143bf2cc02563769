/*
 * Immutable test point: the value and its decimal count are set only by the constructor, as in new
 * DITPoint(12.5, 2).
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 测试点
    /// </summary>
    public class DITPoint
    {
        public DITPoint(double value, int decimals)
        {
            Value = value;
            Decimals = decimals;
        }

        public double Value { get; private set; }

        public int Decimals { get; private set; }
    }
}
