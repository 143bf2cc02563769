/*
 * Exposes one DPC2 device through the IFCINTF string interface: each public method takes or
 * returns a JSON string, works through a single DPC2Device connection, and reports an FCISTATUS in
 * the response's Result. Open must run first because it creates the connection that every other
 * device call uses, and Close shuts it. Downloading places new tasks under GroupId, which
 * EnterFolder sets and FinishDownloading or AbortDownload clear. Uploading is stateful:
 * StartUploading builds task and result lists, then UploadNextTag or UploadNextResult is called
 * repeatedly, each advancing its own cursor until FCI_END_OF_UPLOAD, and FinishUploading resets
 * both cursors. The folder and tag listings hand out pages from lists cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Data;
using Selbera.Comm.Data.Common;
using ResultType = Selbera.Comm.Devices.DPC2.ResultType;
using DataConversionBridge.FCINTF;
using DataConversionBridge.FCINTF.DataStructure;
using Selbera.Json;
using System.IO.Ports;
using System.Net;

namespace DataConversionBridge
{
    /// <summary>
    /// Implements IFCINTF for one DPC2 device. The connection, download folder and upload cursors
    /// all live in instance fields, so every call of one session has to go through the same
    /// instance, normally the shared one from Entity.
    /// </summary>
    public class DPC2 : IFCINTF
    {
        #region Field
        /// <summary>
        /// Lock object used only while Entity creates the shared instance; it is static so every
        /// thread locks the same object.
        /// </summary>
        private static object syncObject = new object();
        /// <summary>
        /// The shared instance. It is volatile so that a thread which skips the lock in Entity
        /// reads a fully published reference rather than a stale null.
        /// </summary>
        private static volatile DPC2 entity = null;
        #endregion

        #region Variable
        /// <summary>
        /// The device connection. Open creates it and every device call uses it. It stays null
        /// until an Open call reaches one of the connection branches, and Close does not reset it.
        /// </summary>
        private DPC2Device _dpc2;
        /// <summary>
        /// Task headers that StartUploading gathered from the queried tasks, in the order their
        /// pages came back.
        /// </summary>
        private List<DITTaskHeader> allTaskHeader;
        /// <summary>
        /// Scratch list for one task's result headers inside StartUploading; once that method
        /// returns it still holds the last task's results.
        /// </summary>
        private List<DITRsultInfoHeader> resultHeader;
        /// <summary>
        /// Every result header of every queried task, with each task's block sorted newest first.
        /// UploadNextResult walks it with uploadResultIndex.
        /// </summary>
        private List<DITRsultInfoHeader> allResultHeader;
        /// <summary>
        /// One entry for each task that has at least one AsFound or AsLeft result, holding the
        /// newest result of each type. UploadNextTag walks it with uploadIndex.
        /// </summary>
        private List<DPC2ResultInfo> resultInfoFromTask;
        /// <summary>
        /// Paging cache for GetSubFolder. It remembers which parent it was filled for and how far
        /// the caller has read.
        /// </summary>
        private GetSubFolderHelper subFoldersInfo = new GetSubFolderHelper();
        /// <summary>
        /// Paging cache for GetFolderTags. It starts null and is created on the first call.
        /// </summary>
        private GetFolderTagsHelper folderTagsInfo;
        /// <summary>
        /// Folder id that DownloadTag hands to the tag conversion. It is empty until EnterFolder
        /// sets it.
        /// </summary>
        private string groupId = string.Empty;
        /// <summary>
        /// Cursors for UploadNextTag and UploadNextResult. StartUploading and FinishUploading set
        /// both to 0, and each upload call moves only its own cursor forward by one.
        /// </summary>
        private int uploadIndex = 0, uploadResultIndex = 0;
        #endregion

        #region Log
        /// <summary>
        /// Named logger. Every method of this instance writes to it, mostly through the Log
        /// property.
        /// </summary>
        Logger log = Logger.GetLogger("P15");
        #endregion

        /// <summary>
        /// Public wrapper for groupId. The methods of this class write the download folder through
        /// this property: EnterFolder sets it, and FinishDownloading and AbortDownload clear it.
        /// </summary>
        public string GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
            }
        }

        /// <summary>
        /// The constructor is public, so instances other than Entity can be created. Each one has
        /// its own connection, folder and upload state.
        /// </summary>
        public DPC2() { }

        /// <summary>
        /// Double-checked creation. The outer null test skips the lock once the instance exists.
        /// The inner test stops two threads that both saw null from each building an instance.
        /// </summary>
        public static DPC2 Entity
        {
            get
            {
                if (entity == null)
                {
                    lock (syncObject)
                    {
                        if (entity == null)
                        {
                            entity = new DPC2();
                        }
                    }
                }

                return entity;
            }
        }

        public Logger Log
        {
            get { return log; }
        }

        #region Device Interface
        /// <summary>
        /// Open device
        /// </summary>
        /// <param name="value">
        /// </param>
        /// <returns>Serialize Object</returns>
        public string Open(string value)
        {
            // Takes a JSON Open request and returns the same object serialized, with Result,
            // Capabilities and SessionId filled in. The request's PortNumber chooses the
            // connection: -1 for USB, 0 or more for a serial port, -2 for a network endpoint.
            Log.Info("Execution Open");
            FCINTF.DataStructure.Open open = null;
            open = DeSerialize<FCINTF.DataStructure.Open>(value);
            // A request that does not deserialize is answered with a new Open object marked
            // FCI_FAILED. This return comes before the try block, so no device lookup or
            // connection is attempted.
            if (open == null)
            {
                open = new FCINTF.DataStructure.Open();
                open.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
                return Serialize(open);

            }

            string result = string.Empty;
            // 获取握手的clsid
            if (!String.IsNullOrEmpty(open.CLSID))
            {
                // The CLSID is stored on the helper before connecting because the serial branch
                // reads its saved settings by COMGUID. An empty or null CLSID leaves the previous
                // COMGUID in place.
                DPC2Helper.Entity.COMGUID = open.CLSID;
                this.Log.Info("Open.CLSID: " + open.CLSID);
            }
            try
            {
                // 判断是否为USB连接方式
                string location;
                // USB locations for the helper's VID and PID are looked up on every call,
                // whichever port is requested, but only the -1 branch reads them.
                string[] USBLocationList = DPC2Helper.Entity.FindUSBLocation(DPC2Helper.Entity.VID, DPC2Helper.Entity.PID);
                int portNumber = open.PortNumber;
                this.Log.Info("Open.PortNumber: " + open.PortNumber.ToString());

                // Port -1 selects USB and takes the first location found. A null or empty location
                // list ends the call with FCI_FAILED before any device object is created.
                if (portNumber == -1)
                {
                    //USB方式连接
                    if (USBLocationList != null && USBLocationList.Length > 0)
                    {
                        location = USBLocationList[0];
                    }
                    else
                    {
                        this.Log.Error("Get USB location failed");
                        open.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
                        return Serialize(open);
                    }
                    _dpc2 = new DPC2Device(DPC2Helper.Entity.VID, DPC2Helper.Entity.PID, location);
                }
                else if (portNumber >= 0)
                {
                    //串口方式连接
                    string serialPortName = string.Format("COM{0}", portNumber);

                    // 获取串口下载器通讯信息
                    if (!DPC2Helper.Entity.GetRegDataInfo(DPC2Helper.Entity.COMGUID))
                    {
                        //获取注册表信息失败，显示图形界面
                        DPC2DriverPropertiesForm drv = new DPC2DriverPropertiesForm();
                        // When the saved settings for COMGUID cannot be read, the driver
                        // properties dialog is shown modally and the call blocks until it closes.
                        // The connection then uses whatever BaudRate the helper holds afterwards.
                        drv.ShowDialog();
                        drv.Dispose();
                    }
                    // Logs the port name and baud rate that the serial connection is about to use.
                    this.Log.Info(string.Format("Get COM info: serialPortName: {0}, BaudRate: {1}", serialPortName, DPC2Helper.Entity.BaudRate));
                    _dpc2 = new DPC2Device(serialPortName, DPC2Helper.Entity.BaudRate, 8, System.IO.Ports.StopBits.One, System.IO.Ports.Parity.None);
                }
                else if (portNumber == -2)
                {
                    // Port -2 connects over the network to a fixed address on TCP port 8000.
                    _dpc2 = new DPC2Device(IPAddress.Parse("192.168.40.18"), 8000);
                }
                
                // Capabilities and SessionId are read from the helper only after Open reports
                // success. A false return leaves both unset and gives FCI_FAILED.
                if (_dpc2.Open())
                {
                    open.Capabilities = DPC2Helper.Entity.GetDeviceCapabilities();
                    open.SessionId = DPC2Helper.Entity.SessionId;
                    this.Log.Info(string.Format("Open succeed -> Capabilities: {0}, SessionId: {1}", open.Capabilities, open.SessionId));
                    open.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
                else
                {
                    open.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                // Any exception while locating, constructing or opening the device is logged with
                // its stack trace and reported as FCI_FAILED.
                Log.Error("Open exception message: " + e.Message);
                Log.Error("Open exception stacktrace: " + e.StackTrace);
                if (open == null)
                {
                    open = new FCINTF.DataStructure.Open();
                }
                open.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                // Serializing in finally gives the normal path and the exception path the same
                // response shape. On the early USB return, the value built by that return
                // statement is what the caller gets; this assignment does not change it.
                result = Serialize(open);
            }
            return result;
        }
        /// <summary>
        /// Close device
        /// </summary>
        /// <returns></returns>
        public string Close()
        {
            // Closes the connection and reports FCI_OK. Any exception from Close, including the
            // one raised when no connection object exists yet, is logged and reported as
            // FCI_FAILED.
            Log.Info("Execution Close");
            FCINTF.DataStructure.Close close = new FCINTF.DataStructure.Close();
            string result = string.Empty;
            try
            {

                // The connection object stays in the field after closing. The next successful Open
                // branch replaces it with a new one.
                _dpc2.Close();
                close.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("Close exception message: " + e.Message);
                Log.Error("Close exception stacktrace: " + e.StackTrace);
                close.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;

            }
            finally
            {
                result = Serialize(close);
            }


            return result;
        }
        /// <summary>
        /// Driver properties
        /// </summary>
        /// <returns></returns>
        public string DriverProperties()
        {
            // Shows the driver properties dialog modally and blocks until the user closes it. The
            // result is FCI_OK whatever the user did in the dialog; only an exception gives
            // FCI_FAILED.
            Log.Info("Execution DriverProperties");
            FCINTF.DataStructure.DriverProperties driverProperties = new FCINTF.DataStructure.DriverProperties();
            string result = string.Empty;
            try
            {
                DPC2DriverPropertiesForm drv = new DPC2DriverPropertiesForm();
                drv.ShowDialog();
                // The form is disposed only after the modal dialog has returned.
                drv.Dispose();

                driverProperties.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("DriverProperties exception message: " + e.Message);
                Log.Error("DriverProperties exception stacktrace: " + e.StackTrace);
                driverProperties.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(driverProperties);
            }

            return result;
        }
        /// <summary>
        /// Device properties
        /// </summary>
        /// <returns></returns>
        public string Properties()
        {
            // Gathers the device type, the serial number and the number of uploadable results,
            // then shows them in a modal properties form.
            Log.Info("Execution Properties");
            FCINTF.DataStructure.Properties properties = new FCINTF.DataStructure.Properties();
            string result = string.Empty;
            try
            {
                string devType = _dpc2.GetDevType().Result;
                string serialNumber = _dpc2.GetSerialNumber().Result;
                // CalAMSResultCount queries every matching task and rethrows on failure. A
                // communication error there ends here in FCI_FAILED, before the form is shown.
                string calAMSResultCount = CalAMSResultCount().ToString();
                this.Log.Info(string.Format("DevType: {0}, SerialNumber: {1}, CalAMSResultCount: {2}", devType, serialNumber, calAMSResultCount));
                // The manufacturer passed to the form is the same fixed string that GetId reports.
                DPC2PropertiesForm prop = new DPC2PropertiesForm("Telveria", devType, serialNumber, calAMSResultCount);
                prop.ShowDialog();
                prop.Dispose();
                properties.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("Properties exception message: " + e.Message);
                Log.Error("Properties exception stacktrace: " + e.StackTrace);
                properties.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(properties);
            }

            return result;
        }
        #endregion

        #region AMS Interface
        /// <summary>
        /// Get device id 
        /// </summary>
        /// <returns></returns>
        public string GetId()
        {
            // Reports manufacturer, model and serial number, but only when the device software is
            // at or above a minimum version. Older software gets a warning box and FCI_COMM_ERROR.
            Log.Info("Execution GetId");
            FCINTF.DataStructure.GetId deviceId = new FCINTF.DataStructure.GetId();
            string result = string.Empty;
            try
            {
                // 新增判断版本操作，最低版本不到要求则弹出提示
                iVersion curVersion = _dpc2.GetiVersion().Result;
                this.Log.Info(curVersion.ToString());
                iVersion minVersion = new iVersion(0, 0, 0, 40);
                minVersion.Prefix = curVersion.Prefix;
                minVersion.Suffix = curVersion.Suffix;
                if (curVersion >= minVersion)
                {
                    // The manufacturer is a fixed string and is not read from the device.
                    deviceId.CalManufacturer = "Telveria";

                    // The model is read up to three times, and the loop stops at the first
                    // non-empty answer. If all three come back empty, the last answer is sent as
                    // it is.
                    for (int i = 0; i < 3; i++)
                    {
                        deviceId.CalModel = _dpc2.GetDevType().Result;
                        if (!string.IsNullOrEmpty(deviceId.CalModel))
                        {
                            break;
                        }
                    }

                    // The serial number follows the same three-attempt rule as the model.
                    for (int i = 0; i < 3; i++)
                    {
                        deviceId.CalSerialNum = _dpc2.GetSerialNumber().Result;
                        if (!string.IsNullOrEmpty(deviceId.CalSerialNum))
                        {
                            break;
                        }
                    }

                    this.Log.Info(string.Format("GetId -> CalManufacturer: {0}, CalModel: {1}, CalSerialNum: {2}", deviceId.CalManufacturer, deviceId.CalModel, deviceId.CalSerialNum));
                    // FCI_OK is set even if the model or serial number ended up empty after the
                    // retries.
                    deviceId.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
                else
                {
                    // The warning is modal, so the call blocks until the user acknowledges it.
                    System.Windows.Forms.MessageBox.Show("The device software version must not be lower than 0.0.0.41, please upgrade the system.",
                                            "Warning", System.Windows.Forms.MessageBoxButtons.OK);
                    deviceId.Result = FCINTF.DataStructure.FCISTATUS.FCI_COMM_ERROR;
                }
            }
            catch (Exception e)
            {
                Log.Error("GetId exception message: " + e.Message);
                Log.Error("GetId exception stacktrace: " + e.StackTrace);
                deviceId.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(deviceId);
            }

            return result;
        }

        public string GetCalDates()
        {
            // Fills each field of both LastCalDate and NextCalDate with the fixed value 1 and
            // reports FCI_OK. The device is not queried.
            Log.Info("Execution GetCalDates");
            FCINTF.DataStructure.GetCalDates getCalDates = new FCINTF.DataStructure.GetCalDates();
            string result = string.Empty;
            try
            {
                getCalDates.LastCalDate.Year = 1;
                getCalDates.LastCalDate.Month = 1;
                getCalDates.LastCalDate.DayOfWeek = 1;
                getCalDates.LastCalDate.Day = 1;
                getCalDates.LastCalDate.Hour = 1;
                getCalDates.LastCalDate.Minute = 1;
                getCalDates.LastCalDate.Second = 1;
                getCalDates.LastCalDate.Milliseconds = 1;
                getCalDates.NextCalDate.Year = 1;
                getCalDates.NextCalDate.Month = 1;
                getCalDates.NextCalDate.DayOfWeek = 1;
                getCalDates.NextCalDate.Day = 1;
                getCalDates.NextCalDate.Hour = 1;
                getCalDates.NextCalDate.Minute = 1;
                getCalDates.NextCalDate.Second = 1;
                getCalDates.NextCalDate.Milliseconds = 1;
                getCalDates.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("GetCalDates error message: " + e.Message);
                Log.Error("GetCalDates error stacktrace: " + e.StackTrace);
                getCalDates.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(getCalDates);
            }

            return result;
        }
        /// <summary>
        /// Set device date and time
        /// </summary>
        /// <returns></returns>
        public string SetDateAndTime()
        {
            // Sets the device clock to the local time of the machine running this code.
            Log.Info("Execution SetDateAndTime");
            FCINTF.DataStructure.SetDateAndTime setDateAndTime = new FCINTF.DataStructure.SetDateAndTime();
            string result = string.Empty;
            try
            {
                // Time and date are sent as two separate requests, each taking its own
                // DateTime.Now. The date is sent even if the time was refused, and FCI_OK requires
                // both responses to be IsCorrect.
                bool timeSet = _dpc2.SetSystemTime(DateTime.Now).IsCorrect;
                bool dateSet = _dpc2.SetSystemDate(DateTime.Now).IsCorrect;
                setDateAndTime.Result = timeSet && dateSet ? FCINTF.DataStructure.FCISTATUS.FCI_OK : FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            catch (Exception e)
            {
                Log.Error("SetDateAndTime exception message: " + e.Message);
                Log.Error("SetDateAndTime exception stacktrace: " + e.StackTrace);
                setDateAndTime.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(setDateAndTime);
            }

            return result;
        }
        /// <summary>
        /// Set temperature standard
        /// </summary>
        /// <param name="tempStandard"></param>
        /// <returns></returns>
        public string SetTempStandard(FCINTF.DataStructure.TempStandard tempStandard)
        {
            // No request reaches the device. IPTS_68 and every other value both give
            // FCI_NOT_SUPPORTED.
            Log.Info("Execution SetTempStandard");
            FCINTF.DataStructure.SetTempStandard setTempStandard = new FCINTF.DataStructure.SetTempStandard();
            string result = string.Empty;
            try
            {
                if (tempStandard == TempStandard.IPTS_68)
                {
                    setTempStandard.Result = FCINTF.DataStructure.FCISTATUS.FCI_NOT_SUPPORTED;
                }
                else
                {
                    setTempStandard.Result = FCINTF.DataStructure.FCISTATUS.FCI_NOT_SUPPORTED;
                }
            }
            catch (Exception e)
            {
                Log.Error("SetTempStandard exception message: " + e.Message);
                Log.Error("SetTempStandard exception stacktrace: " + e.StackTrace);
                setTempStandard.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(setTempStandard);
            }

            return result;
        }
        /// <summary>
        /// Get the the num of results which could be uploaded
        /// </summary>
        /// <returns>num</returns>
        public string GetTestResultsCount()
        {
            // Count is the sum of result counts over the queried tasks, as computed by
            // CalAMSResultCount. If that call throws, the status is FCI_FAILED and Count is left
            // unset.
            Log.Info("Execution GetTestResultsCount");
            FCINTF.DataStructure.GetTestResultsCount resultsCount = new FCINTF.DataStructure.GetTestResultsCount();
            string result = string.Empty;
            try
            {
                resultsCount.Count = CalAMSResultCount();
                resultsCount.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("GetTestResultsCount exception message: " + e.Message);
                Log.Error("GetTestResultsCount exception stacktrace: " + e.StackTrace);
                resultsCount.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(resultsCount);
            }

            return result;
        }
        /// <summary>
        /// Clear device memory
        /// </summary>
        /// <returns></returns>
        public string ClearMemory()
        {
            // Deletes every task that the query parameters match, then queries the count again to
            // confirm. The result is FCI_OK only if the recount is 0.
            Log.Info("Execution ClearMemory");
            FCINTF.DataStructure.ClearMemory clearMemory = new FCINTF.DataStructure.ClearMemory();
            string result = string.Empty;
            try
            {
                // This local list hides the allTaskHeader field, so clearing memory does not
                // change the task list built by StartUploading.
                List<DITTaskHeader> allTaskHeader = new List<DITTaskHeader>();
                // StartDownloading, StartUploading and CalAMSResultCount use the same query
                // parameters, so all four methods see the same set of tasks.
                Dictionary<int, string> queryParam = new Dictionary<int, string> { { 4, "2" } };
                int allTaskCount = _dpc2.GetQueryTaskCount(queryParam).Result;

                ushort index = 0;
                this.Log.Info(string.Format("Query the number of tasks created by AMS: {0}", allTaskCount));
                // Headers are fetched in pages of at most 10, at offset index*10 with size
                // min(remaining, 10). With 23 tasks the requests are (0,10), (10,10) and (20,3),
                // and the count goes 23, 13, 3, 0. A null or empty page is skipped, and the loop
                // still moves on to the next offset.
                while (allTaskCount > 0)
                {
                    List<DITTaskHeader> taskListHeader = _dpc2.GetQueryTaskHeader(queryParam, index * 10, allTaskCount <= 10 ? (ushort)allTaskCount : (ushort)10).Result;
                    if (taskListHeader != null && taskListHeader.Count > 0)
                    {
                        allTaskHeader.AddRange(taskListHeader);  //Add 4000's tasks to the list
                    }

                    allTaskCount -= allTaskCount > 10 ? 10 : allTaskCount;
                    index++;
                }

                // Tasks are deleted by header ID, and the individual DeleteTask responses are not
                // inspected. The recount afterwards decides the status, so any task left behind
                // gives FCI_FAILED.
                for (int i = 0; i < allTaskHeader.Count; i++)
                {
                    _dpc2.DeleteTask(allTaskHeader[i].ID.ToString());
                }

                if (_dpc2.GetQueryTaskCount(queryParam).Result == 0)
                {
                    clearMemory.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
                else
                {
                    clearMemory.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("ClearMemory exception message: " + e.Message);
                Log.Error("ClearMemory exception stacktrace: " + e.StackTrace);
                clearMemory.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(clearMemory);
            }

            return result;
        }
        public string ValidateTag()
        {
            // Accepts every tag without reading a request or contacting the device.
            Log.Info("Execution ValidateTag");
            FCINTF.DataStructure.ValidateTag validateTag = new FCINTF.DataStructure.ValidateTag();
            string result = string.Empty;
            try
            {
                //直接表示通过
                validateTag.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("ValidateTag exception message: " + e.Message);
                Log.Error("ValidateTag exception stacktrace: " + e.StackTrace);
                validateTag.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(validateTag);
            }

            return result;
        }

        public string StartDownloading()
        {
            // Reports FCI_MEM_HAS_DATA while any matching task remains on the device, otherwise
            // FCI_OK. Nothing on the device is changed.
            Log.Info("Execution StartDownloading");
            FCINTF.DataStructure.StartDownloading startDownloading = new FCINTF.DataStructure.StartDownloading();
            string result = string.Empty;
            try
            {
                Dictionary<int, string> queryParam = new Dictionary<int, string> { { 4, "2" } };
                // The check uses the same query parameters as ClearMemory. After a successful
                // ClearMemory this call therefore returns FCI_OK.
                if (_dpc2.GetQueryTaskCount(queryParam).Result > 0)
                {
                    startDownloading.Result = FCINTF.DataStructure.FCISTATUS.FCI_MEM_HAS_DATA;
                }
                else
                {
                    startDownloading.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
            }
            catch (Exception e)
            {
                Log.Error("StartDownloading exception message: " + e.Message);
                Log.Error("StartDownloading exception stacktrace: " + e.StackTrace);
                startDownloading.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(startDownloading);
            }

            return result;
        }

        public string DownloadTag(string value)
        {
            // Converts the requested tag into a device instrument under the current GroupId and
            // adds it to the device as a task, trying up to five times.
            Log.Info("Execution DownloadTag");
            FCINTF.DataStructure.DownloadTag downloadTag = null;
            DIInstrument diInstrument = null;
            FCINTF.DataStructure.FCISTATUS result1 = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            string result = string.Empty;
            try
            {
                downloadTag = DeSerialize<FCINTF.DataStructure.DownloadTag>(value);
                if (downloadTag == null)
                {
                    this.Log.Error(string.Format("downloadTag deserialize failed, downloadTag is null"));
                }
                else
                {
                    this.Log.Info("downloadTag deserialize succeed");
                }
                
                // Get326Instrumnet builds the instrument from the tag and GroupId. When it returns
                // false, its status output becomes the tag's Result and nothing is sent to the
                // device.
                if (!ConvertDPC2Device.Get326Instrumnet(downloadTag, GroupId, out diInstrument, out result1))
                {
                    Log.Error("Get326Instrumnet failed");
                    downloadTag.Result = result1;
                }
                else
                {
                    // Each failed attempt logs the error code and sets FCI_ERR_DOWNLOAD. A later
                    // success overwrites that with FCI_OK and breaks out of the loop. After five
                    // failures the tag comes back with FCI_ERR_DOWNLOAD and its
                    // LocationInCalibrator as it arrived.
                    for (int sendNum = 0; sendNum < 5; sendNum++)
                    {
                        iResponse resp = _dpc2.AddTaskInstrument(diInstrument);
                        if (resp.IsCorrect)
                        {
                            // The instrument's ID is returned to the caller as the tag's location
                            // in the calibrator.
                            downloadTag.LocationInCalibrator = diInstrument.ID.ToString();
                            //Set the success flag
                            downloadTag.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                            //Exit loop
                            this.Log.Info("_dpc2.AddTaskInstrument succeed");
                            break;
                        }
                        else
                        {
                            this.Log.Error(string.Format("_dpc2.AddTaskInstrument failed, sendNum: {0},\nerrCode:{1},\nContent:{2}", sendNum, (resp.ErrorCode).ToString(), resp.ToString()));
                            downloadTag.Result = FCINTF.DataStructure.FCISTATUS.FCI_ERR_DOWNLOAD;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("DownloadTag exception message: " + e.Message);
                Log.Error("DownloadTag exception stacktrace: " + e.StackTrace);
                // If deserialization itself threw, a fresh DownloadTag is created so that an
                // FCI_FAILED response can still be serialized.
                if (downloadTag == null)
                {
                    downloadTag = new FCINTF.DataStructure.DownloadTag();
                }
                downloadTag.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(downloadTag);
            }

            return result;
        }
        public string FinishDownloading()
        {
            // Ends a download session by clearing GroupId. Later DownloadTag calls pass an empty
            // GroupId until EnterFolder runs again.
            this.Log.Info("Execution FinishDownloading");
            FCINTF.DataStructure.FinishDownloading finishDownloading = new FCINTF.DataStructure.FinishDownloading();
            string result = string.Empty;
            try
            {
                GroupId = string.Empty;//Initialize
                finishDownloading.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("FinishDownloading exception message: " + e.Message);
                Log.Error("FinishDownloading exception stacktrace: " + e.StackTrace);
                finishDownloading.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(finishDownloading);
            }

            return result;
        }
        public string AbortDownload()
        {
            // Does what FinishDownloading does, clearing GroupId and reporting FCI_OK. Tasks
            // already added to the device stay there.
            this.Log.Info("Execution AbortDownload");
            FCINTF.DataStructure.AbortDownload abortDownload = new FCINTF.DataStructure.AbortDownload();
            string result = string.Empty;
            try
            {
                GroupId = string.Empty;
                abortDownload.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("AbortDownload exception message: " + e.Message);
                Log.Error("AbortDownload exception stacktrace: " + e.StackTrace);
                abortDownload.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(abortDownload);
            }
            return result;
        }

        public string DeleteTag(string value)
        {
            // Deletes the task named by the request's LocationInCalibrator. The result is FCI_OK
            // only when the device accepts the request; otherwise the device response is logged
            // and FCI_FAILED is returned.
            Log.Info("Execution DeleteTag");
            FCINTF.DataStructure.DeleteTag deleteTag = null;
            string result = string.Empty;
            try
            {
                deleteTag = DeSerialize<FCINTF.DataStructure.DeleteTag>(value);
                if (deleteTag == null)
                {
                    this.Log.Error(string.Format("deleteTag deserialize failed, deleteTag is null"));
                }
                else
                {
                    this.Log.Info("deleteTag deserialize succeed");
                }

                iResponse resp = _dpc2.DeleteTask(deleteTag.LocationInCalibrator);
                if (resp.IsCorrect)
                {
                    deleteTag.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
                else
                {
                    Log.Error(string.Format("_dpc2.DeleteTask failed, LocationInCalibrator: {0},errContent:{1}", deleteTag.LocationInCalibrator, resp.ToString()));
                    deleteTag.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("deleteTag exception message: " + e.Message);
                Log.Error("deleteTag exception stacktrace: " + e.StackTrace);
                deleteTag.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(deleteTag);
            }

            return result;
        }

        public string AddFolder(string value)
        {
            // Creates a folder named FolderName under ParentId, then looks the new folder up so
            // its ID can be returned in LocationInCalibrator.
            Log.Info("Execution AddFolder");
            FCINTF.DataStructure.AddFolder addFolder = null;
            string result = string.Empty;
            try
            {
                addFolder = DeSerialize<FCINTF.DataStructure.AddFolder>(value);
                if (addFolder == null)
                {
                    this.Log.Error(string.Format("AddFolder deserialize failed, addFolder is null"));
                }
                else
                {
                    this.Log.Info("AddFolder deserialize succeed");
                }
                iResponse resp = _dpc2.AddFolder(addFolder.FolderName, addFolder.ParentId);
                if (resp.IsCorrect)
                {
                    // The total folder count is used as the page size for a single GetFolderList
                    // call from offset 0 under the parent.
                    int queryNum = _dpc2.GetFoldersCount().Result;
                    List<DITGroup> foldersInfo = new List<DITGroup>();
                    foldersInfo = _dpc2.GetFolderList(0, queryNum, addFolder.ParentId).Result;

                    // The match is an exact, case-sensitive name comparison. The first folder with
                    // that name and no child groups or child tasks is taken as the new one, so
                    // when several such folders exist, the earliest in list order wins.
                    for (ushort i = 0; i < foldersInfo.Count; i++)
                    {
                        if (string.Equals(foldersInfo[i].Name, addFolder.FolderName))
                        {
                            if (foldersInfo[i].ChildGroupCount == 0 && foldersInfo[i].ChildTaskCount == 0)
                            {
                                addFolder.LocationInCalibrator = foldersInfo[i].ID.ToString();
                                break;
                            }
                        }
                    }
                    // FCI_OK is set once the device accepted the add, even when no matching folder
                    // was found. In that case LocationInCalibrator keeps the value it had in the
                    // request.
                    addFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
                else
                {
                    Log.Error(string.Format("_dpc2.AddFolder failed, FolderName: {0}, ParentId:{1}, Error:{2}",
                        addFolder.FolderName, addFolder.ParentId, resp.ToString()));
                    addFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("addFolder exception message: " + e.Message);
                Log.Error("addFolder exception stacktrace: " + e.StackTrace);
                addFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(addFolder);
            }

            return result;
        }

        public string DeleteFolder(string value)
        {
            // The request is read as a DeleteTag. Only its LocationInCalibrator is used, as the
            // folder id passed to DeleteFolder, and Result is set from the device response.
            Log.Info("Execution DeleteFolder");
            FCINTF.DataStructure.DeleteTag deleteFolder = null;
            string result = string.Empty;
            try
            {
                deleteFolder = DeSerialize<FCINTF.DataStructure.DeleteTag>(value);
                if (deleteFolder == null)
                {
                    this.Log.Error(string.Format("DeleteFolder deserialize failed, DeleteFolder is null"));
                }
                else
                {
                    this.Log.Info("DeleteFolder deserialize succeed");
                }
                iResponse resp = _dpc2.DeleteFolder(deleteFolder.LocationInCalibrator);
                if (resp.IsCorrect)
                {
                    deleteFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
                else
                {
                    Log.Error(string.Format("_dpc2.DeleteFolder failed, LocationInCalibrator: {0},errContent:{1}", 
                        deleteFolder.LocationInCalibrator, resp.ToString()));
                    deleteFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("DeleteFolder exception message: " + e.Message);
                Log.Error("DeleteFolder exception stacktrace: " + e.StackTrace);
                deleteFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(deleteFolder);
            }

            return result;
        }

        public string GetFolder(string value)
        {
            // Finds a folder by exact name under ParentId and returns its ID in
            // LocationInCalibrator. A folder that is not found still gives FCI_OK with the
            // location unchanged, so the status alone does not show whether it was found.
            Log.Info("Execution GetFolder");
            FCINTF.DataStructure.AddFolder getFolder = null;
            string result = string.Empty;
            try
            {
                getFolder = DeSerialize<FCINTF.DataStructure.AddFolder>(value);
                if (getFolder == null)
                {
                    this.Log.Error(string.Format("GetFolder deserialize failed, getFolder is null"));
                }
                else
                {
                    this.Log.Info("GetFolder deserialize succeed");
                }

                // As in AddFolder, the total folder count is the page size for one listing request
                // from offset 0.
                int queryNum = _dpc2.GetFoldersCount().Result;
                List<DITGroup> foldersInfo = new List<DITGroup>();
                foldersInfo = _dpc2.GetFolderList(0, queryNum, getFolder.ParentId).Result;
                // A null listing skips the search and still ends in FCI_OK.
                if (foldersInfo != null)
                {
                    for (ushort i = 0; i < foldersInfo.Count; i++)
                    {
                        if (string.Equals(foldersInfo[i].Name, getFolder.FolderName))
                        {
                            getFolder.LocationInCalibrator = foldersInfo[i].ID.ToString();
                            break;
                        }
                    }
                }
                getFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("GetFolder exception message: " + e.Message);
                Log.Error("GetFolder exception stacktrace: " + e.StackTrace);
                getFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(getFolder);
            }

            return result;
        }

        public string EnterFolder(string value)
        {
            // Stores the request's LocationInCalibrator as GroupId for the DownloadTag calls that
            // follow. The device is not contacted, so the id is not checked against existing
            // folders.
            Log.Info("Execution EnterFolder");
            FCINTF.DataStructure.DeleteTag enterFolder = null;
            string result = string.Empty;
            try
            {
                enterFolder = DeSerialize<FCINTF.DataStructure.DeleteTag>(value);
                if (enterFolder == null)
                {
                    this.Log.Error(string.Format("EnterFolder deserialize failed, EnterFolder is null"));
                }
                else
                {
                    this.Log.Info("EnterFolder deserialize succeed");
                }

                GroupId = enterFolder.LocationInCalibrator;
                enterFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("EnterFolder exception message: " + e.Message);
                Log.Error("EnterFolder exception stacktrace: " + e.StackTrace);
                enterFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(enterFolder);
            }

            return result;
        }

        //get all subfolders of parentId,include all
        public string GetSubFolder(string value)
        {
            // Hands the folders that GetFolderList returns for ParentId to the caller, at most
            // Size entries per call, from a list cached between calls.
            Log.Info("Execution GetSubFolder");
            FCINTF.DataStructure.GetSubFolder getSubFolder = null;
            string result = string.Empty;
            try
            {
                getSubFolder = DeSerialize<FCINTF.DataStructure.GetSubFolder>(value);
                if (getSubFolder == null)
                {
                    this.Log.Error(string.Format("GetSubFolder deserialize failed, folders is null"));
                }
                else
                {
                    this.Log.Info("GetSubFolder deserialize succeed");
                }
                // The cache is recreated if it was set to null.
                if (subFoldersInfo==null)
                    subFoldersInfo = new GetSubFolderHelper();
                // An empty ParentId is replaced by a fixed GUID string before the cache
                // comparison. An empty id and that string therefore share one cache entry.
                if (getSubFolder.ParentId == "")          //root directory of device
                {
                    getSubFolder.ParentId = "00000000-0000-0000-0000-000000000000";
                }
                // A parent different from the cached one rebuilds the cache from the device and
                // restarts at offset 0. The same parent continues from the stored UploadOffset, so
                // repeated calls for one parent return successive pages.
                if (subFoldersInfo.ParentID != getSubFolder.ParentId)
                {
                    subFoldersInfo.Reset();
                    subFoldersInfo.ParentID = getSubFolder.ParentId;
                    int queryNum = _dpc2.GetFoldersCount().Result;
                    List<DITGroup> foldersInfo = _dpc2.GetFolderList(0, queryNum, getSubFolder.ParentId).Result;
                    if (foldersInfo != null)
                    {
                        foreach (DITGroup folder in foldersInfo)
                        {
                            subFoldersInfo.Folders.Add(folder);
                        }
                    }
                    subFoldersInfo.Count = subFoldersInfo.Folders.Count;
                    subFoldersInfo.UploadOffset = 0;
                }
                // Count reports how many folders this call added to Subs, not the total under the
                // parent.
                getSubFolder.Count = 0;

                // Copies at most Size folders, starting at UploadOffset. With 25 folders and Size
                // 10, the calls return 10, 10 and then 5. A Size of 0 or less copies nothing and
                // leaves the offset where it was.
                for (int i = 0; i < getSubFolder.Size && subFoldersInfo.UploadOffset < subFoldersInfo.Count; i++)
                {
                    FCINTF.DataStructure.FCI_FOLDER folder = new FCINTF.DataStructure.FCI_FOLDER();
                    folder.Id = subFoldersInfo.Folders[subFoldersInfo.UploadOffset].ID.ToString();
                    folder.Name = subFoldersInfo.Folders[subFoldersInfo.UploadOffset].Name;
                    folder.ParentId = subFoldersInfo.Folders[subFoldersInfo.UploadOffset].ParentGroupID.ToString();
                    
                    getSubFolder.Subs.Add(folder);
                    subFoldersInfo.UploadOffset++;
                    getSubFolder.Count++;
                }
                // Reaching the end resets the cache and reports FCI_END_OF_UPLOAD, even when this
                // call returned entries. With 20 folders and Size 10 the second call already ends;
                // with no folders at all, the first call returns none and ends at once.
                if (subFoldersInfo.UploadOffset == subFoldersInfo.Count)
                {
                    subFoldersInfo.Reset();
                    getSubFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_END_OF_UPLOAD;
                }
                else
                {
                    getSubFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
            }
            catch (Exception e)
            {
                Log.Error("GetSubFolder exception message: " + e.Message);
                Log.Error("GetSubFolder exception stacktrace: " + e.StackTrace);
                getSubFolder.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(getSubFolder);
            }

            return result;
        }

        public string GetFolderTags(string value)
        {
            // Uses the same paging and caching scheme as GetSubFolder, over the tasks in folder
            // ParentId whose CreationFlag is LocalFile.
            Log.Info("Execution GetFolderTags");
            FCINTF.DataStructure.GetFolderTags folderTags = null;
            string result = string.Empty;
            try
            {
                folderTags = DeSerialize<FCINTF.DataStructure.GetFolderTags>(value);
                if (folderTags == null)
                {
                    this.Log.Error(string.Format("GetFolderTags deserialize failed, folderTags is null"));
                }
                else
                {
                    this.Log.Info("GetFolderTags deserialize succeed");
                }

                if (folderTagsInfo==null)
                    folderTagsInfo = new GetFolderTagsHelper();
                // An empty ParentId is normalized to the same fixed GUID string as in GetSubFolder
                // before the cache comparison.
                if (folderTags.ParentId == "")          //root directory of device
                {
                    folderTags.ParentId = "00000000-0000-0000-0000-000000000000";
                }
                if (folderTagsInfo.ParentID != folderTags.ParentId)
                {
                    folderTagsInfo.Reset();
                    folderTagsInfo.ParentID = folderTags.ParentId;
                    // The total task count on the device is the size of one GetTaskHeaderOfFolder
                    // request from offset 0, so the folder's tasks arrive in a single call.
                    int allTaskCount = _dpc2.GetAllTaskCount().Result;
                    List<DITTaskHeader> taskListHeader = _dpc2.GetTaskHeaderOfFolder(folderTags.ParentId, 0, allTaskCount).Result;
                    if (taskListHeader != null)
                    {
                        foreach (DITTaskHeader td in taskListHeader)
                        {
                            // Only tasks flagged LocalFile become tags. Other tasks are left out
                            // of Count and out of every page.
                            if (td.CreationFlag == CreationFlag.LocalFile)
                            {
                                folderTagsInfo.Tags.Add(td);
                            }
                        }
                    }
                    folderTagsInfo.Count = folderTagsInfo.Tags.Count;
                    folderTagsInfo.UploadOffset = 0;
                }
                folderTags.Count = 0;
                for (int i = 0; i < folderTags.Size && folderTagsInfo.UploadOffset < folderTagsInfo.Count; i++)
                {
                    FCINTF.DataStructure.FCI_TAG tag = new FCINTF.DataStructure.FCI_TAG();
                    tag.Id = folderTagsInfo.Tags[folderTagsInfo.UploadOffset].ID.ToString();
                    tag.Name = folderTagsInfo.Tags[folderTagsInfo.UploadOffset].Name;
                    tag.Sn = folderTagsInfo.Tags[folderTagsInfo.UploadOffset].SN;
                    tag.ParentId = folderTagsInfo.Tags[folderTagsInfo.UploadOffset].GroupID.ToString();
                    folderTags.Subs.Add(tag);
                    folderTagsInfo.UploadOffset++;
                    folderTags.Count++;
                }
                // As with folders, the call that reaches the cached count resets the cache and
                // returns FCI_END_OF_UPLOAD.
                if (folderTagsInfo.UploadOffset == folderTagsInfo.Count)
                {
                    folderTagsInfo.Reset();
                    folderTags.Result = FCINTF.DataStructure.FCISTATUS.FCI_END_OF_UPLOAD;
                }
                else
                {
                    folderTags.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
            }
            catch (Exception e)
            {
                Log.Error("GetFolderTags exception message: " + e.Message);
                Log.Error("GetFolderTags exception stacktrace: " + e.StackTrace);
                folderTags.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(folderTags);
            }

            return result;
        }

        public string StartUploading()
        {
            // Prepares an upload session. It resets both cursors, reads every matching task and
            // its results from the device, and fills allTaskHeader, allResultHeader and
            // resultInfoFromTask for the UploadNext calls that follow.
            Log.Info("Execution StartUploading");
            FCINTF.DataStructure.StartUploading startUploading = new FCINTF.DataStructure.StartUploading();
            uploadIndex = 0; uploadResultIndex = 0;
            string result = string.Empty;
            // These two lists are replaced before the try block, so a failed start leaves them
            // empty rather than holding the previous session's entries. allResultHeader is
            // replaced later, inside the try.
            allTaskHeader = new List<DITTaskHeader>();
            resultInfoFromTask = new List<DPC2ResultInfo>();
            try
            { 
                Dictionary<int, string> queryParam = new Dictionary<int, string> { { 4, "2" } };
                int allTaskCount = _dpc2.GetQueryTaskCount(queryParam).Result;

                ushort index = 0;
                this.Log.Info(string.Format("query task count: {0}", allTaskCount));
                while (allTaskCount > 0)
                {
                    List<DITTaskHeader> taskListHeader = new List<DITTaskHeader>();
                    // Each page is requested up to three times. The first pass always fetches
                    // because the list starts empty, and later passes fetch again only while the
                    // answer is null or empty. The check after the loop decides whether the last
                    // answer is kept.
                    for (int i = 0; i < 3; i++)
                    {
                        if (taskListHeader != null && taskListHeader.Count > 0)
                        {
                            this.Log.Info("_dpc2.GetQueryTaskHeader succeed");
                            break;
                        }
                        taskListHeader = _dpc2.GetQueryTaskHeader(queryParam, index * 10, allTaskCount <= 10 ? (ushort)allTaskCount : (ushort)10).Result;
                    }
                    if (taskListHeader != null && taskListHeader.Count > 0)
                    {
                        allTaskHeader.AddRange(taskListHeader);  //Add 4000's tasks to the list
                    }
                    
                    // The remaining count and the page index move on whether or not the page
                    // arrived, exactly as in ClearMemory.
                    allTaskCount -= allTaskCount > 10 ? 10 : allTaskCount;
                    index++;
                }

                allResultHeader = new List<DITRsultInfoHeader>();
                for (ushort i = 0; i < allTaskHeader.Count; i++)
                {
                    resultHeader = new List<DITRsultInfoHeader>();
                    // Results are counted and fetched by the task header's ItemID, while
                    // ClearMemory deletes tasks by the header's ID.
                    string locationInCalibrator = allTaskHeader[i].ItemID.ToString();
                    string taskName = allTaskHeader[i].Name;
                    int resultCount = _dpc2.GetTaskResultCount(locationInCalibrator).Result;//Use this taskItemId to query TaskResult

                    ushort index1 = 0;
                    this.Log.Info(string.Format("task name: {0}; task result count: {1}", taskName, resultCount));
                    while (resultCount > 0)
                    {
                        List<DITRsultInfoHeader> ls = new List<DITRsultInfoHeader>();
                        for (int k = 0; k < 3; k++)
                        {
                            if (ls != null && ls.Count > 0)
                            {
                                this.Log.Info("_dpc2.GetTaskResultHeader succeed");
                                break;
                            }
                           // Result headers are paged like tasks: at most 10 at a time, offset
                           // index1*10 cast to ushort, each page retried up to three times.
                           ls = _dpc2.GetTaskResultHeader(locationInCalibrator, (ushort)(index1 * 10), resultCount > 10 ? (ushort)10 : (ushort)resultCount).Result;
                        }
                        if(ls!=null && ls.Count>0)
                            resultHeader.AddRange(ls);
                        resultCount -= resultCount > 10 ? 10 : resultCount;
                        index1++;
                    }
                    // Negating CompareTo sorts newest ExecuteDateTime first, so the scan below
                    // picks each task's latest AsFound and latest AsLeft.
                    resultHeader.Sort((x, y) => -x.ExecuteDateTime.CompareTo(y.ExecuteDateTime));
                    // allResultHeader keeps every result, not only the newest pair.
                    // UploadNextResult sends them one by one in this task-by-task, newest-first
                    // order.
                    allResultHeader.AddRange(resultHeader);

                        DPC2ResultInfo d2ri = new DPC2ResultInfo();

                        // Only the first header of each type is taken, and other result types are
                        // ignored. For example, headers sorted as AsLeft on day 5, AsFound on day
                        // 4 and AsFound on day 2 give AsLeft = day 5 and AsFound = day 4.
                        for (ushort j = 0; j < resultHeader.Count; j++)
                        {
                            if (d2ri.AsFound == null && resultHeader[j].ResultType == ResultType.AsFound)
                            {
                                d2ri.AsFound = resultHeader[j];
                            }
                            else if (d2ri.AsLeft == null && resultHeader[j].ResultType == ResultType.AsLeft)
                            {
                                d2ri.AsLeft = resultHeader[j];
                            }
                        }
                        // A task with neither type contributes no entry, so resultInfoFromTask can
                        // be shorter than allTaskHeader and is never longer.
                        if (d2ri.AsLeft != null || d2ri.AsFound != null)
                            resultInfoFromTask.Add(d2ri);

                }

                // FCI_MEM_EMPTY is decided from the AsFound/AsLeft pairs only. A device whose
                // tasks hold only results of other types still counts as empty here.
                if (resultInfoFromTask.Count == 0)
                {
                    startUploading.Result = FCINTF.DataStructure.FCISTATUS.FCI_MEM_EMPTY;
                }
                else
                {
                    startUploading.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                }
            }
            catch (Exception e)
            {
                Log.Error("StartUploading exception message: " + e.Message);
                Log.Error("StartUploading exception stacktrace: " + e.StackTrace);
                startUploading.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(startUploading);
            }

            return result;
        }

        public string UploadNextTag()
        {
            // Sends the pair at uploadIndex as one tag: the instrument's identity and ranges plus
            // its As Found and As Left results, in proportional or switch form.
            Log.Info("Execution UploadNextTag");
            FCINTF.DataStructure.UploadNextTag uploadNextTag = new FCINTF.DataStructure.UploadNextTag();
            string result = string.Empty;
            // FCI_END marks a status that has not been decided yet; the end of the try block turns
            // it into FCI_OK.
            FCINTF.DataStructure.FCISTATUS status = FCINTF.DataStructure.FCISTATUS.FCI_END;
            DITResultInfo resultInfoAsFound = null;
            DITResultInfo resultInfoAsLeft = null;
            DIInstrument instrumentInfo = null;
            try
            {
                this.Log.Info(string.Format("Upload index: {0}", uploadIndex));
                // Once the cursor equals the list size, the call returns FCI_END_OF_UPLOAD with an
                // unfilled tag. StartUploading must have filled resultInfoFromTask before the
                // first call.
                if (uploadIndex == resultInfoFromTask.Count)
                {
                    status = FCINTF.DataStructure.FCISTATUS.FCI_END_OF_UPLOAD;
                }
                else
                {
                    if (resultInfoFromTask[uploadIndex].AsFound!=null)
                    {
                        // When both results exist, the instrument is fetched twice and the one
                        // read for As Left is kept.
                        resultInfoAsFound = _dpc2.GetTaskResult(resultInfoFromTask[uploadIndex].AsFound.ID.ToString()).Result;
                        instrumentInfo = _dpc2.GetTaskInstrument(resultInfoAsFound.InstrumentID.ToString()).Result;
                    }
                    if (resultInfoFromTask[uploadIndex].AsLeft != null)
                    {
                        resultInfoAsLeft = _dpc2.GetTaskResult(resultInfoFromTask[uploadIndex].AsLeft.ID.ToString()).Result;
                        instrumentInfo = _dpc2.GetTaskInstrument(resultInfoAsLeft.InstrumentID.ToString()).Result;
                    }

                    if (instrumentInfo == null)
                    {
                        log.Error(string.Format("instrumentInfo is null"));
                    }
                    else
                    {
                        Log.Info(string.Format("Upload device---->Name: {0}, SN: {1}", instrumentInfo.Name, instrumentInfo.SN));
                    }
                    uploadNextTag.LocationInCalibrator = instrumentInfo.ID.ToString();
                    uploadNextTag.DeviceTag = instrumentInfo.Name;
                    uploadNextTag.DeviceSerialNum = instrumentInfo.SN;
                    uploadNextTag.ServiceNote = instrumentInfo.Note;
                    // Every uploaded tag reports ITS_90 as its temperature standard and NONE as
                    // its communication type, whatever the instrument holds.
                    uploadNextTag.TemperatureStd = FCINTF.DataStructure.TempStandard.ITS_90;
                    uploadNextTag.CommDef = FCINTF.DataStructure.CommType.NONE;//DPC2 not support parent service
                    // Pressure, limit and temperature switches use the switch layout, and every
                    // other category is treated as proportional.
                    if (instrumentInfo.Category == Selbera.Comm.Devices.DPC2.InstrumentCategory.PressureSwitch ||
                        instrumentInfo.Category == Selbera.Comm.Devices.DPC2.InstrumentCategory.LimitSwitch ||
                        instrumentInfo.Category == Selbera.Comm.Devices.DPC2.InstrumentCategory.TemperatureSwitch)
                    {
                        uploadNextTag.ResultType = (int)FCINTF.DataStructure.ResultType.SWITCH;
                    }
                    else
                    {
                        uploadNextTag.ResultType = (int)FCINTF.DataStructure.ResultType.PROPORTIONAL;
                    }

                    #region ResultType proportional
                    if (uploadNextTag.ResultType == (int)FCINTF.DataStructure.ResultType.PROPORTIONAL)
                    {
                        if (resultInfoAsFound != null)
                        {
                            uploadNextTag.AsFound_Proportional.InputLowerRangeValue = instrumentInfo.InputRange.LRV;
                            uploadNextTag.AsFound_Proportional.InputUpperRangeValue = instrumentInfo.InputRange.URV;
                            int inputRangeUnits = instrumentInfo.InputRange.Unit.Id;
                            // A unit id of 2000 is not mapped directly. The unit name is parsed
                            // into a unit code, and that code goes through UnitsMapping instead.
                            if (inputRangeUnits == 2000)
                            {
                                inputRangeUnits = Unit.Parse(instrumentInfo.InputRange.Unit.Name).Value;
                            }
                            uploadNextTag.AsFound_Proportional.InputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)inputRangeUnits, DataSource.ConST);
                            uploadNextTag.AsFound_Proportional.OutputLowerRangeValue = instrumentInfo.OutputRange.LRV;
                            uploadNextTag.AsFound_Proportional.OutputUpperRangeValue = instrumentInfo.OutputRange.URV;
                            this.Log.Info(string.Format("instrument asfound output unit id: {0}", instrumentInfo.OutputRange.Unit.Id));
                            // For the output range, id 2000 is resolved by name: "%" gives
                            // UNIT_PCT, "°" gives UNIT_DEG and any other name UNIT_UNKNOWN. All
                            // other ids go through UnitsMapping.
                            if (instrumentInfo.OutputRange.Unit.Id == 2000)
                            {
                                if (instrumentInfo.OutputRange.Unit.Name == "%")
                                {
                                    uploadNextTag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_PCT;
                                }
                                else if (instrumentInfo.OutputRange.Unit.Name == "°")
                                {
                                    uploadNextTag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_DEG;
                                }
                                else
                                {
                                    uploadNextTag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_UNKNOWN;
                                }
                            }
                            else
                            {
                                uploadNextTag.AsFound_Proportional.OutputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.OutputRange.Unit.Id, DataSource.ConST);
                            }
                            uploadNextTag.AsFound_Proportional.Relationship = (FCIRelationType)DataTypeMap.Entity.XferFunctionMapping((ushort)instrumentInfo.XferFunction.FunType, DataSource.ConST);
                            // Technician is taken from the As Found result here, but the As Left
                            // block below overwrites it when that result is present.
                            uploadNextTag.Technician = resultInfoAsFound.Operator;
                            List<DITResultProcessPoint> resultListAsFound = resultInfoAsFound.ResultData.ProcessPointList.ResultPoints;
                            // Points are copied up to the smaller of the result's point count and
                            // the AdInput length. With 12 points and room for 10, the first 10 are
                            // sent and NumberOfTestPoints is 10. AdOutput is written with the same
                            // bound.
                            for (int j = 0; j < Math.Min(resultListAsFound.Count, uploadNextTag.AsFound_Proportional.AdInput.Length); j++)
                            {
                                uploadNextTag.AsFound_Proportional.AdInput[j] = resultListAsFound[j].InputValue;
                                uploadNextTag.AsFound_Proportional.AdOutput[j] = resultListAsFound[j].OutputValue;
                            }
                            uploadNextTag.AsFound_Proportional.NumberOfTestPoints = (ushort)Math.Min(resultListAsFound.Count, uploadNextTag.AsFound_Proportional.AdInput.Length);
                            uploadNextTag.AsFound_Proportional.AuxEquipManufacturer = "";
                            uploadNextTag.AsFound_Proportional.AuxEquipModel = "";
                            uploadNextTag.AsFound_Proportional.AuxequipSerialnum = "";
                            // Ambient temperature and its unit come from the result, not from the
                            // instrument.
                            uploadNextTag.AsFound_Proportional.AmbientTemperature = resultInfoAsFound.Temperature;
                            uploadNextTag.AsFound_Proportional.AmbientTemperatureUnits = DataTypeMap.Entity.UnitsMapping((ushort)resultInfoAsFound.TempUnitID, DataSource.ConST);
                            // Each date part is cast to ushort. DayOfWeek becomes its enum number,
                            // 0 for Sunday through 6 for Saturday.
                            uploadNextTag.AsFound_Proportional.TestDate.Year = (ushort)resultInfoAsFound.ExecuteDateTime.Year;
                            uploadNextTag.AsFound_Proportional.TestDate.Month = (ushort)resultInfoAsFound.ExecuteDateTime.Month;
                            uploadNextTag.AsFound_Proportional.TestDate.DayOfWeek = (ushort)resultInfoAsFound.ExecuteDateTime.DayOfWeek;
                            uploadNextTag.AsFound_Proportional.TestDate.Day = (ushort)resultInfoAsFound.ExecuteDateTime.Day;
                            uploadNextTag.AsFound_Proportional.TestDate.Hour = (ushort)resultInfoAsFound.ExecuteDateTime.Hour;
                            uploadNextTag.AsFound_Proportional.TestDate.Minute = (ushort)resultInfoAsFound.ExecuteDateTime.Minute;
                            uploadNextTag.AsFound_Proportional.TestDate.Second = (ushort)resultInfoAsFound.ExecuteDateTime.Second;
                            uploadNextTag.AsFound_Proportional.TestDate.Milliseconds = (ushort)resultInfoAsFound.ExecuteDateTime.Millisecond;
                        }
                        // The As Left half repeats the As Found mapping field for field, using the
                        // As Left result and the same instrument ranges.
                        if (resultInfoAsLeft != null)
                        {
                            uploadNextTag.AsLeft_Proportional.InputLowerRangeValue = instrumentInfo.InputRange.LRV;
                            uploadNextTag.AsLeft_Proportional.InputUpperRangeValue = instrumentInfo.InputRange.URV;
                            int inputRangeUnits = instrumentInfo.InputRange.Unit.Id;
                            if (inputRangeUnits == 2000)
                            {
                                inputRangeUnits = Unit.Parse(instrumentInfo.InputRange.Unit.Name).Value;
                            }
                            uploadNextTag.AsLeft_Proportional.InputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)inputRangeUnits, DataSource.ConST);
                            uploadNextTag.AsLeft_Proportional.OutputLowerRangeValue = instrumentInfo.OutputRange.LRV;
                            uploadNextTag.AsLeft_Proportional.OutputUpperRangeValue = instrumentInfo.OutputRange.URV;
                            this.Log.Info(string.Format("instrument asleft output unit id: {0}", instrumentInfo.OutputRange.Unit.Id));
                            if (instrumentInfo.OutputRange.Unit.Id == 2000)
                            {
                                if (instrumentInfo.OutputRange.Unit.Name == "%")
                                {
                                    uploadNextTag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_PCT;
                                }
                                else if (instrumentInfo.OutputRange.Unit.Name == "°")
                                {
                                    uploadNextTag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_DEG;
                                }
                                else
                                {
                                    uploadNextTag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_UNKNOWN;
                                }
                            }
                            else
                            {
                                uploadNextTag.AsLeft_Proportional.OutputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.OutputRange.Unit.Id, DataSource.ConST);
                            }
                            uploadNextTag.AsLeft_Proportional.Relationship = (FCIRelationType)DataTypeMap.Entity.XferFunctionMapping((ushort)instrumentInfo.XferFunction.FunType, DataSource.ConST);
                            uploadNextTag.Technician = resultInfoAsLeft.Operator;
                            List<DITResultProcessPoint> resultListAsLeft = resultInfoAsLeft.ResultData.ProcessPointList.ResultPoints;
                            for (int k = 0; k < Math.Min(resultListAsLeft.Count, uploadNextTag.AsLeft_Proportional.AdInput.Length); k++)
                            {
                                uploadNextTag.AsLeft_Proportional.AdInput[k] = resultListAsLeft[k].InputValue;
                                uploadNextTag.AsLeft_Proportional.AdOutput[k] = resultListAsLeft[k].OutputValue;
                            }
                            uploadNextTag.AsLeft_Proportional.NumberOfTestPoints = (ushort)Math.Min(resultListAsLeft.Count, uploadNextTag.AsLeft_Proportional.AdInput.Length);
                            uploadNextTag.AsLeft_Proportional.AuxEquipManufacturer = "";
                            uploadNextTag.AsLeft_Proportional.AuxEquipModel = "";
                            uploadNextTag.AsLeft_Proportional.AuxequipSerialnum = "";
                            uploadNextTag.AsLeft_Proportional.AmbientTemperature = resultInfoAsLeft.Temperature;
                            uploadNextTag.AsLeft_Proportional.AmbientTemperatureUnits = DataTypeMap.Entity.UnitsMapping((ushort)resultInfoAsLeft.TempUnitID, DataSource.ConST);
                            uploadNextTag.AsLeft_Proportional.TestDate.Year = (ushort)resultInfoAsLeft.ExecuteDateTime.Year;
                            uploadNextTag.AsLeft_Proportional.TestDate.Month = (ushort)resultInfoAsLeft.ExecuteDateTime.Month;
                            uploadNextTag.AsLeft_Proportional.TestDate.DayOfWeek = (ushort)resultInfoAsLeft.ExecuteDateTime.DayOfWeek;
                            uploadNextTag.AsLeft_Proportional.TestDate.Day = (ushort)resultInfoAsLeft.ExecuteDateTime.Day;
                            uploadNextTag.AsLeft_Proportional.TestDate.Hour = (ushort)resultInfoAsLeft.ExecuteDateTime.Hour;
                            uploadNextTag.AsLeft_Proportional.TestDate.Minute = (ushort)resultInfoAsLeft.ExecuteDateTime.Minute;
                            uploadNextTag.AsLeft_Proportional.TestDate.Second = (ushort)resultInfoAsLeft.ExecuteDateTime.Second;
                            uploadNextTag.AsLeft_Proportional.TestDate.Milliseconds = (ushort)resultInfoAsLeft.ExecuteDateTime.Millisecond;
                        }
                    }
                    #endregion
                    else
                    {//ResultType switch
                        // Minus is only the starting value. Each of the three switch categories
                        // below replaces it with that switch's own SetActionType.
                        SwitchSetActionType setActionType = SwitchSetActionType.Minus;

                        if (instrumentInfo.Category == InstrumentCategory.PressureSwitch)
                        {
                            setActionType = (instrumentInfo as DIPressureSwitch).SetActionType;
                        }
                        else if (instrumentInfo.Category == InstrumentCategory.LimitSwitch)
                        {
                            setActionType = (instrumentInfo as DILimitSwitch).SetActionType;
                        }
                        else if(instrumentInfo.Category == InstrumentCategory.TemperatureSwitch)
                        {
                            setActionType = (instrumentInfo as DITemperatureSwitch).SetActionType;
                        }
                        if (resultInfoAsFound != null)
                        {
                            // Switch units map the input unit id directly, without the name lookup
                            // that the proportional ranges use for id 2000.
                            uploadNextTag.AsFound_Switch.Units = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.InputRange.Unit.Id, DataSource.ConST);
                            // Only the first contact point list of the result is read.
                            List<DITResultContactPoint> resultListAsFound = resultInfoAsFound.ResultData.ContactPointLists[0].ResultPoints;
                            uploadNextTag.Technician = resultInfoAsFound.Operator;
                            float tripPoint = float.NaN;
                            float resetPoint = float.NaN;
                            ushort tested = 0;
                            // For Minus, a Deactivated point gives the trip point and an Activated
                            // point gives the reset point; any other action type swaps the two.
                            // Later points overwrite earlier ones, and ResetTested is 1 if the
                            // last classified point set a reset value, otherwise 0. For example,
                            // Minus with Deactivated 5.0 then Activated 4.2 gives trip 5.0, reset
                            // 4.2 and tested 1.
                            foreach (DITResultContactPoint k in resultListAsFound)
                            {
                                if (k.SwStatus == DISwitchStatus.Deactivated)
                                {
                                    if (setActionType == SwitchSetActionType.Minus)
                                    {
                                        tripPoint = (float)k.ActionValue;
                                        tested = 0;
                                    }
                                    else
                                    {
                                        resetPoint = (float)k.ActionValue;
                                        tested = 1;
                                    }
                                }
                                else if (k.SwStatus == DISwitchStatus.Activated)
                                {
                                    if (setActionType == SwitchSetActionType.Minus)
                                    {
                                        resetPoint = (float)k.ActionValue;
                                        tested = 1;
                                    }
                                    else
                                    {
                                        tripPoint = (float)k.ActionValue;
                                        tested = 0;
                                    }
                                }
                            }
                            // A trip or reset value that no point supplied stays NaN.
                            uploadNextTag.AsFound_Switch.TripPoint = tripPoint;
                            uploadNextTag.AsFound_Switch.ResetPoint = resetPoint;
                            uploadNextTag.AsFound_Switch.ResetTested = tested;
                            uploadNextTag.AsFound_Switch.TestDate.Year = (ushort)resultInfoAsFound.ExecuteDateTime.Year;
                            uploadNextTag.AsFound_Switch.TestDate.Month = (ushort)resultInfoAsFound.ExecuteDateTime.Month;
                            uploadNextTag.AsFound_Switch.TestDate.DayOfWeek = (ushort)resultInfoAsFound.ExecuteDateTime.DayOfWeek;
                            uploadNextTag.AsFound_Switch.TestDate.Day = (ushort)resultInfoAsFound.ExecuteDateTime.Day;
                            uploadNextTag.AsFound_Switch.TestDate.Hour = (ushort)resultInfoAsFound.ExecuteDateTime.Hour;
                            uploadNextTag.AsFound_Switch.TestDate.Minute = (ushort)resultInfoAsFound.ExecuteDateTime.Minute;
                            uploadNextTag.AsFound_Switch.TestDate.Second = (ushort)resultInfoAsFound.ExecuteDateTime.Second;
                            uploadNextTag.AsFound_Switch.TestDate.Milliseconds = (ushort)resultInfoAsFound.ExecuteDateTime.Millisecond;
                        }
                        if (resultInfoAsLeft != null)
                        {
                            // The As Left switch half follows the same classification rules as the
                            // As Found half, applied to the As Left result's first contact list.
                            uploadNextTag.AsLeft_Switch.Units = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.InputRange.Unit.Id, DataSource.ConST);
                            List<DITResultContactPoint> resultListAsLeft = resultInfoAsLeft.ResultData.ContactPointLists[0].ResultPoints;
                            uploadNextTag.Technician = resultInfoAsLeft.Operator;
                            float tripPoint2 = float.NaN;
                            float resetPoint2 = float.NaN;
                            ushort tested_ = 0;
                            foreach (DITResultContactPoint L in resultListAsLeft)
                            {
                                if (L.SwStatus == DISwitchStatus.Deactivated)
                                {
                                    if (setActionType == SwitchSetActionType.Minus)
                                    {
                                        tripPoint2 = (float)L.ActionValue;
                                        tested_ = 0;
                                    }
                                    else
                                    {
                                        resetPoint2 = (float)L.ActionValue;
                                        tested_ = 1;
                                    }
                                }
                                else if (L.SwStatus == DISwitchStatus.Activated)
                                {
                                    if (setActionType == SwitchSetActionType.Minus)
                                    {
                                        resetPoint2 = (float)L.ActionValue;
                                        tested_ = 1;
                                    }
                                    else
                                    {
                                        tripPoint2 = (float)L.ActionValue;
                                        tested_ = 0;
                                    }
                                }
                            }
                            uploadNextTag.AsLeft_Switch.TripPoint = tripPoint2;
                            uploadNextTag.AsLeft_Switch.ResetPoint = resetPoint2;
                            uploadNextTag.AsLeft_Switch.ResetTested = tested_;
                            uploadNextTag.AsLeft_Switch.TestDate.Year = (ushort)resultInfoAsLeft.ExecuteDateTime.Year;
                            uploadNextTag.AsLeft_Switch.TestDate.Month = (ushort)resultInfoAsLeft.ExecuteDateTime.Month;
                            uploadNextTag.AsLeft_Switch.TestDate.DayOfWeek = (ushort)resultInfoAsLeft.ExecuteDateTime.DayOfWeek;
                            uploadNextTag.AsLeft_Switch.TestDate.Day = (ushort)resultInfoAsLeft.ExecuteDateTime.Day;
                            uploadNextTag.AsLeft_Switch.TestDate.Hour = (ushort)resultInfoAsLeft.ExecuteDateTime.Hour;
                            uploadNextTag.AsLeft_Switch.TestDate.Minute = (ushort)resultInfoAsLeft.ExecuteDateTime.Minute;
                            uploadNextTag.AsLeft_Switch.TestDate.Second = (ushort)resultInfoAsLeft.ExecuteDateTime.Second;
                            uploadNextTag.AsLeft_Switch.TestDate.Milliseconds = (ushort)resultInfoAsLeft.ExecuteDateTime.Millisecond;
                        }
                    }
                    // Only the normal path reaches this point. It turns the FCI_END marker into
                    // FCI_OK, while the end-of-upload branch keeps FCI_END_OF_UPLOAD.
                    if (status == FCINTF.DataStructure.FCISTATUS.FCI_END)
                    {
                        status = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                    }
                }
            }
            catch(Exception e){
                this.Log.Error("UploadNextTag exception message: "+e.Message);
                this.Log.Error("UploadNextTag exception stacktrace: " + e.StackTrace);
                status = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                // The cursor advances in finally, on success, on failure and at the end alike. A
                // tag that failed is skipped by the next call rather than retried.
                uploadIndex++;
                uploadNextTag.Result = status;
                result = Serialize(uploadNextTag);
            }

            return result;
        }

        public string FinishUploading()
        {
            // Resets both upload cursors and reports FCI_OK. The lists built by StartUploading
            // stay in place until the next start.
            Log.Info("Execution FinishUploading");
            FCINTF.DataStructure.FinishUploading finishUploading = new FCINTF.DataStructure.FinishUploading();
            uploadIndex = 0; uploadResultIndex = 0;
            string result = string.Empty;
            try
            {
                finishUploading.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("FinishUploading exception message: " + e.Message);
                Log.Error("FinishUploading exception stacktrace: " + e.StackTrace);
                finishUploading.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(finishUploading);
            }
            return result;
        }

        public string AbortUpload()
        {
            // Reports FCI_OK without touching the cursors or the lists, so a later UploadNext call
            // would continue where the previous one stopped.
            Log.Info("Execution AbortUpload");
            FCINTF.DataStructure.AbortUpload abortUpload = new FCINTF.DataStructure.AbortUpload();
            string result = string.Empty;
            try
            {
                abortUpload.Result = FCINTF.DataStructure.FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("AbortUpload exception message: " + e.Message);
                Log.Error("AbortUpload exception stacktrace: " + e.StackTrace);
                abortUpload.Result = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(abortUpload);
            }
            return result;
        }

        public string UploadNextResult()
        {
            // Sends one stored result per call from allResultHeader. A task with several results
            // therefore yields several tags, each with only its As Found or its As Left half
            // filled.
            Log.Info("Execution UploadNextResult");
            FCINTF.DataStructure.UploadNextTag uploadNextTag = new FCINTF.DataStructure.UploadNextTag();
            string result = string.Empty;
            FCINTF.DataStructure.FCISTATUS status = FCINTF.DataStructure.FCISTATUS.FCI_END;
            DITResultInfo resultInfoAsFound = null;
            DITResultInfo resultInfoAsLeft = null;
            DIInstrument instrumentInfo = null;
            try
            {
                this.Log.Info(string.Format("Upload Result index: {0}", uploadResultIndex));
                // End of list is reached when the cursor equals the number of stored result
                // headers; StartUploading must have built that list first.
                if (uploadResultIndex == allResultHeader.Count)
                {
                    status = FCINTF.DataStructure.FCISTATUS.FCI_END_OF_UPLOAD;
                }
                else
                {
                    // Only AsFound and AsLeft headers are fetched. The other half of the tag stays
                    // as it was constructed.
                    if (allResultHeader[uploadResultIndex].ResultType == ResultType.AsFound)
                    {
                        resultInfoAsFound = _dpc2.GetTaskResult(allResultHeader[uploadResultIndex].ID.ToString()).Result;
                        instrumentInfo = _dpc2.GetTaskInstrument(resultInfoAsFound.InstrumentID.ToString()).Result;
                    }
                        
                    else if (allResultHeader[uploadResultIndex].ResultType == ResultType.AsLeft)
                    {
                        resultInfoAsLeft = _dpc2.GetTaskResult(allResultHeader[uploadResultIndex].ID.ToString()).Result;
                        instrumentInfo = _dpc2.GetTaskInstrument(resultInfoAsLeft.InstrumentID.ToString()).Result;
                    }
                    if (instrumentInfo == null)
                    {
                        log.Error(string.Format("instrumentInfo is null"));
                    }
                    else
                    {
                        Log.Info(string.Format("Upload device---->Name: {0}, SN: {1}, ResultID: {2}", instrumentInfo.Name, instrumentInfo.SN, allResultHeader[uploadResultIndex].ID.ToString()));
                    }

                    // The mapping is shared with CalAMSResultConvert, which fills only the tag's
                    // members and does not reassign any of its ref arguments.
                    CalAMSResultConvert(ref instrumentInfo, ref resultInfoAsFound, ref resultInfoAsLeft, ref uploadNextTag);

                    if (status == FCINTF.DataStructure.FCISTATUS.FCI_END)
                    {
                        status = FCINTF.DataStructure.FCISTATUS.FCI_OK;
                    }
                }
            }
            catch (Exception e)
            {
                this.Log.Error("UploadNextTag exception message: " + e.Message);
                this.Log.Error("UploadNextTag exception stacktrace: " + e.StackTrace);
                status = FCINTF.DataStructure.FCISTATUS.FCI_FAILED;
            }
            finally
            {
                // As in UploadNextTag, the cursor advances whatever happened in the call.
                uploadResultIndex++;
                uploadNextTag.Result = status;
                result = Serialize(uploadNextTag);
            }

            return result;
        }
        #endregion

        #region json
        /// <summary>
        /// Serialize object
        /// </summary>
        /// <param name="value">object need to serialize</param>
        /// <returns></returns>
        public string Serialize(object value)
        {
            // Every response passes through this one call, so the JSON shape of each FCINTF
            // response object is fixed here.
            return JsonConvert.SerializeObject(value);
        }
        /// <summary>
        /// DeSerialize string to object
        /// </summary>
        /// <typeparam name="T"> object type</typeparam>
        /// <param name="value">object's information</param>
        /// <returns></returns>
        public T DeSerialize<T>(string value)
        {
            // Counterpart of Serialize, used by each method that takes a request string.
            return JsonConvert.DeserializeObject<T>(value);
        }

        #endregion
        #region ******************************
        /// <summary>
        /// Counts uploadable results. It pages through the matching task headers the way
        /// StartUploading does, then adds GetTaskResultCount for each task's ItemID. Unlike the
        /// public methods it rethrows after logging, so each caller reports the failure in its own
        /// response.
        /// </summary>
        public int CalAMSResultCount()
        {
            Dictionary<int, string> queryParam = new Dictionary<int, string> { { 4, "2" } };
            // Local list; the allTaskHeader field used by uploads is not changed.
            List<DITTaskHeader> allTaskHeader = new List<DITTaskHeader>();
            int allResultCount = 0;
            ushort index = 0;
            try
            {
                int allTaskCount = _dpc2.GetQueryTaskCount(queryParam).Result;
                
                this.Log.Info(string.Format("query task count: {0}", allTaskCount));
                // The pages are 10 headers each with three attempts per page, the same scheme as
                // in StartUploading.
                while (allTaskCount > 0)
                {
                    List<DITTaskHeader> taskListHeader = new List<DITTaskHeader>();
                    for (int i = 0; i < 3; i++)
                    {
                        if (taskListHeader != null && taskListHeader.Count > 0)
                        {
                            this.Log.Info("_dpc2.GetQueryTaskHeader succeed");
                            break;
                        }
                        taskListHeader = _dpc2.GetQueryTaskHeader(queryParam, index * 10, allTaskCount <= 10 ? (ushort)allTaskCount : (ushort)10).Result;
                    }
                    if (taskListHeader != null && taskListHeader.Count > 0)
                    {
                        allTaskHeader.AddRange(taskListHeader);  //Add 4000's tasks to the list
                    }

                    allTaskCount -= allTaskCount > 10 ? 10 : allTaskCount;
                    index++;
                }
                for (ushort i = 0; i < allTaskHeader.Count; i++)
                {
                    string locationInCalibrator = allTaskHeader[i].ItemID.ToString();
                    // Results of every type are counted. The total can therefore exceed the number
                    // of tags UploadNextTag sends, which is at most one per task.
                    allResultCount += _dpc2.GetTaskResultCount(locationInCalibrator).Result;
                }
            }
            catch(Exception e)
            {
                Log.Error("CalAMSResultCount exception message: " + e.Message);
                Log.Error("CalAMSResultCount exception stacktrace: " + e.StackTrace);
                // The bare throw keeps the original stack trace for the caller's own catch block.
                throw;
            }
            return allResultCount;
        }

        /// <summary>
        /// Convert 326 data
        /// </summary>
        public void CalAMSResultConvert(ref DIInstrument instrumentInfo, ref DITResultInfo asFoundResultInfo, 
            ref DITResultInfo asLeftResultInfo, ref FCINTF.DataStructure.UploadNextTag tag)
        {
            // Fills tag from one instrument and up to two results using the same rules as
            // UploadNextTag: the category chooses switch or proportional, a null result leaves its
            // half untouched, and As Left's operator wins over As Found's for Technician.
            tag.LocationInCalibrator = instrumentInfo.ID.ToString();
            tag.DeviceTag = instrumentInfo.Name;
            tag.DeviceSerialNum = instrumentInfo.SN;
            tag.ServiceNote = instrumentInfo.Note;
            tag.TemperatureStd = FCINTF.DataStructure.TempStandard.ITS_90;
            tag.CommDef = FCINTF.DataStructure.CommType.NONE;//DPC2 not support mother and inferior

            // The same three switch categories as in UploadNextTag select the switch layout;
            // everything else is proportional.
            if (instrumentInfo.Category == InstrumentCategory.PressureSwitch ||
                instrumentInfo.Category == InstrumentCategory.LimitSwitch ||
                instrumentInfo.Category == InstrumentCategory.TemperatureSwitch)
            {
                tag.ResultType = (int)FCINTF.DataStructure.ResultType.SWITCH;
            }
            else
            {
                tag.ResultType = (int)FCINTF.DataStructure.ResultType.PROPORTIONAL;
            }

            if (tag.ResultType == (int)FCINTF.DataStructure.ResultType.PROPORTIONAL)
            {
                if (asFoundResultInfo != null)
                {
                    tag.AsFound_Proportional.InputLowerRangeValue = instrumentInfo.InputRange.LRV;
                    tag.AsFound_Proportional.InputUpperRangeValue = instrumentInfo.InputRange.URV;
                    int inputRangeUnits = instrumentInfo.InputRange.Unit.Id;
                    // Unit id 2000 is resolved through the unit name here too, before
                    // UnitsMapping.
                    if (inputRangeUnits == 2000)
                    {
                        inputRangeUnits = Unit.Parse(instrumentInfo.InputRange.Unit.Name).Value;
                    }
                    tag.AsFound_Proportional.InputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)inputRangeUnits, DataSource.ConST);
                    tag.AsFound_Proportional.OutputLowerRangeValue = instrumentInfo.OutputRange.LRV;
                    tag.AsFound_Proportional.OutputUpperRangeValue = instrumentInfo.OutputRange.URV;
                    this.Log.Info(string.Format("instrument asfound output unit id: {0}", instrumentInfo.OutputRange.Unit.Id));
                    // Output unit id 2000 maps by name to UNIT_PCT, UNIT_DEG or UNIT_UNKNOWN, just
                    // as in UploadNextTag.
                    if (instrumentInfo.OutputRange.Unit.Id == 2000)
                    {
                        if (instrumentInfo.OutputRange.Unit.Name == "%")
                        {
                            tag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_PCT;
                        }
                        else if (instrumentInfo.OutputRange.Unit.Name == "°")
                        {
                            tag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_DEG;
                        }
                        else
                        {
                            tag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_UNKNOWN;
                        }
                    }
                    else
                    {
                        tag.AsFound_Proportional.OutputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.OutputRange.Unit.Id, DataSource.ConST);
                    }
                    tag.AsFound_Proportional.Relationship = (FCIRelationType)DataTypeMap.Entity.XferFunctionMapping((ushort)instrumentInfo.XferFunction.FunType, DataSource.ConST);
                    tag.Technician = asFoundResultInfo.Operator;
                    List<DITResultProcessPoint> resultListAsFound = asFoundResultInfo.ResultData.ProcessPointList.ResultPoints;
                    // The test points copied are capped at the AdInput length, so a longer result
                    // list is cut to fit and NumberOfTestPoints matches what was copied.
                    for (int j = 0; j < Math.Min(resultListAsFound.Count, tag.AsFound_Proportional.AdInput.Length); j++)
                    {
                        tag.AsFound_Proportional.AdInput[j] = resultListAsFound[j].InputValue;
                        tag.AsFound_Proportional.AdOutput[j] = resultListAsFound[j].OutputValue;
                    }
                    tag.AsFound_Proportional.NumberOfTestPoints = (ushort)Math.Min(resultListAsFound.Count, tag.AsFound_Proportional.AdInput.Length);
                    tag.AsFound_Proportional.AuxEquipManufacturer = "";
                    tag.AsFound_Proportional.AuxEquipModel = "";
                    tag.AsFound_Proportional.AuxequipSerialnum = "";
                    tag.AsFound_Proportional.AmbientTemperature = asFoundResultInfo.Temperature;
                    tag.AsFound_Proportional.AmbientTemperatureUnits = DataTypeMap.Entity.UnitsMapping((ushort)asFoundResultInfo.TempUnitID, DataSource.ConST);
                    tag.AsFound_Proportional.TestDate.Year = (ushort)asFoundResultInfo.ExecuteDateTime.Year;
                    tag.AsFound_Proportional.TestDate.Month = (ushort)asFoundResultInfo.ExecuteDateTime.Month;
                    tag.AsFound_Proportional.TestDate.DayOfWeek = (ushort)asFoundResultInfo.ExecuteDateTime.DayOfWeek;
                    tag.AsFound_Proportional.TestDate.Day = (ushort)asFoundResultInfo.ExecuteDateTime.Day;
                    tag.AsFound_Proportional.TestDate.Hour = (ushort)asFoundResultInfo.ExecuteDateTime.Hour;
                    tag.AsFound_Proportional.TestDate.Minute = (ushort)asFoundResultInfo.ExecuteDateTime.Minute;
                    tag.AsFound_Proportional.TestDate.Second = (ushort)asFoundResultInfo.ExecuteDateTime.Second;
                    tag.AsFound_Proportional.TestDate.Milliseconds = (ushort)asFoundResultInfo.ExecuteDateTime.Millisecond;
                }
                if (asLeftResultInfo != null)
                {
                    tag.AsLeft_Proportional.InputLowerRangeValue = instrumentInfo.InputRange.LRV;
                    tag.AsLeft_Proportional.InputUpperRangeValue = instrumentInfo.InputRange.URV;
                    int inputRangeUnits = instrumentInfo.InputRange.Unit.Id;
                    if (inputRangeUnits == 2000)
                    {
                        inputRangeUnits = Unit.Parse(instrumentInfo.InputRange.Unit.Name).Value;
                    }
                    tag.AsLeft_Proportional.InputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)inputRangeUnits, DataSource.ConST);
                    tag.AsLeft_Proportional.OutputLowerRangeValue = instrumentInfo.OutputRange.LRV;
                    tag.AsLeft_Proportional.OutputUpperRangeValue = instrumentInfo.OutputRange.URV;
                    this.Log.Info(string.Format("instrument asleft output unit id: {0}", instrumentInfo.OutputRange.Unit.Id));
                    if (instrumentInfo.OutputRange.Unit.Id == 2000)
                    {
                        if (instrumentInfo.OutputRange.Unit.Name == "%")
                        {
                            tag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_PCT;
                        }
                        else if (instrumentInfo.OutputRange.Unit.Name == "°")
                        {
                            tag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_DEG;
                        }
                        else
                        {
                            tag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_UNKNOWN;
                        }
                    }
                    else
                    {
                        tag.AsLeft_Proportional.OutputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.OutputRange.Unit.Id, DataSource.ConST);
                    }
                    tag.AsLeft_Proportional.Relationship = (FCIRelationType)DataTypeMap.Entity.XferFunctionMapping((ushort)instrumentInfo.XferFunction.FunType, DataSource.ConST);
                    // When both results are passed, this assignment replaces the As Found operator
                    // set above.
                    tag.Technician = asLeftResultInfo.Operator;
                    List<DITResultProcessPoint> resultListAsLeft = asLeftResultInfo.ResultData.ProcessPointList.ResultPoints;
                    for (int k = 0; k < Math.Min(resultListAsLeft.Count, tag.AsLeft_Proportional.AdInput.Length); k++)
                    {
                        tag.AsLeft_Proportional.AdInput[k] = resultListAsLeft[k].InputValue;
                        tag.AsLeft_Proportional.AdOutput[k] = resultListAsLeft[k].OutputValue;
                    }
                    tag.AsLeft_Proportional.NumberOfTestPoints = (ushort)Math.Min(resultListAsLeft.Count, tag.AsLeft_Proportional.AdInput.Length);
                    tag.AsLeft_Proportional.AuxEquipManufacturer = "";
                    tag.AsLeft_Proportional.AuxEquipModel = "";
                    tag.AsLeft_Proportional.AuxequipSerialnum = "";
                    tag.AsLeft_Proportional.AmbientTemperature = asLeftResultInfo.Temperature;
                    tag.AsLeft_Proportional.AmbientTemperatureUnits = DataTypeMap.Entity.UnitsMapping((ushort)asLeftResultInfo.TempUnitID, DataSource.ConST);
                    tag.AsLeft_Proportional.TestDate.Year = (ushort)asLeftResultInfo.ExecuteDateTime.Year;
                    tag.AsLeft_Proportional.TestDate.Month = (ushort)asLeftResultInfo.ExecuteDateTime.Month;
                    tag.AsLeft_Proportional.TestDate.DayOfWeek = (ushort)asLeftResultInfo.ExecuteDateTime.DayOfWeek;
                    tag.AsLeft_Proportional.TestDate.Day = (ushort)asLeftResultInfo.ExecuteDateTime.Day;
                    tag.AsLeft_Proportional.TestDate.Hour = (ushort)asLeftResultInfo.ExecuteDateTime.Hour;
                    tag.AsLeft_Proportional.TestDate.Minute = (ushort)asLeftResultInfo.ExecuteDateTime.Minute;
                    tag.AsLeft_Proportional.TestDate.Second = (ushort)asLeftResultInfo.ExecuteDateTime.Second;
                    tag.AsLeft_Proportional.TestDate.Milliseconds = (ushort)asLeftResultInfo.ExecuteDateTime.Millisecond;
                }
            }
            else
            {//ResultType switch
                // Starts at Minus, and the switch's own setting replaces it for each of the three
                // switch categories.
                SwitchSetActionType setActionType = SwitchSetActionType.Minus;
                if (instrumentInfo.Category == InstrumentCategory.PressureSwitch)
                {
                    setActionType = (instrumentInfo as DIPressureSwitch).SetActionType;
                }
                else if (instrumentInfo.Category == InstrumentCategory.LimitSwitch)
                {
                    setActionType = (instrumentInfo as DILimitSwitch).SetActionType;
                }
                else if (instrumentInfo.Category == InstrumentCategory.TemperatureSwitch)
                {
                    setActionType = (instrumentInfo as DITemperatureSwitch).SetActionType;
                }

                if (asFoundResultInfo != null)
                {
                    tag.AsFound_Switch.Units = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.InputRange.Unit.Id, DataSource.ConST);
                    List<DITResultContactPoint> resultListAsFound = asFoundResultInfo.ResultData.ContactPointLists[0].ResultPoints;
                    tag.Technician = asFoundResultInfo.Operator;
                    float tripPoint = float.NaN;
                    float resetPoint = float.NaN;
                    ushort tested = 0;
                    // Same trip and reset classification as in UploadNextTag. With a non-Minus
                    // action type, Deactivated 3.0 followed by Activated 3.5 gives reset 3.0, trip
                    // 3.5 and ResetTested 0, because the last classified point set the trip.
                    foreach (DITResultContactPoint k in resultListAsFound)
                    {
                        if (k.SwStatus == DISwitchStatus.Deactivated)
                        {
                            if (setActionType == SwitchSetActionType.Minus)
                            {
                                tripPoint = (float)k.ActionValue;
                                tested = 0;
                            }
                            else
                            {
                                resetPoint = (float)k.ActionValue;
                                tested = 1;
                            }
                        }
                        else if (k.SwStatus == DISwitchStatus.Activated)
                        {
                            if (setActionType == SwitchSetActionType.Minus)
                            {
                                resetPoint = (float)k.ActionValue;
                                tested = 1;
                            }
                            else
                            {
                                tripPoint = (float)k.ActionValue;
                                tested = 0;
                            }
                        }
                    }
                    tag.AsFound_Switch.TripPoint = tripPoint;
                    tag.AsFound_Switch.ResetPoint = resetPoint;
                    tag.AsFound_Switch.ResetTested = tested;
                    tag.AsFound_Switch.TestDate.Year = (ushort)asFoundResultInfo.ExecuteDateTime.Year;
                    tag.AsFound_Switch.TestDate.Month = (ushort)asFoundResultInfo.ExecuteDateTime.Month;
                    tag.AsFound_Switch.TestDate.DayOfWeek = (ushort)asFoundResultInfo.ExecuteDateTime.DayOfWeek;
                    tag.AsFound_Switch.TestDate.Day = (ushort)asFoundResultInfo.ExecuteDateTime.Day;
                    tag.AsFound_Switch.TestDate.Hour = (ushort)asFoundResultInfo.ExecuteDateTime.Hour;
                    tag.AsFound_Switch.TestDate.Minute = (ushort)asFoundResultInfo.ExecuteDateTime.Minute;
                    tag.AsFound_Switch.TestDate.Second = (ushort)asFoundResultInfo.ExecuteDateTime.Second;
                    tag.AsFound_Switch.TestDate.Milliseconds = (ushort)asFoundResultInfo.ExecuteDateTime.Millisecond;
                }
                if (asLeftResultInfo != null)
                {
                    tag.AsLeft_Switch.Units = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.InputRange.Unit.Id, DataSource.ConST);
                    // Only the first contact point list is read for As Left as well.
                    List<DITResultContactPoint> resultListAsLeft = asLeftResultInfo.ResultData.ContactPointLists[0].ResultPoints;
                    tag.Technician = asLeftResultInfo.Operator;
                    float tripPoint2 = float.NaN;
                    float resetPoint2 = float.NaN;
                    ushort tested_ = 0;
                    foreach (DITResultContactPoint L in resultListAsLeft)
                    {
                        if (L.SwStatus == DISwitchStatus.Deactivated)
                        {
                            if (setActionType == SwitchSetActionType.Minus)
                            {
                                tripPoint2 = (float)L.ActionValue;
                                tested_ = 0;
                            }
                            else
                            {
                                resetPoint2 = (float)L.ActionValue;
                                tested_ = 1;
                            }
                        }
                        else if (L.SwStatus == DISwitchStatus.Activated)
                        {
                            if (setActionType == SwitchSetActionType.Minus)
                            {
                                resetPoint2 = (float)L.ActionValue;
                                tested_ = 1;
                            }
                            else
                            {
                                tripPoint2 = (float)L.ActionValue;
                                tested_ = 0;
                            }
                        }
                    }
                    tag.AsLeft_Switch.TripPoint = tripPoint2;
                    tag.AsLeft_Switch.ResetPoint = resetPoint2;
                    tag.AsLeft_Switch.ResetTested = tested_;
                    tag.AsLeft_Switch.TestDate.Year = (ushort)asLeftResultInfo.ExecuteDateTime.Year;
                    tag.AsLeft_Switch.TestDate.Month = (ushort)asLeftResultInfo.ExecuteDateTime.Month;
                    tag.AsLeft_Switch.TestDate.DayOfWeek = (ushort)asLeftResultInfo.ExecuteDateTime.DayOfWeek;
                    tag.AsLeft_Switch.TestDate.Day = (ushort)asLeftResultInfo.ExecuteDateTime.Day;
                    tag.AsLeft_Switch.TestDate.Hour = (ushort)asLeftResultInfo.ExecuteDateTime.Hour;
                    tag.AsLeft_Switch.TestDate.Minute = (ushort)asLeftResultInfo.ExecuteDateTime.Minute;
                    tag.AsLeft_Switch.TestDate.Second = (ushort)asLeftResultInfo.ExecuteDateTime.Second;
                    tag.AsLeft_Switch.TestDate.Milliseconds = (ushort)asLeftResultInfo.ExecuteDateTime.Millisecond;
                }
            }
        }
        #endregion
    }
}
