using System;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 结果头: 结果查询的返回
    /// </summary>
    public class DITRsultInfoHeader
    {
        public Guid ID { get; set; }

        public DateTime ExecuteDateTime { get; set; }

        public ResultType ResultType { get; set; }
    }
}
