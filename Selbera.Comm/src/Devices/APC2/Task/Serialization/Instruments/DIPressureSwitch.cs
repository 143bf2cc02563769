/*
 * Pressure switch task: adds the action direction, dry or wet contact, the set point and deadband
 * bounds as floats, and the decimal count kept with the set point.
 */
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 压力开关
    /// </summary>
    public class DIPressureSwitch : DIPressureInstrument
    {
        public SwitchSetActionType SetActionType { get; set; }

        public SwitchCategory SwitchCategory { get; set; }

        public float SetPoint { get; set; }

        public float DeadbandMax { get; set; }

        public float DeadbandMin { get; set; }

        public int SetpointDecimals { get; set; }
    }
}
