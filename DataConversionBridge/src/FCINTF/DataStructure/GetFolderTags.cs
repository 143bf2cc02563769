/*
 * Folder listing result holding a parent id, a list of FCI_TAG entries and two integer counters,
 * alongside the inherited Result status.
 */
using System.Collections.Generic;

namespace DataConversionBridge.FCINTF.DataStructure
{
    public class GetFolderTags : AbsClsResult
    {
        /// <summary>
        /// 上级文件夹id
        /// </summary>
        private string parentId = string.Empty;

        /// <summary>
        /// 上级文件夹id
        /// </summary>
        public string ParentId
        {
            get
            {
                return parentId;
            }

            set
            {
                parentId = value;
            }
        }

        /// <summary>
        /// Size and Count are stored independently; nothing keeps either equal to Subs.Count.
        /// </summary>
        private int size;

        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// 子文件夹列表
        /// </summary>
        private List<FCI_TAG> subs = new List<FCI_TAG>();
        /// <summary>
        /// 子文件夹列表
        /// </summary>
        public List<FCI_TAG> Subs
        {
            get
            {
                return subs;
            }

            // Subs is created eagerly rather than lazily, so after it is set to null the getter
            // returns null.
            set
            {
                subs = value;
            }
        }

        /// <summary>
        /// Starts at 0, even when Subs already holds entries.
        /// </summary>
        private int count;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }
    }
}
