using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    ///  电源检查项目
    /// </summary>
    [Serializable]
    public enum SourceItem
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// 控制电流
        /// </summary>
        mA,
    }
}
