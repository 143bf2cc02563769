/*
 * Plain folder record made of id, name and parent id strings.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 文件夹结构体
    /// </summary>
    public class FCI_FOLDER
    {
        /// <summary>
        /// These strings start as null, not string.Empty as in the result types, so callers must
        /// handle null until they are set.
        /// </summary>
        private string id;
        /// <summary>
        /// 文件夹ID
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name;
        /// <summary>
        /// 文件夹名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Keeps the parent as an id string only; no reference to an FCI_FOLDER object is held.
        /// </summary>
        private string parentId;
        /// <summary>
        /// 父文件夹ID
        /// </summary>
        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

    }
}
