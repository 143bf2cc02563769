/*
 * Calibration mode codes; only Mode1 exists, with -1 marking unknown.
 */
using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 开关自动校准方式
    /// </summary>
    [Serializable]
    public enum PressureSwitchAutoCalibrationMode
    {
        UnKnown = -1,

        Mode1 = 1,
    }
}
