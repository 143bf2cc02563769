using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 气密性检查状态
    /// </summary>
    [Serializable]
    public enum TestState
    {
        /// <summary>
        /// 正向检查压力点失败
        /// </summary>
        PositivePresTestFailed = 0,

        /// <summary>
        /// 检查完成
        /// </summary>
        Completed = 1,

        /// <summary>
        /// 检查中
        /// </summary>
        InProgress = 2,

        /// <summary>
        /// 负向检查压力点失败
        /// </summary>
        NegativePresTestFailed = 3,

        /// <summary>
        /// 正向传感器越界
        /// </summary>
        PositivePersSensorOverproof = 4,

        /// <summary>
        /// 负向传感器越界
        /// </summary>
        NegativePresSensorOverproof = 5,

        /// <summary>
        /// 异常
        /// </summary>
        Exception = 6,

        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = 7,
    }
}
