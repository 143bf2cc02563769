/*
 * Supplies serial and USB connection settings for the APC2 device through one lazily created
 * shared instance. Baud rate, retry count and retry timeout live in instance fields.
 * GetRegDataInfo fills them from a Data subkey under the CLSID entry for a given GUID in the
 * Wow6432Node branch of HKEY_CLASSES_ROOT, and SetRegDataInfo writes values to that same subkey.
 * FindUSBLocation turns the devices the USB library finds for a vendor/product pair into their
 * location strings. GetDeviceCapabilities builds a capability mask from a JSON file in an APC2
 * folder beside the application, and falls back to upload, download and id when that file is
 * absent or unreadable.
 */
using System;
using System.Collections.Generic;
using DataConversionBridge.FCINTF.DataStructure;
using Microsoft.Win32;
using Selbera.IO.USB;
using Selbera.Json;

namespace DataConversionBridge
{
    /// <summary>
    /// Settings start at 9600 baud with zero retries and zero timeout until GetRegDataInfo or the
    /// setters change them.
    /// </summary>
    public class APC2Helper : ISerialSettings
    {
        private static object syncObject = new object();
        /// <summary>
        /// Volatile, so a thread that reads a non-null reference outside the lock sees a fully
        /// constructed instance.
        /// </summary>
        private static volatile APC2Helper entity = null;

        private int _baudRate = 9600;
        private int _numberOfRetries;
        private int _retryTimeout;
        /// <summary>
        /// Default GUID exposed through COMGUID; the registry methods take the GUID as a parameter
        /// and do not read this field.
        /// </summary>
        private string comGUID = "{E8389AED-7B15-11D1-B326-00001CBE02AA}";

        public APC2Helper()
        {
        }

        public static APC2Helper Entity
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each creating one.
                if (entity == null)
                {
                    lock (syncObject)
                    {
                        if (entity == null)
                        {
                            entity = new APC2Helper();
                        }
                    }
                }
                return entity;
            }
        }

        public Int32 SessionId
        {
            get { return 1; }
        }

        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }

        public int NumberOfRetries
        {
            get { return _numberOfRetries; }
            set { _numberOfRetries = value; }
        }

        public int RetryTimeout
        {
            get { return _retryTimeout; }
            set { _retryTimeout = value; }
        }

        /// <summary>
        /// VID and PID return fixed ids; FindUSBLocation takes its ids as parameters rather than
        /// reading these.
        /// </summary>
        public ushort VID
        {
            get { return 0x2E19; }
        }

        public ushort PID
        {
            get { return 0x02F9; }
        }

        public string[] FindUSBLocation(ushort vid, ushort pid)
        {
            List<DeviceProperties> list = new List<DeviceProperties>();
            List<string> strList = new List<string>();
            // Returns null, not an empty array, when the USB search reports failure; otherwise one
            // location string per listed device, in list order.
            if (!USBDevice.Find(vid, pid, ref list))
            {
                return null;
            }

            foreach (DeviceProperties properties in list)
            {
                strList.Add(properties.DeviceLocation);
            }

            return strList.ToArray();
        }

        public string COMGUID
        {
            get { return comGUID; }
            set { comGUID = value; }
        }

        public bool GetRegDataInfo(string guid)
        {
            try
            {
                // Opens the key read-only. A missing subkey gives a null key, so the GetValue call
                // that follows throws and the catch returns false.
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"Wow6432Node\CLSID\" + guid + @"\Data"))
                {
                    // Each value is optional, and an absent one keeps the current property value.
                    // A value that is not an integer string throws and returns false, while values
                    // parsed before it stay applied.
                    if (key.GetValue("CommRate") != null)
                    {
                        BaudRate = Int32.Parse(key.GetValue("CommRate").ToString());
                    }
                    if (key.GetValue("Retries") != null)
                    {
                        NumberOfRetries = Int32.Parse(key.GetValue("Retries").ToString());
                    }
                    if (key.GetValue("RetryTimeoutMs") != null)
                    {
                        RetryTimeout = Int32.Parse(key.GetValue("RetryTimeoutMs").ToString());
                    }
                }
                APC2.Entity.Log.Info(string.Format("GetRegDataInfo -> CommRate: {0}, Retries: {1}, RetryTimeoutMs: {2}",
                    BaudRate, NumberOfRetries, RetryTimeout));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SetRegDataInfo(string guid, int baudRate, int numberOfRetries, int retryTimeout)
        {
            // CreateSubKey opens the key for writing and creates it if needed, and all three
            // values are stored as DWORDs. Only the registry changes here; the BaudRate,
            // NumberOfRetries and RetryTimeout properties keep their values. Registry errors are
            // not caught, so they reach the caller instead of becoming false.
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"Wow6432Node\CLSID\" + guid + @"\Data"))
            {
                key.SetValue("CommRate", baudRate, RegistryValueKind.DWord);
                key.SetValue("Retries", numberOfRetries, RegistryValueKind.DWord);
                key.SetValue("RetryTimeoutMs", retryTimeout, RegistryValueKind.DWord);
            }
            APC2.Entity.Log.Info(string.Format("SetRegDataInfo -> CommRate: {0}, Retries: {1}, RetryTimeoutMs: {2}",
                baudRate, numberOfRetries, retryTimeout));
            return true;
        }

        public int GetDeviceCapabilities()
        {
            int capabilities = 0;
            try
            {
                string path;
                // The file is looked for only in the APC2 subfolder of the application base
                // directory.
                if (IsFindFileInRoot("APC2CapabilitiesEnable.json", out path) && !string.IsNullOrEmpty(path))
                {
                    string fileContent = System.IO.File.ReadAllText(path);
                    APC2.Entity.Log.Info("Get APC2CapabilitiesEnable.json succeed");
                    APC2.Entity.Log.Info(fileContent);

                    // Each true flag adds its enum value once. Example: a file enabling only
                    // FCI_CAP_ID and FCI_CAP_UPLOAD yields those two values summed. A file with
                    // every flag false yields 0, not the fallback mask.
                    CalCapabilitiesEnable enable = APC2.Entity.DeSerialize<CalCapabilitiesEnable>(fileContent);
                    if (enable.FCI_CAP_ID)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_ID;
                    }
                    if (enable.FCI_CAP_CALINFO)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_CALINFO;
                    }
                    if (enable.FCI_CAP_DATESET)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_DATESET;
                    }
                    if (enable.FCI_CAP_TEMPSTD)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_TEMPSTD;
                    }
                    if (enable.FCI_CAP_MEMCLEAR)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_MEMCLEAR;
                    }
                    if (enable.FCI_CAP_DOWNLOAD)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_DOWNLOAD;
                    }
                    if (enable.FCI_CAP_DLSETUP)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_DLSETUP;
                    }
                    if (enable.FCI_CAP_DLCLEANUP)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_DLCLEANUP;
                    }
                    if (enable.FCI_CAP_TECHNAME)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_TECHNAME;
                    }
                    if (enable.FCI_CAP_UPLOAD)
                    {
                        capabilities += (int)CalibratorCapabilities.FCI_CAP_UPLOAD;
                    }
                    return capabilities;
                }
                APC2.Entity.Log.Error("Get APC2CapabilitiesEnable.json file failed");
                // Fallback mask for a missing file; the catch below returns the same mask when
                // reading or deserializing fails.
                return (int)(CalibratorCapabilities.FCI_CAP_UPLOAD | CalibratorCapabilities.FCI_CAP_DOWNLOAD | CalibratorCapabilities.FCI_CAP_ID);
            }
            catch (Exception exception)
            {
                APC2.Entity.Log.Error("GetDeviceCapabilities exception message: " + exception.Message);
                APC2.Entity.Log.Error("GetDeviceCapabilities exception stacktrace: " + exception.StackTrace);
                return (int)(CalibratorCapabilities.FCI_CAP_UPLOAD | CalibratorCapabilities.FCI_CAP_DOWNLOAD | CalibratorCapabilities.FCI_CAP_ID);
            }
        }

        public bool IsFindFileInRoot(string fileName, out string filePath)
        {
            // filePath is empty on every false return; the lookup is not recursive and checks only
            // APC2\<fileName> directly under the base directory.
            filePath = "";
            string filename = AppDomain.CurrentDomain.BaseDirectory + "APC2\\";
            if (!string.IsNullOrEmpty(filename))
            {
                filename = filename + fileName;
                if (System.IO.File.Exists(filename))
                {
                    filePath = filename;
                    return true;
                }
            }
            return false;
        }
    }
}
