/*
 * Folder that groups tasks; folders nest through ParentGroupID, and the child folder and task
 * counts are stored values, not computed here.
 */
using System;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 文件夹
    /// </summary>
    public class DITGroup
    {
        public Guid ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 上级文件夹, 根目录为 Guid.Empty
        /// </summary>
        public Guid ParentGroupID { get; set; }

        public int ChildGroupCount { get; set; }

        public int ChildTaskCount { get; set; }
    }
}
