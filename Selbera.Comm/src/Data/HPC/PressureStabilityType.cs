using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// UnKnown is -1, so Fixed is 0 and Optimal 1; default is Fixed.
    /// </summary>
    [Serializable]
    public enum PressureStabilityType
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,

        /// <summary>
        /// 固定
        /// </summary>
        Fixed,

        /// <summary>
        /// 优化
        /// </summary>
        Optimal,
    }
}
