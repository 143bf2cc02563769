/*
 * Holds the serial link settings for a DPC2 device in one shared DPC2Helper instance. It loads and
 * saves baud rate, retry count and retry timeout as values under a per-GUID registry key. It lists
 * the locations of USB devices matching a VID/PID pair and builds a capability bitmask from a JSON
 * file in the application's DPC2 folder. Until GetRegDataInfo runs, the properties keep their
 * defaults (9600, 0, 0). The remaining classes are plain holders: one pairs an as-found and an
 * as-left result header, and two keep a parent ID, a list, a count and an upload offset that Reset
 * clears together.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace DataConversionBridge
{
    using System.Collections.Generic;
    using Selbera.Comm.Devices.DPC2;
    using Selbera.Comm.Devices.APC2;
    using DataConversionBridge.FCINTF.DataStructure;
    /// <summary>
    /// Implements ISerialSettings and is normally reached through Entity, but the constructor is
    /// public, so code that calls new DPC2Helper() gets a separate instance with its own settings.
    /// </summary>
    internal class DPC2Helper : ISerialSettings
    {
        //FIELD
        private int _numberOfRetries;
        private int _retryTimeout;
        /// <summary>
        /// Stays 9600 until a CommRate registry value is read or a caller assigns BaudRate; the
        /// retry count and timeout start at 0.
        /// </summary>
        private int _baudRate = 9600;

        /// <summary>
        /// Used as the subkey name under CLSID by callers that pass it to the registry methods;
        /// COMGUID can replace it at run time.
        /// </summary>
        private string comGUID = "{E8391AED-7B15-11D1-B326-00001CBE02AA}";


        private static object syncObject = new object();
        /// <summary>
        /// Marked volatile so that a thread which reads a non-null value in Entity's unlocked first
        /// check sees a fully constructed object.
        /// </summary>
        private static volatile DPC2Helper entity = null;

        public DPC2Helper()
        {

        }


        public static DPC2Helper Entity
        {
            get
            {
                if (entity == null)
                {
                    lock (syncObject)
                    {
                        // The second check inside the lock stops two threads that both passed the
                        // first check from each creating an instance.
                        if (entity == null)
                        {
                            entity = new DPC2Helper();
                        }
                    }
                }
                return entity;
            }
        }


        public int SessionId
        {
            get
            {
                // Always 1; no state in this class changes it.
                return 1;
            }
        }

        public int BaudRate
        {
            get
            {
                return _baudRate;
            }
            set
            {
                _baudRate = value;
            }
        }

        public int NumberOfRetries
        {
            get
            {
                return _numberOfRetries;
            }
            set
            {
                _numberOfRetries = value;
            }
        }

        public int RetryTimeout
        {
            get
            {
                return _retryTimeout;
            }
            set
            {
                _retryTimeout = value;
            }
        }

        /// <summary>
        /// DPC2设备的VID.
        /// </summary>
        public ushort VID
        {
            get
            {
                return 11801;
            }
        }

        /// <summary>
        /// DPC2设备的PID.
        /// </summary>
        public ushort PID
        {
            get
            {
                return 226;
            }
        }

        /// <summary>
        /// 查找USB设备连接的COM口.
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        /// <returns>成功：COM口的名称 失败：空</returns>
        public string[] FindUSBLocation(ushort vid, ushort pid)
        {
            List<Selbera.IO.USB.DeviceProperties> deviceProperties = new List<Selbera.IO.USB.DeviceProperties>();
            List<string> location = new List<string>();
            // USBDevice.Find fills deviceProperties through the ref argument, and only its
            // DeviceLocation strings are returned.
            if (!Selbera.IO.USB.USBDevice.Find(vid, pid, ref deviceProperties))
            {
                // Returns null, not an empty array, when Find reports failure, so callers must
                // check for null before using the result.
                return null;
            }
            else
            {
                foreach (var dp in deviceProperties)
                {
                    location.Add(dp.DeviceLocation);
                }
                return location.ToArray();
            }
        }

        public string COMGUID
        {
            get
            {
                return comGUID;
            }
            set
            {
                comGUID = value;
            }
        }

        public bool GetRegDataInfo(string guid)
        {
            try
            {
                // OpenSubKey returns null when the key does not exist. The following GetValue call
                // then throws, and the catch turns this into a false result.
                using (RegistryKey rkCOM = Registry.ClassesRoot.OpenSubKey("Wow6432Node\\CLSID\\" + guid + "\\Data"))
                {
                    // Each value is optional, and an absent one leaves the current property
                    // unchanged. Parsing through ToString accepts both DWORD and numeric string
                    // values. Non-numeric text throws and makes the method return false, but
                    // values already parsed stay assigned. Example: CommRate 19200 and Retries "x"
                    // leave BaudRate at 19200 and return false.
                    if (rkCOM.GetValue("CommRate") != null)
                    {
                        BaudRate = int.Parse(rkCOM.GetValue("CommRate").ToString());
                    }
                    if (rkCOM.GetValue("Retries") != null)
                    {
                        NumberOfRetries = int.Parse(rkCOM.GetValue("Retries").ToString());
                    }
                    if (rkCOM.GetValue("RetryTimeoutMs") != null)
                    {
                        RetryTimeout = int.Parse(rkCOM.GetValue("RetryTimeoutMs").ToString());
                    }
                }
                // Logs the values now in effect, including defaults for any values the key did not
                // hold.
                DPC2.Entity.Log.Info(string.Format("GetRegDataInfo -> CommRate: {0}, Retries: {1}, RetryTimeoutMs: {2}", BaudRate, NumberOfRetries, RetryTimeout));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SetRegDataInfo(string guid, int baudRate, int numberOfRetries, int retryTimeout)
        {
            // CreateSubKey opens the key or creates it, and all three values are written as
            // DWORDs. Nothing here catches exceptions, so a failed write propagates to the caller.
            // Whenever the method finishes, it returns true. It does not update this instance's
            // properties; call GetRegDataInfo to reload them.
            using (RegistryKey rkCOM2 = Registry.ClassesRoot.CreateSubKey("Wow6432Node\\CLSID\\" + guid + "\\Data"))
            {
                rkCOM2.SetValue("CommRate", baudRate, RegistryValueKind.DWord);
                rkCOM2.SetValue("Retries", numberOfRetries, RegistryValueKind.DWord);
                rkCOM2.SetValue("RetryTimeoutMs", retryTimeout, RegistryValueKind.DWord);
            }
            DPC2.Entity.Log.Info(string.Format("SetRegDataInfo -> CommRate: {0}, Retries: {1}, RetryTimeoutMs: {2}", baudRate, numberOfRetries, retryTimeout));

            return true;

        }

        public int GetDeviceCapabilities()
        {
            // The mask is built by adding the enum value of each enabled capability once. For
            // example, if only FCI_CAP_ID and FCI_CAP_UPLOAD are true, the result is the sum of
            // those two values. If every flag is false, the result is 0, which differs from the
            // 545 fallback.
            int intCapabilities = 0;
            try
            {     
                string caldefinePath = string.Empty;
                // Goes ahead only when the JSON file exists in the DPC2 folder under the
                // application base directory.
                if (IsFindFileInRoot("DPC2CapabilitiesEnable.json", out caldefinePath) && !string.IsNullOrEmpty(caldefinePath))
                {
                    string fileContent = File.ReadAllText(caldefinePath);
                    DPC2.Entity.Log.Info("Get DPC2CapabilitiesEnable.json succeed");
                    DPC2.Entity.Log.Info(fileContent);
                    // If the deserialized object is null, reading its first property throws, and
                    // the catch returns the 545 fallback.
                    var curCalDefine = DPC2.Entity.DeSerialize<CalCapabilitiesEnable>(fileContent);
                    if (curCalDefine.FCI_CAP_ID)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_ID;
                    }

                    if (curCalDefine.FCI_CAP_CALINFO)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_CALINFO;
                    }

                    if (curCalDefine.FCI_CAP_DATESET)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_DATESET;
                    }

                    if (curCalDefine.FCI_CAP_TEMPSTD)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_TEMPSTD;
                    }

                    if (curCalDefine.FCI_CAP_MEMCLEAR)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_MEMCLEAR;
                    }

                    if (curCalDefine.FCI_CAP_DOWNLOAD)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_DOWNLOAD;
                    }

                    if (curCalDefine.FCI_CAP_DLSETUP)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_DLSETUP;
                    }

                    if (curCalDefine.FCI_CAP_DLCLEANUP)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_DLCLEANUP;
                    }

                    if (curCalDefine.FCI_CAP_TECHNAME)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_TECHNAME;
                    }

                    if (curCalDefine.FCI_CAP_UPLOAD)
                    {
                        intCapabilities += (int)CalibratorCapabilities.FCI_CAP_UPLOAD;
                    }
                    return intCapabilities;
                }

                DPC2.Entity.Log.Error("Get DPC2CapabilitiesEnable.json file failed");
                // A missing file and an exception both return the same fixed 545, so the caller
                // gets a value but cannot tell which path produced it.
                return 545;
            }
            catch (System.Exception ex)
            {
                DPC2.Entity.Log.Error("GetDeviceCapabilities exception message: " + ex.Message);
                DPC2.Entity.Log.Error("GetDeviceCapabilities exception stacktrace: " + ex.StackTrace);
                return 545;
            }
        }

        public bool IsFindFileInRoot(string fileName, out string filePath)
        {
            filePath = "";
            // BaseDirectory is concatenated directly with the folder name, so the final path
            // depends on BaseDirectory ending with a separator.
            string exeRootPath = AppDomain.CurrentDomain.BaseDirectory + "DPC2\\";
            if (!string.IsNullOrEmpty(exeRootPath))
            {
                exeRootPath = exeRootPath + fileName;
                // filePath is set to the full path only when the file exists; otherwise it stays
                // an empty string and the method returns false.
                if (File.Exists(exeRootPath))
                {
                    filePath = exeRootPath;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Pairs an as-found and an as-left result header; the parameterless constructor leaves both at
    /// their default values.
    /// </summary>
    public class DPC2ResultInfo
    {
        private DITRsultInfoHeader asFound;
        private DITRsultInfoHeader asLeft;
        public DITRsultInfoHeader AsFound
        {
            get
            {
                return asFound;
            }
            set
            {
                this.asFound = value;
            }
        }

        public DITRsultInfoHeader AsLeft
        {
            get
            {
                return asLeft;
            }
            set
            {
                this.asLeft = value;
            }
        }

        public DPC2ResultInfo(DITRsultInfoHeader _asFound, DITRsultInfoHeader _asLeft)
        {
            this.asFound = _asFound;
            this.asLeft = _asLeft;
        }

        public DPC2ResultInfo()
        {

        }
    }

    /// <summary>
    /// Keeps a parent ID, a list of task headers, a count and an upload offset as one unit, so a
    /// caller can clear all four together with Reset.
    /// </summary>
    public class GetFolderTagsHelper
    {
        private string parentID;
        private List<DITTaskHeader> tags = new List<DITTaskHeader>();
        private int count;
        private int uploadOffset;

        public string ParentID
        {
            get
            {
                return parentID;
            }

            set
            {
                parentID = value;
            }
        }

        public List<DITTaskHeader> Tags
        {
            get
            {
                return tags;
            }

            set
            {
                tags = value;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }

            set
            {
                count = value;
            }
        }

        public int UploadOffset
        {
            get
            {
                return uploadOffset;
            }

            set
            {
                uploadOffset = value;
            }
        }

        /// <summary>
        /// Always returns true; the list is emptied in place rather than replaced with a new one.
        /// </summary>
        public bool Reset()
        {
            this.ParentID = "";
            // Clear acts on the stored list reference, so a list handed in through the constructor
            // or the Tags setter is also emptied for any other code that holds it.
            this.tags.Clear();
            this.count = 0;
            this.uploadOffset = 0;
            return true;
        }

        public GetFolderTagsHelper()
        {

        }

        public GetFolderTagsHelper(string parent, List<DITTaskHeader> list, int cnt, int offset)
        {
            this.parentID = parent;
            // Keeps the caller's list reference, not a copy, so later changes on either side show
            // up in both places.
            this.tags = list;
            this.count = cnt;
            this.UploadOffset = offset;
        }
    }

    /// <summary>
    /// Same layout as GetFolderTagsHelper but holds DITGroup folders instead of task headers.
    /// </summary>
    public class GetSubFolderHelper
    {
        private string parentID;
        private List<DITGroup> folders = new List<DITGroup>();
        private int count;
        private int uploadOffset;

        public string ParentID
        {
            get
            {
                return parentID;
            }

            set
            {
                parentID = value;
            }
        }

        public List<DITGroup> Folders
        {
            get
            {
                return folders;
            }

            set
            {
                folders = value;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }

            set
            {
                count = value;
            }
        }

        public int UploadOffset
        {
            get
            {
                return uploadOffset;
            }

            set
            {
                uploadOffset = value;
            }
        }

        public bool Reset()
        {
            this.ParentID = "";
            // Empties the stored list in place, so a list passed through the constructor or the
            // Folders setter is also cleared for any other code that holds it.
            this.folders.Clear();
            this.count = 0;
            this.uploadOffset = 0;
            return true;
        }   

        public GetSubFolderHelper()
        {

        }

        public GetSubFolderHelper(string parent, List<DITGroup> list, int cnt, int offset)
        {
            this.parentID = parent;
            // Keeps the caller's list reference rather than copying it.
            this.folders = list;
            this.count = cnt;
            this.UploadOffset = offset;
        }
    }
}
