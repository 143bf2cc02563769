/*
 * One process reading that pairs an input value with its output value.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 过程测试点的读数
    /// </summary>
    public class DITResultProcessPoint
    {
        public double InputValue { get; set; }

        public double OutputValue { get; set; }
    }
}
