/*
 * Holds one boolean per capability flag, each kept in its own private field behind a plain get/set
 * property with no checks or side effects. Every flag starts false on a new instance, so a
 * capability reads as off until a caller sets it. The flags are independent of each other: setting
 * one never changes another, and none of them defaults to true.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 校准容量的结构体
    /// </summary>
    public class CalCapabilitiesEnable
    {
        /// <summary>
        /// Backing field for FCI_CAP_ID, false until the property is set.
        /// </summary>
        private bool _FCI_CAP_ID;

        /// <summary>
        /// Has no summary, unlike most flags here, and reads and writes the backing field directly.
        /// </summary>
        public bool FCI_CAP_ID
        {
            get { return _FCI_CAP_ID; }
            set { _FCI_CAP_ID = value; }
        }

        private bool _FCI_CAP_CALINFO;

        /// <summary>
        /// 校准仪器信息
        /// </summary>
        public bool FCI_CAP_CALINFO
        {
            get { return _FCI_CAP_CALINFO; }
            set { _FCI_CAP_CALINFO = value; }
        }

        private bool _FCI_CAP_DATESET;

        /// <summary>
        /// 最近的校准日期
        /// </summary>
        public bool FCI_CAP_DATESET
        {
            get { return _FCI_CAP_DATESET; }
            set { _FCI_CAP_DATESET = value; }
        }

        private bool _FCI_CAP_TEMPSTD;

        /// <summary>
        /// ITS90 积分
        /// </summary>
        public bool FCI_CAP_TEMPSTD
        {
            get { return _FCI_CAP_TEMPSTD; }
            set { _FCI_CAP_TEMPSTD = value; }
        }

        /// <summary>
        /// As with every flag here, the setter only stores the value; setting it true clears
        /// nothing by itself.
        /// </summary>
        private bool _FCI_CAP_MEMCLEAR;

        /// <summary>
        /// 清除校准仪器
        /// </summary>
        public bool FCI_CAP_MEMCLEAR
        {
            get { return _FCI_CAP_MEMCLEAR; }
            set { _FCI_CAP_MEMCLEAR = value; }
        }

        private bool _FCI_CAP_DOWNLOAD;

        /// <summary>
        /// Also has no summary; it is the same plain pass-through as the other flags.
        /// </summary>
        public bool FCI_CAP_DOWNLOAD
        {
            get { return _FCI_CAP_DOWNLOAD; }
            set { _FCI_CAP_DOWNLOAD = value; }
        }

        private bool _FCI_CAP_DLSETUP;

        /// <summary>
        /// Download Setup Instruction
        /// </summary>
        public bool FCI_CAP_DLSETUP
        {
            get { return _FCI_CAP_DLSETUP; }
            set { _FCI_CAP_DLSETUP = value; }
        }

        private bool _FCI_CAP_DLCLEANUP;

        /// <summary>
        /// FCI_CAP_DLCLEANUP
        /// </summary>
        public bool FCI_CAP_DLCLEANUP
        {
            get { return _FCI_CAP_DLCLEANUP; }
            set { _FCI_CAP_DLCLEANUP = value; }
        }

        private bool _FCI_CAP_TECHNAME;

        /// <summary>
        /// FCI_CAP_TECHNAME
        /// </summary>
        public bool FCI_CAP_TECHNAME
        {
            get { return _FCI_CAP_TECHNAME; }
            set { _FCI_CAP_TECHNAME = value; }
        }

        /// <summary>
        /// Last flag in the class, false by default like all the others.
        /// </summary>
        private bool _FCI_CAP_UPLOAD;

        /// <summary>
        /// FCI_CAP_UPLOAD
        /// </summary>
        public bool FCI_CAP_UPLOAD
        {
            get { return _FCI_CAP_UPLOAD; }
            set { _FCI_CAP_UPLOAD = value; }
        }
    }
}
