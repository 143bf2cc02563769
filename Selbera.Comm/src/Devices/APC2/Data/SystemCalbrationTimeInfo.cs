using System;

namespace Selbera.Comm.Devices.APC2.Data
{
    /// <summary>
    /// 校验仪自身的校准信息: 上次校准时间、校准周期(天)
    /// </summary>
    public class SystemCalbrationTimeInfo
    {
        public DateTime CalbrationTime { get; set; }

        /// <summary>
        /// 校准周期, 单位: 天
        /// </summary>
        public int CalbrationCycleTime { get; set; }

        /// <summary>
        /// 超期是否提示
        /// </summary>
        public bool IsOutDuePrompt { get; set; }
    }
}
