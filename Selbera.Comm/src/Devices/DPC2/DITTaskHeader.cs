using System;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 任务的概要
    /// </summary>
    public class DITTaskHeader
    {
        /// <summary>
        /// 任务(仪表)的 ID
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// 查询结果所用的 ID
        /// </summary>
        public Guid ItemID { get; set; }

        public string Name { get; set; }

        public string SN { get; set; }

        public Guid GroupID { get; set; }

        /// <summary>
        /// LocalFile is 1 and Manual is 2, and no member is 0, so an unset header holds a value
        /// that names no member.
        /// </summary>
        public CreationFlag CreationFlag { get; set; }
    }
}
