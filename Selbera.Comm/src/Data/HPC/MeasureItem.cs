using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 测量项目
    /// </summary>
    [Serializable]
    public enum MeasureItem
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// 测量电流
        /// </summary>
        mA,

        /// <summary>
        /// 测量电压
        /// </summary>
        V,

        /// <summary>
        /// 开关检查
        /// </summary>
        Switch,

        /// <summary>
        /// PNP开关
        /// </summary>
        PNPSwitch,

        /// <summary>
        /// NPN开关
        /// </summary>
        NPNSwitch,
    }
}
