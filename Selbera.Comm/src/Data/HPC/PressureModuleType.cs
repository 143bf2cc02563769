using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// CDP的子类型
    /// </summary>
    [Serializable]
    public enum PressureModuleType
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// CDP模块
        /// </summary>
        CDP = 1,

        /// <summary>
        /// CDPH模块
        /// </summary>
        CDPH = 2,

        /// <summary>
        /// DPS100模块
        /// </summary>
        DPS100 = 3,
    }
}
