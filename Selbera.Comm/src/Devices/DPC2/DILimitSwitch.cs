/*
 * Limit switch task with current or voltage input. It derives directly from the base instrument,
 * so it has no pressure type or sensor fields; otherwise it matches the temperature switch, test
 * time included.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 限值开关(电流、电压输入)
    /// </summary>
    public class DILimitSwitch : DIInstrument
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
