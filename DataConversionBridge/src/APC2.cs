/*
 * Implements the FCINTF command set for an APC2 calibrator as one shared instance: each public
 * command builds or deserializes its FCINTF data-structure object, works through the device
 * connection held in _apc2, sets an FCISTATUS result and returns the object as JSON. Open has to
 * run before the device commands, because it is the only place that assigns _apc2. Uploading is a
 * call sequence: StartUploading pages through task headers and result headers and caches
 * As-Found/As-Left pairs in resultInfoFromTask, UploadNextTag returns one cached pair per call
 * using uploadIndex, and FinishUploading resets that cursor. Each command catches its own
 * exceptions, logs them and reports FCI_FAILED; CalAMSResultCount instead rethrows so that the
 * command calling it decides the status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using System.Diagnostics;
using DataConversionBridge.FCINTF;
using DataConversionBridge.FCINTF.DataStructure;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Json;
using System.Windows.Forms;
using System.Net;
using System.IO.Ports;

namespace DataConversionBridge
{
    /// <summary>
    /// State that has to last from one command to the next (the device connection, the upload cache
    /// and its cursor) is held in instance fields. Callers must therefore use the same instance
    /// from Open to Close, and Entity provides that shared instance.
    /// </summary>
    public class APC2 : FCINTF.IFCINTF
    {
        /// <summary>
        /// Lock object used only by Entity, so that the first creation of the instance happens on
        /// one thread at a time.
        /// </summary>
        private static object syncObject = new object();

        /// <summary>
        /// Marked volatile so that a thread reading entity outside the lock sees an instance that
        /// another thread has finished assigning.
        /// </summary>
        private static volatile APC2 entity = null;

        /// <summary>
        /// Lazily created shared instance that every command is expected to go through.
        /// </summary>
        public static APC2 Entity
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from each creating
                // their own instance.
                if (entity == null)
                {
                    lock (syncObject)
                    {
                        if (entity == null)
                        {
                            entity = new APC2();
                        }
                    }
                }
                return entity;
            }
        }

        /// <summary>
        /// Logger shared by every command. Each command logs when it starts and, when it fails,
        /// logs the exception message and then the stack trace.
        /// </summary>
        Logger log = Logger.GetLogger("811A");

        public Logger Log
        {
            get { return log; }
        }

        /// <summary>
        /// Device connection created by Open for the transport chosen by the port number, and
        /// closed by Close. If Open has never assigned it, device commands hit a null reference,
        /// which their catch blocks report as FCI_FAILED.
        /// </summary>
        Selbera.Comm.Devices.APC2Device _apc2 = null;
        /// <summary>
        /// Save query task header info list, need take 10 record for a query.
        /// </summary>
        private List<DITTaskHeader> allTaskHeader = null;
        /// <summary>
        /// Save query result header info list, need take 10 record for a query.
        /// </summary>
        private List<DITRsultInfoHeader> resultHeader = null;
        /// <summary>
        /// Save asfound and asleft info from task result.
        /// </summary>
        private List<APC2ResultInfo> resultInfoFromTask = null;

        /// <summary>
        /// Cursor into resultInfoFromTask. StartUploading and FinishUploading set it to 0.
        /// UploadNextTag adds one on every call, failing calls included, so a tag that fails is
        /// skipped instead of being retried on the next call.
        /// </summary>
        private int uploadIndex = 0;

        /// <summary>
        /// Expects JSON for an Open object. If it deserializes to null, FCI_FAILED is returned
        /// before any device work. PortNumber selects the transport: -1 is USB, 0 or more is a
        /// serial COM port, and -2 is Ethernet. On success the reply carries capabilities and a
        /// session id and reports FCI_OK.
        /// </summary>
        public string Open(string value)
        {
            Log.Info("Execution Open");
            Open open = null;
            open = DeSerialize<Open>(value);
            if (open == null)
            {
                open = new Open();
                open.Result = FCISTATUS.FCI_FAILED;
                return Serialize(open);
            }

            string result = string.Empty;
           
            // A non-empty CLSID replaces the helper's COM GUID. The serial branch later passes
            // that GUID to GetRegDataInfo, so this has to happen before the port is chosen.
            if (!string.IsNullOrEmpty(open.CLSID))
            {
                APC2Helper.Entity.COMGUID = open.CLSID;
            }

            try
            {
                string usbLocation;
                // USB locations are looked up for the helper's VID and PID on every call, but only
                // the USB branch uses them.
                string[] usbLocations = APC2Helper.Entity.FindUSBLocation(
                    APC2Helper.Entity.VID, APC2Helper.Entity.PID);
                int port = open.PortNumber;
                Log.Info("Open.PortNumber: " + open.PortNumber);
                // Only the first location found is used. With several matching devices attached,
                // which one opens depends on the order FindUSBLocation returns them in.
                if (port == -1)  //-1 USB
                {
                    if (usbLocations != null && usbLocations.Length > 0)
                    {
                        usbLocation = usbLocations[0];
                    }
                    else
                    {
                        // No matching USB device is found, so the reply is returned at once with
                        // FCI_FAILED and no connection object is created.
                        Log.Error("Get USB location failed");
                        open.Result = FCISTATUS.FCI_FAILED;
                        return Serialize(open);
                    }
                    _apc2 = new APC2Device(APC2Helper.Entity.VID, APC2Helper.Entity.PID, usbLocation);
                }
                else if (port >= 0) //serial port
                {
                    // The port number becomes the port name directly; for example, PortNumber 3
                    // opens COM3.
                    string serialPortName = string.Format("COM{0}", port);

                    //check if the installation and settings before open
                    if (!APC2Helper.Entity.GetRegDataInfo(APC2Helper.Entity.COMGUID))
                    {
                        DriverPropertiesForm form = new DriverPropertiesForm();
                        form.ShowDialog();
                        form.Dispose();
                    }
                    // Logs the port name and the baud rate the helper holds at this point, which
                    // may have just changed in the dialog.
                    Log.Info(string.Format("Get COM info: serialPortName: {0}, BaudRate: {1}",
                       serialPortName, APC2Helper.Entity.BaudRate));
                    // Serial framing is fixed at 8 data bits, one stop bit and no parity; only the
                    // baud rate comes from the helper.
                    _apc2 = new APC2Device(serialPortName, APC2Helper.Entity.BaudRate,
                     8, StopBits.One, Parity.None);
                }
                else if (port == -2) //Ethernet port
                {
                    // The Ethernet endpoint is fixed here; PortNumber does not carry an address.
                    _apc2 = new APC2Device(IPAddress.Parse("192.168.40.18"), 8000);
                }
                //End: open device...

                if (_apc2.Open())
                {
                    // Capabilities and the session id are read from the helper singleton, not from
                    // a device reply.
                    open.Capabilities = APC2Helper.Entity.GetDeviceCapabilities();
                    open.SessionId = APC2Helper.Entity.SessionId;
                    Log.Info(string.Format("Open succeed -> Capabilities: {0}, SessionId: {1}",
                        open.Capabilities, open.SessionId));
                    open.Result = FCISTATUS.FCI_OK;
                }
                else
                {
                    open.Result = FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("Open exception message: " + e.Message);
                Log.Error("Open exception stacktrace: " + e.StackTrace);
                // Makes sure a reply object exists before its Result is set, so the finally block
                // has an object to serialize.
                if (open == null)
                {
                    open = new Open();
                }
                open.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                // Because serialization happens in finally, a reply is produced on both the
                // success path and the caught-exception path. The other commands use the same
                // pattern.
                result = Serialize(open);
            }
            return result;
        }

        /// <summary>
        /// Closes the connection that Open created. _apc2 is not cleared, so the closed object
        /// stays referenced until the next Open replaces it.
        /// </summary>
        public string Close()
        {
            Log.Info("Execution Close");
            Close close = new Close();
            string result = string.Empty;
            try
            {
                _apc2.Close();
                close.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("Close exception message: " + e.Message);
                Log.Error("Close exception stacktrace: " + e.StackTrace);
                close.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(close);
            }
            return result;
        }

        /// <summary>
        /// Shows the driver properties dialog modally and reports FCI_OK once it closes, whatever
        /// was chosen in it. It does not use the device connection.
        /// </summary>
        public string DriverProperties()
        {
            Log.Info("Execution DriverProperties");
            DriverProperties driverProperties = new DriverProperties();
            string result = string.Empty;
            try
            {
                DriverPropertiesForm form = new DriverPropertiesForm();
                form.ShowDialog();
                form.Dispose();
                driverProperties.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("DriverProperties exception message: " + e.Message);
                Log.Error("DriverProperties exception stacktrace: " + e.StackTrace);
                driverProperties.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(driverProperties);
            }
            return result;
        }

        /// <summary>
        /// Reads the device type and serial number, counts the stored results with
        /// CalAMSResultCount, and shows all three in a modal dialog. The count pages through every
        /// matching task, so this command takes longer as more tasks are stored.
        /// </summary>
        public string Properties()
        {
            Log.Info("Execution Properties");
            FCINTF.DataStructure.Properties properties = new FCINTF.DataStructure.Properties();
            string result = string.Empty;
            try
            {
                string devTypeResult = _apc2.GetDevType().Result;
                string serialNumberResult = _apc2.GetSerialNumber().Result;
                // CalAMSResultCount rethrows its errors. Any failure there lands in the catch
                // below, so no dialog is shown and the result is FCI_FAILED.
                string calAMSResultCount = CalAMSResultCount().ToString();
                Log.Info(string.Format("DevType: {0}, SerialNumber: {1}, CalAMSResultCount: {2}",
                      devTypeResult, serialNumberResult, calAMSResultCount));

                // The manufacturer text shown is a constant, not a value read from the device.
                PropertiesForm form = new PropertiesForm("Telveria",
                    devTypeResult, serialNumberResult, calAMSResultCount);
                form.ShowDialog();
                form.Dispose();

                properties.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("Properties exception message: " + e.Message);
                Log.Error("Properties exception stacktrace: " + e.StackTrace);
                properties.Result = FCISTATUS.FCI_FAILED;

            }
            finally
            {
                result = Serialize(properties);
            }
            return result;
        }

        /// <summary>
        /// Reads the application version and fills in the calibrator identity only when that
        /// version is at least 1.0.0.25. An older version gets a warning box and FCI_COMM_ERROR,
        /// and a version that cannot be parsed gets FCI_FAILED.
        /// </summary>
        public string GetId()
        {
            Log.Info("Execution GetId");
            GetId getId = new GetId();
            string result = string.Empty;
            try
            {
                Selbera.Comm.Data.Common.iVersion idVersion = _apc2.GetiVersion_Application().Result;
                Log.Info(string.Format("majorVersion: {0}, minorVersion: {1}, BuildNumber: {2}, Revision: {3}",
                    idVersion.MajorVersion, idVersion.MinorVersion, idVersion.BuildNumber, idVersion.Revision));
                Version deviceVer;
                if (Version.TryParse(string.Format("{0}.{1}.{2}.{3}",
                    idVersion.MajorVersion, idVersion.MinorVersion, idVersion.BuildNumber, idVersion.Revision), out deviceVer))
                {
                    if (deviceVer >= new Version(1, 0, 0, 25))
                    {
                        getId.CalManufacturer = "Telveria";

                        // Model and serial number are each read up to three times, stopping at the
                        // first non-empty answer. If all three reads come back empty, the field
                        // stays empty and the result is still FCI_OK.
                        for (int i = 0; i < 3; i++)
                        {
                            getId.CalModel = _apc2.GetDevType().Result;
                            if (!string.IsNullOrEmpty(getId.CalModel))
                            {
                                break;
                            }
                        }

                        for (int i = 0; i < 3; i++)
                        {
                            getId.CalSerialNum = _apc2.GetSerialNumber().Result;
                            if (!string.IsNullOrEmpty(getId.CalSerialNum))
                            {
                                break;
                            }
                        }

                        Log.Info(string.Format("GetId -> CalManufacturer: {0}, CalModel: {1}, CalSerialNum: {2}",
                            getId.CalManufacturer, getId.CalModel, getId.CalSerialNum));
                        getId.Result = FCISTATUS.FCI_OK;
                    }
                    else
                    {
                        // The message box is modal, so the command does not return until the box
                        // is dismissed.
                        MessageBox.Show("The device software version must not be lower than 1.0.0.19, please upgrade the system.",
                               "Warning", MessageBoxButtons.OK);
                        // A version that is too old is reported as a communication error, not as
                        // FCI_FAILED, so callers can tell it apart from a failed read.
                        getId.Result = FCISTATUS.FCI_COMM_ERROR;
                    }
                }
                else
                {
                    Log.Error("get device software version failed.");
                    getId.Result = FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("GetId exception message: " + e.Message);
                Log.Error("GetId exception stacktrace: " + e.StackTrace);
                getId.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(getId);
            }
            return result;
        }

        public string GetCalDates()
        {
            Log.Info("Execution GetCalDates");
            GetCalDates getCalDates = new GetCalDates();
            string result = string.Empty;
            try
            {
                //last calibrate date
                Selbera.Comm.Devices.APC2.Data.SystemCalbrationTimeInfo calTime =
                    _apc2.GetSystemCalbrationTimeInfo().Result;
                // The next calibration date is the last one plus CalbrationCycleTime days. For
                // example, a cycle of 30 moves the date 30 days forward, carrying into the next
                // month or year as needed; the time of day stays the same.
                DateTime lastCalDateTime = calTime.CalbrationTime;
                DateTime nextCalDateTime = calTime.CalbrationTime.AddDays(calTime.CalbrationCycleTime);
                Log.Info(string.Format("CalbrationTime: {0}, CalbrationCycleTime:{1}, IsOutDuePrompt:{2}",
                    calTime.CalbrationTime, calTime.CalbrationCycleTime, calTime.IsOutDuePrompt));
                // Each DateTime part is copied into the FCI date structure as ushort. DayOfWeek is
                // numbered from Sunday as 0 to Saturday as 6, and Millisecond is 0 to 999.
                getCalDates.LastCalDate.Year = (ushort)lastCalDateTime.Year;
                getCalDates.LastCalDate.Month = (ushort)lastCalDateTime.Month;
                getCalDates.LastCalDate.DayOfWeek = (ushort)(int)lastCalDateTime.DayOfWeek;
                getCalDates.LastCalDate.Day = (ushort)lastCalDateTime.Day;
                getCalDates.LastCalDate.Hour = (ushort)lastCalDateTime.Hour;
                getCalDates.LastCalDate.Minute = (ushort)lastCalDateTime.Minute;
                getCalDates.LastCalDate.Second = (ushort)lastCalDateTime.Second;
                getCalDates.LastCalDate.Milliseconds = (ushort)lastCalDateTime.Millisecond;

                //next calibrate date
                getCalDates.NextCalDate.Year = (ushort)nextCalDateTime.Year;
                getCalDates.NextCalDate.Month = (ushort)nextCalDateTime.Month;
                getCalDates.NextCalDate.DayOfWeek = (ushort)(int)nextCalDateTime.DayOfWeek;
                getCalDates.NextCalDate.Day = (ushort)nextCalDateTime.Day;
                getCalDates.NextCalDate.Hour = (ushort)nextCalDateTime.Hour;
                getCalDates.NextCalDate.Minute = (ushort)nextCalDateTime.Minute;
                getCalDates.NextCalDate.Second = (ushort)nextCalDateTime.Second;
                getCalDates.NextCalDate.Milliseconds = (ushort)nextCalDateTime.Millisecond;
                getCalDates.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("GetCalDates exception message: " + e.Message);
                Log.Error("GetCalDates exception stacktrace: " + e.StackTrace);
                getCalDates.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(getCalDates);
            }
            return result;
        }

        /// <summary>
        /// Sends the host's local time and then the local date as two separate device commands,
        /// reading DateTime.Now separately for each. The date is sent even if setting the time
        /// failed, and FCI_OK requires both replies to report IsCorrect.
        /// </summary>
        public string SetDateAndTime()
        {
            Log.Info("Execution SetDateAndTime");
            SetDateAndTime setDateAndTime = new SetDateAndTime();
            string result = string.Empty;
            try
            {
                bool timeSet = _apc2.SetSystemTime(DateTime.Now).IsCorrect;
                bool dateSet = _apc2.SetSystemDate(DateTime.Now).IsCorrect;
                setDateAndTime.Result = timeSet && dateSet ? FCISTATUS.FCI_OK : FCISTATUS.FCI_FAILED;
            }
            catch (Exception e)
            {
                Log.Error("SetDateAndTime exception message: " + e.Message);
                Log.Error("SetDateAndTime exception stacktrace: " + e.StackTrace);
                setDateAndTime.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(setDateAndTime);
            }
            return result;
        }

        /// <summary>
        /// The tempStandard argument is not used; the device is not contacted and the reply reports
        /// FCI_NOT_SUPPORTED.
        /// </summary>
        public string SetTempStandard(TempStandard tempStandard)
        {
            Log.Info("Execution SetTempStandard");
            SetTempStandard setTempStandard = new SetTempStandard();
            string result = string.Empty;
            try
            {
                setTempStandard.Result = FCISTATUS.FCI_NOT_SUPPORTED;
            }
            catch (Exception e)
            {
                Log.Error("SetTempStandard exception message: " + e.Message);
                Log.Error("SetTempStandard exception stacktrace: " + e.StackTrace);
                setTempStandard.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(setTempStandard);
            }
            return result;
        }

        /// <summary>
        /// Count is the total number of results over every task the filter matches, as computed by
        /// CalAMSResultCount. If that call throws, Count keeps its default and the result is
        /// FCI_FAILED.
        /// </summary>
        public string GetTestResultsCount()
        {
            Log.Info("Execution GetTestResultsCount");
            GetTestResultsCount getTestResultsCount = new GetTestResultsCount();
            string result = string.Empty;
            try
            {
                getTestResultsCount.Count = CalAMSResultCount();
                getTestResultsCount.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("GetTestResultsCount exception message: " + e.Message);
                Log.Error("GetTestResultsCount exception stacktrace: " + e.StackTrace);
                getTestResultsCount.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(getTestResultsCount);
            }
            return result;
        }

        /// <summary>
        /// Collects the headers of all tasks matching the filter, in pages of at most 10, and
        /// issues ClearTask for each by ID. It then counts again. The replies to the individual
        /// ClearTask calls are not checked: only a final count of 0 gives FCI_OK.
        /// </summary>
        public string ClearMemory()
        {
            Log.Info("Execution ClearMemory");
            ClearMemory clearMemory = new ClearMemory();
            string result = string.Empty;
            try
            {
                List<DITTaskHeader> allTaskHeaders = new List<DITTaskHeader>();
                // The same filter dictionary is used by every task query in this class; its key
                // and value are passed to the device unchanged.
                Dictionary<int, string> dic = new Dictionary<int, string>()
                    {
                        { 4, "2" }
                    };
                int queryTaskCount = _apc2.GetQueryTaskCount(dic).Result;
                ushort count = 0;
                Log.Info(string.Format("Query the number of tasks created by AMS: {0}", queryTaskCount));
                // Pages of 10 are requested until the count runs out. For example, 23 tasks are
                // read at offsets 0, 10 and 20 with sizes 10, 10 and 3, and the remaining count
                // goes 23, 13, 3, 0.
                while (queryTaskCount > 0)
                {
                    List<DITTaskHeader> resultInfo =
                        _apc2.GetQueryTaskHeader(dic, count * 10, (ushort)(queryTaskCount <= 10 ? (ushort)queryTaskCount : 10)).Result;
                    // An empty or null page adds nothing, but the loop still moves to the next
                    // offset, so these pages are read only once with no retry.
                    if (resultInfo != null && resultInfo.Count > 0)
                    {
                        allTaskHeaders.AddRange(resultInfo);
                    }
                    queryTaskCount -= queryTaskCount > 10 ? 10 : queryTaskCount;
                    count++;
                }

                for (int i = 0; i < allTaskHeaders.Count; i++)
                {
                    _apc2.ClearTask(allTaskHeaders[i].ID.ToString());
                }

                // This second count is what decides the result, so the command reports FCI_OK only
                // if the filter matches no task after clearing.
                if (_apc2.GetQueryTaskCount(dic).Result == 0)
                {
                    clearMemory.Result = FCISTATUS.FCI_OK;
                }
                else
                {
                    clearMemory.Result = FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("ClearMemory exception message: " + e.Message);
                Log.Error("ClearMemory exception stacktrace: " + e.StackTrace);
                clearMemory.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(clearMemory);
            }
            return result;
        }

        /// <summary>
        /// No check is made; every tag is accepted with FCI_OK.
        /// </summary>
        public string ValidateTag()
        {
            Log.Info("Execution ValidateTag");
            ValidateTag validateTag = new ValidateTag();
            string result = string.Empty;
            try
            {
                validateTag.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("ValidateTag exception message: " + e.Message);
                Log.Error("ValidateTag exception stacktrace: " + e.StackTrace);
                validateTag.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(validateTag);
            }
            return result;
        }

        /// <summary>
        /// Reads only the count of matching tasks and changes nothing on the device. If tasks
        /// remain it reports FCI_MEM_HAS_DATA, otherwise FCI_OK; any clearing is left to a separate
        /// ClearMemory call.
        /// </summary>
        public string StartDownloading()
        {
            Log.Info("Execution StartDownloading");
            StartDownloading startDownloading = new StartDownloading();
            string result = string.Empty;
            try
            {
                Dictionary<int, string> dic = new Dictionary<int, string>()
                    {
                        { 4, "2" }
                    };
                int queryTaskCount =  _apc2.GetQueryTaskCount(dic).Result;
                if (queryTaskCount > 0)
                {
                    startDownloading.Result = FCISTATUS.FCI_MEM_HAS_DATA;
                }
                else
                {
                    startDownloading.Result = FCISTATUS.FCI_OK;
                }
            }
            catch (Exception e)
            {
                Log.Error("StartDownloading exception message: " + e.Message);
                Log.Error("StartDownloading exception stacktrace: " + e.StackTrace);
                startDownloading.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(startDownloading);
            }
            return result;
        }

        /// <summary>
        /// Deserializes the tag and converts it to a device instrument with
        /// ConvertAPC2Device.Get811AInstrumnet. It then sends the instrument with up to five
        /// SetTaskAddTask attempts, stopping at the first one whose reply reports IsCorrect.
        /// </summary>
        public string DownloadTag(string value)
        {
            Log.Info("Execution DownloadTag");
            DownloadTag downloadTag = null;
            DIInstrument instrument = null;
            string result = string.Empty;
            try
            {
                downloadTag = DeSerialize<DownloadTag>(value);
                if (downloadTag == null)
                {
                    Log.Error(string.Format("downloadTag deserialize failed, downloadTag is null"));
                }
                else
                {
                    Log.Info("downloadTag deserialize succeed");
                }
                // If conversion fails, the result is FCI_ERR_INOUT and the device is not
                // contacted.
                if (!ConvertAPC2Device.Get811AInstrumnet(downloadTag, out instrument))
                {
                    Log.Error("Get811AInstrumnet failed");
                    downloadTag.Result = FCISTATUS.FCI_ERR_INOUT;
                }
                else
                {
                    bool flag = false;
                    // Each failed attempt is logged with its zero-based number, so a complete
                    // failure logs attempts 0 to 4 and then reports FCI_FAILED.
                    for (int i = 0; i < 5; i++)
                    {
                        if (_apc2.SetTaskAddTask(instrument).IsCorrect)
                        {
                            downloadTag.Result = FCISTATUS.FCI_OK;
                            Log.Info("_apc2.SetTaskAddTask succeed");
                            flag = true;
                            break;
                        }
                        Log.Error(string.Format("_apc2.SetTaskAddTask failed, sendNum: {0}", i));
                    }
                    if (!flag)
                    {
                        downloadTag.Result = FCISTATUS.FCI_FAILED;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("DownloadTag exception message: " + e.Message);
                Log.Error("DownloadTag exception stacktrace: " + e.StackTrace);
                // If the exception came before deserialization produced an object, a new reply is
                // created so there is something to carry FCI_FAILED.
                if (downloadTag == null)
                {
                    downloadTag = new DownloadTag();
                }
                downloadTag.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(downloadTag);
            }
            return result;
        }

        /// <summary>
        /// Sends nothing to the device and only reports FCI_OK.
        /// </summary>
        public string FinishDownloading()
        {
            Log.Info("Execution FinishDownloading");
            FinishDownloading finishDownloading = new FinishDownloading();
            string result = string.Empty;
            try
            {
                finishDownloading.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("FinishDownloading exception message: " + e.Message);
                Log.Error("FinishDownloading exception stacktrace: " + e.StackTrace);
                finishDownloading.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(finishDownloading);
            }
            return result;
        }

        /// <summary>
        /// Nothing already stored by DownloadTag is removed; the command only reports FCI_OK.
        /// </summary>
        public string AbortDownload()
        {
            Log.Info("Execution AbortDownload");
            AbortDownload abortDownload = new AbortDownload();
            string result = string.Empty;
            try
            {
                abortDownload.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("AbortDownload exception message: " + e.Message);
                Log.Error("AbortDownload exception stacktrace: " + e.StackTrace);
                abortDownload.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(abortDownload);
            }
            return result;
        }

        /// <summary>
        /// Builds the upload cache in three stages. It pages through matching task headers, pages
        /// through each task's result headers, and reduces each task to at most one As-Found and
        /// one As-Left header. The cache and cursor are reset before the try block, so a failure
        /// partway through leaves a partial cache along with FCI_FAILED.
        /// </summary>
        public string StartUploading()
        {
            Log.Info("Execution StartUploading");
            StartUploading startUploading = new StartUploading();
            uploadIndex = 0;
            string result = string.Empty;
            allTaskHeader = new List<DITTaskHeader>();
            resultInfoFromTask = new List<APC2ResultInfo>();
            try
            {
                //get all taskheader
                Dictionary<int, string> dic = new Dictionary<int, string>()
                                               {
                                                   { 4, "2" }
                                               };
                int queryTaskCount = _apc2.GetQueryTaskCount(dic).Result;
                ushort count = 0;//query count
                Log.Info(string.Format("query task count: {0}", queryTaskCount));
                while (queryTaskCount > 0)
                {
                    List<DITTaskHeader> resultInfo = new List<DITTaskHeader>();
                    // Allows up to three reads per page. The check at the top of the loop stops
                    // once a non-empty page has been read, so a page that is still empty or null
                    // after three reads is skipped and the next offset is requested.
                    for (int i = 0; i < 3; i++)
                    {
                        if (resultInfo != null && resultInfo.Count > 0)
                        {
                            Log.Info("_apc2.GetQueryTaskHeader succeed");
                            break;
                        }
                        // Offsets advance by 10 for each page and the last page asks only for what
                        // is left. For example, 14 tasks are read as offset 0 with 10, then offset
                        // 10 with 4.
                        resultInfo = _apc2.GetQueryTaskHeader(dic, count * 10,
                            queryTaskCount <= 10 ? (ushort)(queryTaskCount) : (ushort)10).Result;
                    }

                    if (resultInfo != null && resultInfo.Count > 0)
                    {
                        allTaskHeader.AddRange(resultInfo);
                    }

                    queryTaskCount -= queryTaskCount > 10 ? 10 : queryTaskCount;
                    count++;
                }

                //get all result header info from tastheader                
                for (ushort i = 0; i < allTaskHeader.Count; i++)
                {
                    // resultHeader is replaced for each task, so it holds only the current task's
                    // headers, and after the loop only the last task's.
                    resultHeader = new List<DITRsultInfoHeader>();
                    // ItemID is used as the task id for the result queries on this task.
                    string taskId = allTaskHeader[i].ItemID.ToString();
                    string taskName = allTaskHeader[i].Name;
                    // Result headers for this task are paged in the same way: up to 10 per page,
                    // each page read up to three times.
                    int queryResultCount = _apc2.GetTaskResultCount(taskId).Result;
                    ushort count1 = 0;
                    Log.Info(string.Format("task name: {0}; task result count: {1}", taskName, queryResultCount));
                    while (queryResultCount > 0)
                    {
                        List<DITRsultInfoHeader> headers = new List<DITRsultInfoHeader>();
                        for (int j = 0; j < 3; j++)
                        {
                            if (headers != null && headers.Count > 0)
                            {
                                Log.Info("_apc2.GetTaskResultHeader succeed");
                                break;
                            }
                            headers = _apc2.GetTaskResultHeader(taskId,
                            (ushort)(count1 * 10), queryResultCount > 10 ? (ushort)10 : (ushort)queryResultCount).Result;
                        }

                        if (headers != null && headers.Count > 0)
                        {
                            resultHeader.AddRange(headers);
                        }
                        queryResultCount -= queryResultCount > 10 ? 10 : queryResultCount;
                        count1++;
                    }

                    // The comparison is negated, so headers are sorted newest first by
                    // ExecuteDateTime. The first As-Found and the first As-Left picked below are
                    // therefore the most recent of each type.
                    resultHeader.Sort((DITRsultInfoHeader x, DITRsultInfoHeader y) =>
                    {
                        return -x.ExecuteDateTime.CompareTo(y.ExecuteDateTime);
                    }
                    );

                    //assemble DITResultHeader->resultIndo
                    APC2ResultInfo resultInfo1 = new APC2ResultInfo();
                    // Once a slot is filled, older headers of the same type are ignored, and
                    // headers of any other result type are skipped.
                    for (ushort j = 0; j < resultHeader.Count; j++)
                    {
                        if (resultInfo1.AsFound == null && resultHeader[j].ResultType == Selbera.Comm.Devices.APC2.Task.Types.ResultType.AsFound)
                        {
                            resultInfo1.AsFound = resultHeader[j];
                        }
                        else if (resultInfo1.AsLeft == null && resultHeader[j].ResultType == Selbera.Comm.Devices.APC2.Task.Types.ResultType.AsLeft)
                        {
                            resultInfo1.AsLeft = resultHeader[j];
                        }
                    }

                    // A task with neither an As-Found nor an As-Left result adds nothing, so the
                    // cache can be shorter than the task list.
                    if (resultInfo1.AsLeft != null || resultInfo1.AsFound != null)
                    {
                        resultInfoFromTask.Add(resultInfo1);
                    }
                }

                // FCI_MEM_EMPTY means no task had a usable As-Found or As-Left result, even if the
                // device holds tasks.
                if (resultInfoFromTask.Count == 0)
                {
                    startUploading.Result = FCISTATUS.FCI_MEM_EMPTY;
                }
                else
                {
                    startUploading.Result = FCISTATUS.FCI_OK;
                }
            }
            catch (Exception e)
            {
                Log.Error("StartUploading exception message: " + e.Message);
                Log.Error("StartUploading exception stacktrace: " + e.StackTrace);
                startUploading.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(startUploading);
            }
            return result;
        }

        /// <summary>
        /// Turns the cached entry at uploadIndex into one tag. It fetches the full As-Found and
        /// As-Left results by header ID, then the instrument each result refers to, and fills
        /// either the proportional or the switch sections. It relies on StartUploading having built
        /// resultInfoFromTask.
        /// </summary>
        public string UploadNextTag()
        {
            Log.Info("Execution UploadNextTag");
            UploadNextTag nextTag = new UploadNextTag();
            string result = string.Empty;
            // FCI_END marks that no warning has been set. It becomes FCI_OK at the end unless
            // copying points set FCI_ERR_MAXPOINTS, which is then returned with a filled tag.
            FCISTATUS status = FCISTATUS.FCI_END;
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultInfo resultInfo = null;//single result info data
            Selbera.Comm.Devices.APC2.Task.Serialization.Base.DITResultInfo resultInfo1 = null;//single result info data
            DIInstrument instrumentInfo = null;//instrument info
            try
            {
                Log.Info(string.Format("Upload index: {0}", uploadIndex));
                // When every cached entry has been returned, the end-of-upload status is reported
                // and no tag fields are filled.
                if (uploadIndex == resultInfoFromTask.Count)
                {
                    status = FCISTATUS.FCI_END_OF_UPLOAD;
                }
                else
                {
                    if (resultInfoFromTask[uploadIndex].AsFound != null)
                    {
                        // The full result is fetched by the cached header's ID, and the instrument
                        // by the InstrumentID inside that result.
                        resultInfo = _apc2.GetTaskResult(resultInfoFromTask[uploadIndex].AsFound.ID.ToString()).Result;//single result info data
                        instrumentInfo = _apc2.GetTaskInstrument(resultInfo.InstrumentID.ToString()).Result;
                    }

                    // When both results exist, the instrument read for As-Left replaces the
                    // As-Found one, so a single instrument supplies the tag fields for both
                    // sections.
                    if (resultInfoFromTask[uploadIndex].AsLeft != null)
                    {
                        resultInfo1 = _apc2.GetTaskResult(resultInfoFromTask[uploadIndex].AsLeft.ID.ToString()).Result;//single result info data
                        instrumentInfo = _apc2.GetTaskInstrument(resultInfo1.InstrumentID.ToString()).Result;
                    }

                    if (instrumentInfo == null)
                    {
                        log.Error(string.Format("instrumentInfo is null"));
                    }
                    else
                    {
                        Log.Info(string.Format("Upload device---->Name: {0}, SN: {1}", instrumentInfo.Name, instrumentInfo.SN));
                    }
                    nextTag.LocationInCalibrator = instrumentInfo.Location;
                    nextTag.DeviceTag = instrumentInfo.Name;
                    nextTag.DeviceSerialNum = instrumentInfo.SN;
                    nextTag.ServiceNote = instrumentInfo.Note;
                    // The temperature standard and communication type are fixed values, not read
                    // from the device.
                    nextTag.TemperatureStd = TempStandard.ITS_90;
                    nextTag.CommDef = CommType.NONE;
                    // The instrument category chooses the tag kind: PSWC gives SWITCH, and every
                    // other category gives PROPORTIONAL.
                    nextTag.ResultType = instrumentInfo.Category == Selbera.Comm.Devices.APC2.Task.Types.InstrumentCategory.PSWC ? (int)ResultType.SWITCH : (int)ResultType.PROPORTIONAL;
                    if (nextTag.ResultType == (int)ResultType.PROPORTIONAL)//processcalibration
                    {
                        if (resultInfo != null)
                        {
                            // Input and output ranges come from the instrument, not from the
                            // result, so As-Found and As-Left show the same ranges.
                            nextTag.AsFound_Proportional.InputLowerRangeValue = instrumentInfo.InputRange.LRV;
                            nextTag.AsFound_Proportional.InputUpperRangeValue = instrumentInfo.InputRange.URV;
                            nextTag.AsFound_Proportional.InputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.InputRange.Unit.Id,
                                 DataSource.ConST);
                            nextTag.AsFound_Proportional.OutputLowerRangeValue = instrumentInfo.OutputRange.LRV;
                            nextTag.AsFound_Proportional.OutputUpperRangeValue = instrumentInfo.OutputRange.URV;
                            Log.Info("instrument asfound output unit id: " + instrumentInfo.OutputRange.Unit.Id);
                            // An output unit id of 2000 is not passed to UnitsMapping. The unit is
                            // chosen by its name instead: "%" gives UNIT_PCT, "°" gives UNIT_DEG,
                            // and any other name gives UNIT_UNKNOWN. Every other id is mapped by
                            // UnitsMapping.
                            if (instrumentInfo.OutputRange.Unit.Id == 2000)
                            {
                                if (instrumentInfo.OutputRange.Unit.Name == "%")
                                {
                                    nextTag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_PCT;
                                }
                                else if (instrumentInfo.OutputRange.Unit.Name == "°")
                                {
                                    nextTag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_DEG;
                                }
                                else
                                {
                                    nextTag.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_UNKNOWN;
                                }
                            }
                            else
                            {
                                nextTag.AsFound_Proportional.OutputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.OutputRange.Unit.Id,
                                     DataSource.ConST);
                            }

                            // The instrument's transfer function type is mapped to the FCI
                            // relationship code and cast to FCIRelationType.
                            nextTag.AsFound_Proportional.Relationship =
                                (FCIRelationType)DataTypeMap.Entity.XferFunctionMapping((ushort)instrumentInfo.XferFunction.FunType,
                                DataSource.ConST);
                            // Technician is a single field for the whole tag. When an As-Left
                            // result also exists, its operator overwrites this one.
                            nextTag.Technician = resultInfo.Operator;

                            //point
                            var points = resultInfo.ResultData.ProcessPointList.ResultPoints;
                            // Points beyond the AdInput capacity are dropped, and the status stays
                            // FCI_ERR_MAXPOINTS for this call. For example, with room for 10 and
                            // 12 points stored, the first 10 are copied and NumberOfTestPoints is
                            // 10.
                            if (points.Count > nextTag.AsFound_Proportional.AdInput.Length)
                            {
                                status = FCISTATUS.FCI_ERR_MAXPOINTS;
                            }
                            for (int i = 0; i < Math.Min(points.Count, nextTag.AsFound_Proportional.AdInput.Length); i++)
                            {
                                nextTag.AsFound_Proportional.AdInput[i] = points[i].InputValue;
                                nextTag.AsFound_Proportional.AdOutput[i] = points[i].OutputValue;
                            }
                            nextTag.AsFound_Proportional.NumberOfTestPoints = (ushort)Math.Min(points.Count, nextTag.AsFound_Proportional.AdInput.Length);
                            // The auxiliary equipment fields are set to empty strings because the
                            // result gives no values for them.
                            nextTag.AsFound_Proportional.AuxEquipManufacturer = "";
                            nextTag.AsFound_Proportional.AuxEquipModel = "";
                            nextTag.AsFound_Proportional.AuxequipSerialnum = "";
                            // The ambient temperature comes from the result, and its unit id is
                            // mapped through UnitsMapping like the range units.
                            nextTag.AsFound_Proportional.AmbientTemperature = resultInfo.Temperature;
                            nextTag.AsFound_Proportional.AmbientTemperatureUnits = DataTypeMap.Entity.UnitsMapping((ushort)resultInfo.TempUnitID,
                                DataSource.ConST);
                            // The test date is the result's ExecuteDateTime, split into parts in
                            // the same way as in GetCalDates.
                            nextTag.AsFound_Proportional.TestDate.Year = (ushort)resultInfo.ExecuteDateTime.Year;
                            nextTag.AsFound_Proportional.TestDate.Month = (ushort)resultInfo.ExecuteDateTime.Month;
                            nextTag.AsFound_Proportional.TestDate.DayOfWeek = (ushort)(int)resultInfo.ExecuteDateTime.DayOfWeek;
                            nextTag.AsFound_Proportional.TestDate.Day = (ushort)resultInfo.ExecuteDateTime.Day;
                            nextTag.AsFound_Proportional.TestDate.Hour = (ushort)resultInfo.ExecuteDateTime.Hour;
                            nextTag.AsFound_Proportional.TestDate.Minute = (ushort)resultInfo.ExecuteDateTime.Minute;
                            nextTag.AsFound_Proportional.TestDate.Second = (ushort)resultInfo.ExecuteDateTime.Second;
                            nextTag.AsFound_Proportional.TestDate.Milliseconds = (ushort)resultInfo.ExecuteDateTime.Millisecond;
                        }
                        // The As-Left result is mapped into the As-Left section in the same way as
                        // the As-Found mapping above.
                        if (resultInfo1 != null)
                        {
                            nextTag.AsLeft_Proportional.InputLowerRangeValue = instrumentInfo.InputRange.LRV;
                            nextTag.AsLeft_Proportional.InputUpperRangeValue = instrumentInfo.InputRange.URV;
                            nextTag.AsLeft_Proportional.InputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.InputRange.Unit.Id,
                                 DataSource.ConST);
                            nextTag.AsLeft_Proportional.OutputLowerRangeValue = instrumentInfo.OutputRange.LRV;
                            nextTag.AsLeft_Proportional.OutputUpperRangeValue = instrumentInfo.OutputRange.URV;
                            Log.Info("instrument asleft output unit id: " + instrumentInfo.OutputRange.Unit.Id);
                            if (instrumentInfo.OutputRange.Unit.Id == 2000)
                            {
                                if (instrumentInfo.OutputRange.Unit.Name == "%")
                                {
                                    nextTag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_PCT;
                                }
                                else if (instrumentInfo.OutputRange.Unit.Name == "°")
                                {
                                    nextTag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_DEG;
                                }
                                else
                                {
                                    nextTag.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_UNKNOWN;
                                }
                            }
                            else
                            {
                                nextTag.AsLeft_Proportional.OutputRangeUnits = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.OutputRange.Unit.Id,
                                     DataSource.ConST);
                            }

                            nextTag.AsLeft_Proportional.Relationship =
                                (FCIRelationType)DataTypeMap.Entity.XferFunctionMapping((ushort)instrumentInfo.XferFunction.FunType,
                                DataSource.ConST);
                            nextTag.Technician = resultInfo1.Operator;

                            //point
                            var points = resultInfo1.ResultData.ProcessPointList.ResultPoints;
                            // As above, As-Left points beyond the array capacity are dropped and
                            // FCI_ERR_MAXPOINTS becomes the status.
                            if (points.Count > nextTag.AsLeft_Proportional.AdInput.Length)
                            {
                                status = FCISTATUS.FCI_ERR_MAXPOINTS;
                            }
                            for (int i = 0; i < Math.Min(points.Count, nextTag.AsLeft_Proportional.AdInput.Length); i++)
                            {
                                nextTag.AsLeft_Proportional.AdInput[i] = points[i].InputValue;
                                nextTag.AsLeft_Proportional.AdOutput[i] = points[i].OutputValue;
                            }

                            nextTag.AsLeft_Proportional.NumberOfTestPoints = (ushort)Math.Min(points.Count, nextTag.AsLeft_Proportional.AdInput.Length);
                            nextTag.AsLeft_Proportional.AuxEquipManufacturer = "";
                            nextTag.AsLeft_Proportional.AuxEquipModel = "";
                            nextTag.AsLeft_Proportional.AuxequipSerialnum = "";
                            nextTag.AsLeft_Proportional.AmbientTemperature = resultInfo1.Temperature;
                            nextTag.AsLeft_Proportional.AmbientTemperatureUnits = DataTypeMap.Entity.UnitsMapping((ushort)resultInfo1.TempUnitID,
                                DataSource.ConST);
                            nextTag.AsLeft_Proportional.TestDate.Year = (ushort)resultInfo1.ExecuteDateTime.Year;
                            nextTag.AsLeft_Proportional.TestDate.Month = (ushort)resultInfo1.ExecuteDateTime.Month;
                            nextTag.AsLeft_Proportional.TestDate.DayOfWeek = (ushort)(int)resultInfo1.ExecuteDateTime.DayOfWeek;
                            nextTag.AsLeft_Proportional.TestDate.Day = (ushort)resultInfo1.ExecuteDateTime.Day;
                            nextTag.AsLeft_Proportional.TestDate.Hour = (ushort)resultInfo1.ExecuteDateTime.Hour;
                            nextTag.AsLeft_Proportional.TestDate.Minute = (ushort)resultInfo1.ExecuteDateTime.Minute;
                            nextTag.AsLeft_Proportional.TestDate.Second = (ushort)resultInfo1.ExecuteDateTime.Second;
                            nextTag.AsLeft_Proportional.TestDate.Milliseconds = (ushort)resultInfo1.ExecuteDateTime.Millisecond;
                        }
                    }
                    else//switch calibration
                    {
                        // Switch tags take their units from the instrument's input range and read
                        // only the first contact point list of the result.
                        if (resultInfo != null)
                        {
                            //tag info
                            nextTag.AsFound_Switch.Units = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.InputRange.Unit.Id,
                                DataSource.ConST);
                            // The cast expects a PSWC instrument to be a DIPressureSwitch. Any
                            // other runtime type throws InvalidCastException, which is reported as
                            // FCI_FAILED.
                            DIPressureSwitch pressureSwitch = (DIPressureSwitch)instrumentInfo;

                            //Result Data
                            //1st: Switch/ResultType both is Contact

                            var points = resultInfo.ResultData.ContactPointLists[0].ResultPoints;
                            nextTag.Technician = resultInfo.Operator;

                            float tripPoint = 0;
                            float resetPoint = 0;
                            ushort resetTested = 0;
                            // With an Increase set action, a Tripped point is the trip point and a
                            // Reset point is the reset point; with any other action type the two
                            // roles swap. A later point of the same role overwrites an earlier
                            // one, and points with other statuses are ignored. ResetTested follows
                            // the last point stored: 1 if it went to ResetPoint, 0 if it went to
                            // TripPoint.
                            foreach (DITResultContactPoint point in points)
                            {
                                if (point.SwStatus == Selbera.Comm.Devices.APC2.Task.Types.DISwitchStatus.Tripped)
                                {
                                    if (pressureSwitch.SetActionType == Selbera.Comm.Devices.APC2.Task.Types.SwitchSetActionType.Increase)
                                    {
                                        tripPoint = point.ActionValue;
                                        resetTested = 0;
                                    }
                                    else
                                    {
                                        resetPoint = point.ActionValue;
                                        resetTested = 1;
                                    }
                                }
                                else if (point.SwStatus == Selbera.Comm.Devices.APC2.Task.Types.DISwitchStatus.Reset)
                                {
                                    if (pressureSwitch.SetActionType == Selbera.Comm.Devices.APC2.Task.Types.SwitchSetActionType.Increase)
                                    {
                                        resetPoint = point.ActionValue;
                                        resetTested = 1;
                                    }
                                    else
                                    {
                                        tripPoint = point.ActionValue;
                                        resetTested = 0;
                                    }
                                }
                            }

                            // For example, with Increase and points Tripped 5.0 then Reset 4.2,
                            // TripPoint is 5.0, ResetPoint is 4.2 and ResetTested is 1. With no
                            // matching points all three stay 0.
                            nextTag.AsFound_Switch.TripPoint = tripPoint;
                            nextTag.AsFound_Switch.ResetPoint = resetPoint;
                            nextTag.AsFound_Switch.ResetTested = resetTested;

                            //date
                            nextTag.AsFound_Switch.TestDate.Year = (ushort)resultInfo.ExecuteDateTime.Year;
                            nextTag.AsFound_Switch.TestDate.Month = (ushort)resultInfo.ExecuteDateTime.Month;
                            nextTag.AsFound_Switch.TestDate.DayOfWeek = (ushort)(int)resultInfo.ExecuteDateTime.DayOfWeek;
                            nextTag.AsFound_Switch.TestDate.Day = (ushort)resultInfo.ExecuteDateTime.Day;
                            nextTag.AsFound_Switch.TestDate.Hour = (ushort)resultInfo.ExecuteDateTime.Hour;
                            nextTag.AsFound_Switch.TestDate.Minute = (ushort)resultInfo.ExecuteDateTime.Minute;
                            nextTag.AsFound_Switch.TestDate.Second = (ushort)resultInfo.ExecuteDateTime.Second;
                            nextTag.AsFound_Switch.TestDate.Milliseconds = (ushort)resultInfo.ExecuteDateTime.Millisecond;
                        }
                        // The As-Left switch section is filled from the As-Left result with the
                        // same trip and reset rules.
                        if (resultInfo1 != null)
                        {
                            //tag info
                            nextTag.AsLeft_Switch.Units = DataTypeMap.Entity.UnitsMapping((ushort)instrumentInfo.InputRange.Unit.Id,
                                DataSource.ConST);
                            DIPressureSwitch pressureSwitch = (DIPressureSwitch)instrumentInfo;

                            //Result Data
                            //1st: Switch/ResultType both is Contact

                            var points = resultInfo1.ResultData.ContactPointLists[0].ResultPoints;
                            nextTag.Technician = resultInfo1.Operator;

                            float tripPoint = 0;
                            float resetPoint = 0;
                            ushort resetTested = 0;
                            foreach (DITResultContactPoint point in points)
                            {
                                if (point.SwStatus == Selbera.Comm.Devices.APC2.Task.Types.DISwitchStatus.Tripped)
                                {
                                    if (pressureSwitch.SetActionType == Selbera.Comm.Devices.APC2.Task.Types.SwitchSetActionType.Increase)
                                    {
                                        tripPoint = point.ActionValue;
                                        resetTested = 0;
                                    }
                                    else
                                    {
                                        resetPoint = point.ActionValue;
                                        resetTested = 1;
                                    }
                                }
                                else if (point.SwStatus == Selbera.Comm.Devices.APC2.Task.Types.DISwitchStatus.Reset)
                                {
                                    if (pressureSwitch.SetActionType == Selbera.Comm.Devices.APC2.Task.Types.SwitchSetActionType.Increase)
                                    {
                                        resetPoint = point.ActionValue;
                                        resetTested = 1;
                                    }
                                    else
                                    {
                                        tripPoint = point.ActionValue;
                                        resetTested = 0;
                                    }
                                }
                            }

                            nextTag.AsLeft_Switch.TripPoint = tripPoint;
                            nextTag.AsLeft_Switch.ResetPoint = resetPoint;
                            nextTag.AsLeft_Switch.ResetTested = resetTested;

                            //date
                            nextTag.AsLeft_Switch.TestDate.Year = (ushort)resultInfo1.ExecuteDateTime.Year;
                            nextTag.AsLeft_Switch.TestDate.Month = (ushort)resultInfo1.ExecuteDateTime.Month;
                            nextTag.AsLeft_Switch.TestDate.DayOfWeek = (ushort)(int)resultInfo1.ExecuteDateTime.DayOfWeek;
                            nextTag.AsLeft_Switch.TestDate.Day = (ushort)resultInfo1.ExecuteDateTime.Day;
                            nextTag.AsLeft_Switch.TestDate.Hour = (ushort)resultInfo1.ExecuteDateTime.Hour;
                            nextTag.AsLeft_Switch.TestDate.Minute = (ushort)resultInfo1.ExecuteDateTime.Minute;
                            nextTag.AsLeft_Switch.TestDate.Second = (ushort)resultInfo1.ExecuteDateTime.Second;
                            nextTag.AsLeft_Switch.TestDate.Milliseconds = (ushort)resultInfo1.ExecuteDateTime.Millisecond;
                        }
                    }

                    // FCI_END still set here means no warning came up, so the tag is reported as
                    // FCI_OK.
                    if (status == FCISTATUS.FCI_END)
                    {
                        status = FCISTATUS.FCI_OK;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("UploadNextTag exception message: " + e.Message);
                Log.Error("UploadNextTag exception stacktrace: " + e.StackTrace);
                status = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                // The cursor advances on every call, whether it succeeded or failed, so the next
                // call moves to the next cached entry.
                uploadIndex++;
                nextTag.Result = status;
                result = Serialize(nextTag);
            }
            return result;
        }

        /// <summary>
        /// Resets only the cursor; the cache stays as it is until the next StartUploading rebuilds
        /// it.
        /// </summary>
        public string FinishUploading()
        {
            Log.Info("Execution FinishUploading");
            FinishUploading finishUploading = new FinishUploading();
            uploadIndex = 0;
            string result = string.Empty;
            try
            {
                finishUploading.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("FinishUploading exception message: " + e.Message);
                Log.Error("FinishUploading exception stacktrace: " + e.StackTrace);
                finishUploading.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(finishUploading);
            }
            return result;
        }

        /// <summary>
        /// Leaves the cursor and cache unchanged and only reports FCI_OK.
        /// </summary>
        public string AbortUpload()
        {
            Log.Info("Execution AbortUpload");
            AbortUpload abortUploading = new AbortUpload();
            string result = string.Empty;
            try
            {
                abortUploading.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("AbortUpload exception message: " + e.Message);
                Log.Error("AbortUpload exception stacktrace: " + e.StackTrace);
                abortUploading.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                result = Serialize(abortUploading);
            }
            return result;
        }

        /// <summary>
        /// Produces the JSON reply text that every command returns.
        /// </summary>
        public string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// Used by Open and DownloadTag to read the JSON argument of a command into its
        /// data-structure type.
        /// </summary>
        public T DeSerialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        /// <summary>
        /// Adds up result counts over every task matched by the filter, paging task headers the
        /// same way StartUploading does. After logging, errors are rethrown so the calling command
        /// sets its own status.
        /// </summary>
        public int CalAMSResultCount()
        {
            Dictionary<int, string> dic = new Dictionary<int, string>()
                        {
                            { 4, "2" }
                        };
            // This local list hides the field of the same name, so counting does not touch the
            // upload cache that StartUploading built.
            List<DITTaskHeader> allTaskHeader = new List<DITTaskHeader>();
            int result = 0;
            ushort count = 0;
            try
            {
                int queryTaskCount = _apc2.GetQueryTaskCount(dic).Result;
                Log.Info(string.Format("query task count: {0}", queryTaskCount));
                while (queryTaskCount > 0)
                {
                    List<DITTaskHeader> resultInfo = new List<DITTaskHeader>();
                    for (int i = 0; i < 3; i++)
                    {
                        if (resultInfo != null && resultInfo.Count > 0)
                        {
                            Log.Info("_apc2.GetQueryTaskHeader succeed");
                            break;
                        }
                        resultInfo = _apc2.GetQueryTaskHeader(dic, count * 10,
                            queryTaskCount <= 10 ? (ushort)(queryTaskCount) : (ushort)10).Result;
                    }

                    if (resultInfo != null && resultInfo.Count > 0)
                    {
                        allTaskHeader.AddRange(resultInfo);
                    }

                    queryTaskCount -= queryTaskCount > 10 ? 10 : queryTaskCount;
                    count++;
                }

                // Every stored result is counted, not just the newest As-Found and As-Left of each
                // task. The total can therefore exceed the number of tags StartUploading prepares
                // for upload.
                for (ushort i = 0; i < allTaskHeader.Count; i++)
                {
                    string taskId = allTaskHeader[i].ItemID.ToString();
                    result += _apc2.GetTaskResultCount(taskId).Result;
                }
            }
            catch (Exception e)
            {
                Log.Error("CalAMSResultCount exception message: " + e.Message);
                Log.Error("CalAMSResultCount exception stacktrace: " + e.StackTrace);
                throw;
            }
            return result;
        }
    }
}
