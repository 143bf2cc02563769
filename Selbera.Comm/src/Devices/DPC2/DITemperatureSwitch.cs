/*
 * Temperature switch task: action direction, contact type, the set point with its decimal count,
 * deadband bounds and test time, on top of the temperature sensor fields.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 温度开关
    /// </summary>
    public class DITemperatureSwitch : DITemperatureInstrument
    {
        public SwitchSetActionType SetActionType { get; set; }

        public SwitchCategory SwitchCategory { get; set; }

        /// <summary>
        /// 设定点
        /// </summary>
        public double SetPoint { get; set; }

        public double DeadbandMax { get; set; }

        public double DeadbandMin { get; set; }

        public int SetpointDecimals { get; set; }

        /// <summary>
        /// 测试时间(秒)
        /// </summary>
        public uint TestTime { get; set; }
    }
}
