using System;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 一次校验的结果
    /// </summary>
    public class DITResultInfo
    {
        public Guid InstrumentID { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// 环境温度
        /// </summary>
        public double Temperature { get; set; }

        public int TempUnitID { get; set; }

        public DateTime ExecuteDateTime { get; set; }

        public DITResultData ResultData { get; set; }
    }
}
