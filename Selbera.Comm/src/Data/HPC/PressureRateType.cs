using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 升压速率
    /// </summary>
    [Serializable]
    public enum PressureRateType
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// 最大
        /// </summary>
        Max,

        /// <summary>
        /// 缓慢增加
        /// </summary>
        Custom,
    }
}
