namespace DataConversionBridge.FCINTF.DataStructure
{
    internal class AddFolder : AbsClsResult
    {
        /// <summary>
        /// 文件夹名称
        /// </summary>
        private string folderName = string.Empty;

        /// <summary>
        /// 文件夹名称
        /// </summary>
        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }

        /// <summary>
        /// 父文件夹Id
        /// </summary>
        private string parentId = string.Empty;

        /// <summary>
        /// 父文件夹Id
        /// </summary>
        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        /// <summary>
        /// 文件夹在校验仪中的位置
        /// </summary>
        private string locationInCalibrator = string.Empty;

        /// <summary>
        /// 文件夹在校验仪中的位置
        /// </summary>
        public string LocationInCalibrator
        {
            get { return locationInCalibrator; }
            set { locationInCalibrator = value; }
        }
    }
}
