using System;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 任务头: 任务查询的返回
    /// </summary>
    public class DITTaskHeader
    {
        public Guid ID { get; set; }

        public Guid ItemID { get; set; }

        public string Name { get; set; }
    }
}
