using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    ///  数字压力专家的状态
    /// </summary>
    [Serializable]
    public enum MaintainState
    {
        /// <summary>
        ///  未知
        /// </summary>
        UnKnown = -1,

        /// <summary>
        /// 高级功能使用状态
        /// </summary>
        AdvanceMaintain = 1,

        /// <summary>
        /// 非高级功能使用状态
        /// </summary>
        NotAdvanceMaintain = 0,
    }
}
