/*
 * Tag record holding a parent folder id, a tag id, a name and a serial-number string.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// All four strings start as null rather than string.Empty, unlike the tag strings in
    /// DownloadTag and UploadNextTag.
    /// </summary>
    public class FCI_TAG
    {
        /// <summary>
        /// 父文件夹ID
        /// </summary>
        private String parentId;

        /// <summary>
        /// 父文件夹ID
        /// </summary>
        public String ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        private String id;
        /// <summary>
        /// 标签Id
        /// </summary>
        public String Id
        {
            get { return id; }
            set { id = value; }
        }

        private String name;
        /// <summary>
        /// 标签名字
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Plain string with no format check.
        /// </summary>
        private String sn;
        /// <summary>
        /// 标签的设备ID
        /// </summary>
        public String Sn
        {
            get { return sn; }
            set { sn = value; }
        }


    }
}
