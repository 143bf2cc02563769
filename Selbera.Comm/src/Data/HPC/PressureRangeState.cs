using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 压力表量程状态
    /// </summary>
    [Serializable]
    public enum PressureRangeState
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,

        /// <summary>
        /// 高
        /// </summary>
        High = 0,

        /// <summary>
        /// 低
        /// </summary>
        Low,
    }
}
