using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 电源类型
    /// </summary>
    [Serializable]
    public enum SourceMode
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = -1,

        /// <summary>
        /// 上电即IN输出
        /// </summary>
        ORIGINAL = 0,

        /// <summary>
        /// 输入是OUT输出+6mA
        /// </summary>
        CalAfter = 1,
    }
}
