/*
 * Abstract base for temperature tasks: thermocouple or not, sensor identity, cold-junction
 * settings, and RTD wire count.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 温度仪表
    /// </summary>
    public abstract class DITemperatureInstrument : DIInstrument
    {
        /// <summary>
        /// 是否热电偶
        /// </summary>
        public bool IsTC { get; set; }

        public string TSensorName { get; set; }

        public string TSensorSN { get; set; }

        /// <summary>
        /// 内部冷端补偿
        /// </summary>
        public bool InnerCJCEnable { get; set; }

        public double CjcFixedValue { get; set; }

        /// <summary>
        /// Wires values equal the wire count; a new instance holds 0, which matches none of them,
        /// until Wire is set.
        /// </summary>
        public Wires Wire { get; set; }
    }
}
