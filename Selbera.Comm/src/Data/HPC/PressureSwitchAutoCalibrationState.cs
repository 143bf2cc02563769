using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 压力开关自动校准状态
    /// </summary>
    [Serializable]
    public enum PressureSwitchAutoCalibrationState
    {
        /// <summary>
        /// Stop is 0, so default(PressureSwitchAutoCalibrationState) is Stop, not UnKnown.
        /// </summary>
        UnKnown = -1,
        Stop = 0,           //未开始
        Start = 1,          //已开始
        StopNarrow = 2,     //未完成 (进入压力区间过窄)
    }
}
