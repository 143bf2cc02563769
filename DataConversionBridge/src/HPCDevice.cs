/*
 * Bridges a string-based calibration interface to a device reached over USB, a serial COM port or
 * a network socket: each public entry point takes or returns JSON, calls the device through the
 * `_hpc` field and reports an FCISTATUS code in the serialized reply. `Open` must run first,
 * because it is the only place `_hpc` is created and every later device call goes through it.
 * Downloading pushes one instrument at a time onto the device. Uploading is stateful:
 * `StartUploading` builds a per-instrument list of the newest As-Found/As-Left result headers,
 * `UploadNextTag` walks that list one entry per call using `uploadIndex`, and `FinishUploading`
 * resets the cursor.
 */
using DataConversionBridge.FCINTF;
using DataConversionBridge.FCINTF.DataStructure;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.HPCTask;
using Selbera.Json;

namespace DataConversionBridge
{
    /// <summary>
    /// Implements IFCINTF, so every interface method returns a JSON string built in a `finally`
    /// block: even when the body throws, the caller gets a serialized object whose Result is a
    /// failure status rather than an exception.
    /// </summary>
    public class HPCDevice : IFCINTF
    {
        /// <summary>
        /// Lock object for the double-checked creation in `Entity`; static, so all threads share
        /// it.
        /// </summary>
        private static object syncObject = new object();
        /// <summary>
        /// Declared volatile so a thread that skips the lock in `Entity` sees a fully constructed
        /// instance, not a reference published early.
        /// </summary>
        private static volatile HPCDevice entity = null;
        /// <summary>
        /// Logger shared by all methods of the instance and exposed through `Log`.
        /// </summary>
        private Logger log = Logger.GetLogger("810");
        /// <summary>
        /// Device connection. It stays null until `Open` picks a transport, so any other device
        /// call before a successful `Open` throws and is reported as FCI_FAILED.
        /// </summary>
        private HPC _hpc;
        /// <summary>
        /// Scratch list of result headers for the instrument being scanned in `StartUploading`; it
        /// is replaced for each instrument.
        /// </summary>
        private List<DITestResultInfoHeader> resultHeader = null;
        /// <summary>
        /// Upload queue built by `StartUploading` and read by `UploadNextTag`; each entry holds at
        /// most one As-Found and one As-Left header for one instrument.
        /// </summary>
        private List<HPCResultInfo> HPCResultInfoFromTask = null;
        /// <summary>
        /// Cursor into `HPCResultInfoFromTask`. `StartUploading` and `FinishUploading` set it to 0,
        /// and `UploadNextTag` advances it once per call.
        /// </summary>
        private int uploadIndex = 0;

        /// <summary>
        /// The constructor is public, so instances other than `Entity` can exist; each one has its
        /// own connection and upload state.
        /// </summary>
        public HPCDevice()
        { }

        /// <summary>
        /// Lazily created shared instance. Both null checks are needed: the outer one avoids taking
        /// the lock on every read, and the inner one stops two threads that both passed the outer
        /// check from each creating an instance.
        /// </summary>
        public static HPCDevice Entity
        {
            get
            {
                if (HPCDevice.entity == null)
                {
                    lock (HPCDevice.syncObject)
                    {
                        if (HPCDevice.entity == null)
                        {
                            HPCDevice.entity = new HPCDevice();
                        }
                    }
                }

                return HPCDevice.entity;
            }
        }

        public Logger Log
        {
            get
            {
                return log;
            }
        }

        #region IFCINTF Members

        /// <summary>
        /// Deserializes the Open request, connects through the transport chosen by PortNumber, and
        /// on success fills Capabilities and SessionId from the helper. The reply is the same
        /// request object with Result set.
        /// </summary>
        public string Open(string value)
        {
            Log.Info("Execution Open");
            // Deserialization sits outside the try block, so a JSON parse exception leaves this
            // method as an exception instead of a serialized failure.
            Open o = null; o = DeSerialize<Open>(value);
            // A null request, for example from the JSON text "null", is answered immediately with
            // a fresh Open object marked FCI_FAILED.
            if (o == null) { o = new Open();  o.Result = FCISTATUS.FCI_FAILED; return this.Serialize(o); }

            string strSerialize = string.Empty;
            // A supplied CLSID replaces the helper's COMGUID before the serial branch reads
            // registry data with it, so this assignment must come first.
            if (!string.IsNullOrEmpty(o.CLSID)) 
            { 
                HPCHelper.Entity.COMGUID = o.CLSID; 
                Log.Info("Open.CLSID: " + o.CLSID); 
            }
            try
            {
                string strUSBLocation;
                // USB locations are looked up on every call, even when the serial or network
                // branch is taken and the result is not used.
                string[] usbLocations = HPCHelper.Entity.FindUSBLocation(HPCHelper.Entity.VID, HPCHelper.Entity.PID);
                int portNumber = o.PortNumber;
                Log.Info("Open.PortNumber: " + o.PortNumber);
                // PortNumber selects the transport: -1 means the first USB device matching
                // VID/PID, 0 or more means a serial COM port, and -2 means a fixed network
                // endpoint.
                if (portNumber == -1)
                {
                    // If more than one matching USB device is present, the first location returned
                    // is used; with none found the method fails without creating `_hpc`.
                    if (usbLocations != null && usbLocations.Length != 0)
                    {
                        strUSBLocation = usbLocations[0];
                    }
                    else
                    {
                        Log.Error("Get USB location failed");
                        o.Result = FCISTATUS.FCI_FAILED; return Serialize(o);
                    }

                    _hpc = new HPC(HPCHelper.Entity.VID, HPCHelper.Entity.PID, strUSBLocation);
                }
                else if (portNumber >= 0)
                {
                    // Builds the port name from the number, for example PortNumber 3 gives "COM3".
                    string serialPortName = string.Format("COM{0}", portNumber);

                    // If the driver settings for COMGUID cannot be read, a modal properties form
                    // lets the user enter them. Opening then continues with whatever BaudRate the
                    // helper holds afterwards.
                    if (!HPCHelper.Entity.GetRegDataInfo(HPCHelper.Entity.COMGUID))
                    {
                        HPCDriverPropertiesForm frm = new HPCDriverPropertiesForm();
                        frm.ShowDialog();
                        frm.Dispose();
                    }

                    Log.Info(string.Format("Get COM info: serialPortName: {0}, BaudRate: {1}",
                        serialPortName, HPCHelper.Entity.BaudRate));

                    // Serial framing is fixed at 8 data bits, one stop bit and no parity; only the
                    // baud rate comes from the helper.
                    _hpc = new HPC(serialPortName, HPCHelper.Entity.BaudRate, 8, StopBits.One, Parity.None);
                }
                else if (portNumber == -2)
                {
                    // Network transport uses a hard-coded address and port rather than anything
                    // from the request.
                    _hpc = new HPC(IPAddress.Parse("192.168.41.27"), 8000);
                }

                // Capabilities and SessionId are read from the helper only after the device opens;
                // on failure they keep their deserialized values.
                if (_hpc.Open())
                {
                    o.Capabilities = HPCHelper.Entity.GetDeviceCapabilities();
                    o.SessionId = HPCHelper.Entity.SessionId;
                    Log.Info(string.Format("Open succeed -> Capabilities: {0}, SessionId: {1}",
                        o.Capabilities, o.SessionId));

                    o.Result = FCISTATUS.FCI_OK;
                }
                else
                {
                    o.Result = FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("Open error message: " + e.Message); Log.Error("Open error stacktrace: " + e.StackTrace);
                // By this point `o` was already checked for null before the try, but the guard
                // keeps the `finally` serialization from ever receiving null.
                if (o == null) { o = new Open(); }
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Closes the device connection. `_hpc` is not cleared afterwards, so a later call reuses
        /// the closed object until `Open` runs again.
        /// </summary>
        public string Close()
        {
            Log.Info("Execution Close");
            Close o = new Close();

            string strSerialize = string.Empty;
            try
            {
                // If `Open` never created a connection, this throws and the reply is FCI_FAILED.
                _hpc.Close();
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("Close error message: " + e.Message); Log.Error("Close error stacktrace: " + e.StackTrace);
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Shows the modal driver settings form and always reports FCI_OK unless the form itself
        /// throws.
        /// </summary>
        public string DriverProperties()
        {
            Log.Info("Execution DriverProperties");
            DriverProperties o = new DriverProperties();

            string strSerialize = string.Empty;
            try
            {
                HPCDriverPropertiesForm frm = new HPCDriverPropertiesForm();
                frm.ShowDialog();
                frm.Dispose();
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("DriverProperties error message: " + e.Message); Log.Error("DriverProperties error stacktrace: " + e.StackTrace);
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Reads model, serial number and stored result count from the device, then shows them in a
        /// modal properties form.
        /// </summary>
        public string Properties()
        {
            Log.Info("Execution Properties");
            Properties o = new Properties();

            string strSerialize = string.Empty;

            try
            {
                // `.Result` blocks the calling thread until each device reply arrives, so the form
                // opens only after all three queries finish.
                string calModel = _hpc.GetDevType().Result;
                string calSerialNum = _hpc.GetSerialNumber().Result;
                // `CalAMSResultCount` logs and rethrows on error, which sends this method to its
                // own catch and gives an FCI_FAILED reply.
                string calAMSResultCount = CalAMSResultCount().ToString();

                Log.Info(string.Format("DevType: {0}, SerialNumber: {1}, CalAMSResultCount: {2}",
                    calModel, calSerialNum, calAMSResultCount));

                // The manufacturer string is a fixed literal; the other three values come from the
                // queries above.
                HPCPropertiesForm frm = new HPCPropertiesForm("Telveria", calModel, calSerialNum, calAMSResultCount);

                frm.ShowDialog();
                frm.Dispose();
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("Properties error message: " + e.Message); Log.Error("Properties error stacktrace: " + e.StackTrace);
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Reports manufacturer, model and serial number, but only after checking that the device
        /// application version meets a minimum.
        /// </summary>
        public string GetId()
        {
            Log.Info("Execution GetId");
            GetId o = new GetId();

            string strSerialize = string.Empty;

            try
            {
                iVersion iVersionApp = _hpc.GetiVersion_Application().Result;
                Log.Info(string.Format("majorVersion: {0}, minorVersion: {1}, BuildNumber: {2}, Revision: {3}",
                    iVersionApp.MajorVersion, iVersionApp.MinorVersion, iVersionApp.BuildNumber, iVersionApp.Revision));
                Version deviceRelease;

                // TryParse fails on a negative or non-numeric part, which gives FCI_FAILED instead
                // of an exception.
                if (Version.TryParse(string.Format("{0}.{1}.{2}.{3}", iVersionApp.MajorVersion, iVersionApp.MinorVersion,
                    iVersionApp.BuildNumber, iVersionApp.Revision), out deviceRelease))
                {
                    // Devices older than the minimum get a modal warning and FCI_COMM_ERROR, and
                    // no identity fields are filled.
                    if (deviceRelease >= new Version(1, 0, 1, 28))
                    {
                        o.CalManufacturer = "Telveria";

                        // Tries up to three times, stopping at the first non-empty model; if all
                        // three replies are empty, CalModel stays empty and the result is still
                        // FCI_OK.
                        for (int i = 0; i < 3; ++i)
                        {
                            o.CalModel = _hpc.GetDevType().Result;

                            if (!string.IsNullOrEmpty(o.CalModel))
                            {
                                break;
                            }
                        }

                        // Same three-attempt pattern for the serial number, with the same FCI_OK
                        // outcome when every reply is empty.
                        for (int i = 0; i < 3; ++i)
                        {
                            o.CalSerialNum = _hpc.GetSerialNumber().Result;

                            if (!string.IsNullOrEmpty(o.CalSerialNum))
                            {
                                break;
                            }
                        }

                        Log.Info(string.Format("GetId -> CalManufacturer: {0}, CalModel: {1}, CalSerialNum: {2}",
                            o.CalManufacturer, o.CalModel, o.CalSerialNum));

                        o.Result = FCISTATUS.FCI_OK;
                    }
                    else
                    {
                        MessageBox.Show("The device software version must not be lower than 1.0.1.28, please upgrade the system.", "Warning", MessageBoxButtons.OK);
                        o.Result = FCISTATUS.FCI_COMM_ERROR;
                    }
                }
                else
                {
                    Log.Error("get device software version failed.");
                    o.Result = FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("GetId error message: " + e.Message); Log.Error("GetId error stacktrace: " + e.StackTrace);
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Does not query the device: both calibration dates are filled with 1 in every field and
        /// FCI_OK is returned.
        /// </summary>
        public string GetCalDates()
        {
            Log.Info("Execution GetCalDates");
            GetCalDates o = new GetCalDates();

            string strSerialize = string.Empty;

            try
            {
                // The fields are assigned through `LastCalDate` and `NextCalDate`, so those
                // members must already be non-null objects on a new GetCalDates; otherwise the
                // catch reports FCI_FAILED.
                o.LastCalDate.Year = 0x01;
                o.LastCalDate.Month = 0x01;
                o.LastCalDate.DayOfWeek = 0x01;
                o.LastCalDate.Day = 0x01;
                o.LastCalDate.Hour = 0x01;
                o.LastCalDate.Minute = 0x01;
                o.LastCalDate.Second = 0x01;
                o.LastCalDate.Milliseconds = 0x01;
                o.NextCalDate.Year = 0x01;
                o.NextCalDate.Month = 0x01;
                o.NextCalDate.DayOfWeek = 0x01;
                o.NextCalDate.Day = 0x01;
                o.NextCalDate.Hour = 0x01;
                o.NextCalDate.Minute = 0x01;
                o.NextCalDate.Second = 0x01;
                o.NextCalDate.Milliseconds = 0x01;
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("GetCalDates error message: " + e.Message); Log.Error("GetCalDates error stacktrace: " + e.StackTrace);
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Pushes the host clock to the device as two separate commands, time first and then date.
        /// </summary>
        public string SetDateAndTime()
        {
            Log.Info("Execution SetDateAndTime");
            SetDateAndTime o = new SetDateAndTime();

            string strSerialize = string.Empty;
            try
            {
                // `DateTime.Now` is read separately for each command, so the two values can differ
                // slightly, and a call made just before midnight can send times from two different
                // days.
                bool timeSet = _hpc.SetSystemTime(DateTime.Now).IsCorrect;
                bool dateSet = _hpc.SetSystemDate(DateTime.Now).IsCorrect;
                // Both commands must report IsCorrect for FCI_OK; if the time is set but the date
                // is not, the reply is FCI_FAILED with no rollback of the time.
                o.Result = timeSet && dateSet ? FCISTATUS.FCI_OK : FCISTATUS.FCI_FAILED;
            }
            catch (Exception e)
            {
                Log.Error("SetDateAndTime error message: " + e.Message); Log.Error("SetDateAndTime error stacktrace: " + e.StackTrace);
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// The argument is ignored; the reply is always FCI_NOT_SUPPORTED.
        /// </summary>
        public string SetTempStandard(TempStandard tempStandard)
        {
            Log.Info("Execution SetTempStandard");
            SetTempStandard o = new SetTempStandard();

            string strSerialize = string.Empty;
            
            try
            {
                o.Result = FCISTATUS.FCI_NOT_SUPPORTED;
            }
            catch
            {
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Reports the total number of results across all AMS-created tasks, as counted by
        /// `CalAMSResultCount`.
        /// </summary>
        public string GetTestResultsCount()
        {
            Log.Info("Execution GetTestResultsCount");
            GetTestResultsCount o = new GetTestResultsCount();

            string strSerialize = string.Empty;

            try
            {
                o.Count = CalAMSResultCount();
                Log.Info(string.Format("Test result count: {0}", o.Count));
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("GetTestResultsCount error message: " + e.Message); Log.Error("GetTestResultsCount error stacktrace: " + e.StackTrace);
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Deletes every AMS-created task from the device and reports success only if a recount
        /// afterwards finds none left.
        /// </summary>
        public string ClearMemory()
        {
            Log.Info("Execution ClearMemory");
            ClearMemory o = new ClearMemory();

            string strSerialize = string.Empty;

            try
            {
                List<DIInstrumentBriefInfo> deleteInstruments = new List<DIInstrumentBriefInfo>();
                // The same filter as `StartDownloading`, `StartUploading` and `CalAMSResultCount`,
                // so "memory" here means exactly the AMS-created tasks those methods see.
                DIQueryInstumentConditions condition = QueryInstumentConditions(true, TaskCreationFlags.AMS_Create);

                // The count is taken once and drives paging below; tasks added or removed on the
                // device during the loop are not tracked.
                int taskCount = _hpc.GetQueryTaskCount(condition).Result;
                int queryCount = 0;

                Log.Info(string.Format("Query the number of tasks created by AMS: {0}", taskCount));

                // Pages through tasks 10 at a time; for example 23 tasks are requested as offset 0
                // count 10, offset 10 count 10, then offset 20 count 3.
                while (taskCount > 0)
                {
                    List<DIInstrumentBriefInfo> diInsBriefInfo = new List<DIInstrumentBriefInfo>();
                    // A page is requested up to three times while the reply is null or empty. If
                    // all three attempts come back empty, that page is skipped but the remaining
                    // count still drops, so those tasks are not deleted.
                    for (int i = 0; i < 3; ++i)
                    {
                        if (diInsBriefInfo != null && diInsBriefInfo.Count > 0)
                        {
                            break;
                        }

                        diInsBriefInfo = _hpc.GetQueryTaskBriefInfo(condition, queryCount * 10, taskCount <= 10 ? (ushort)taskCount : (ushort)10).Result;
                    }

                    if (diInsBriefInfo != null && diInsBriefInfo.Count > 0)
                        deleteInstruments.AddRange(diInsBriefInfo);

                    // Subtracts at most 10, so the count reaches exactly 0 and the loop ends even
                    // when the last page is short.
                    taskCount -= taskCount > 10 ? 10 : taskCount;
                    queryCount++;
                }

                // The brief infos are reduced to their instrument ids because the delete call
                // takes only ids.
                List<Guid> instrumentids = new List<Guid>();

                for (int i = 0; i < deleteInstruments.Count; ++i)
                {
                    instrumentids.Add(deleteInstruments[i].InstrumentID);
                }

                // Skips the delete call when nothing was collected; the recount below then decides
                // the result.
                if (instrumentids != null && instrumentids.Count > 0)
                {
                    _hpc.DeleteTaskInstruments(instrumentids);
                }

                // The outcome is checked by a fresh count, not by the delete call, so a partial
                // delete shows up as FCI_FAILED.
                if (_hpc.GetQueryTaskCount(condition).Result == 0)
                {
                    o.Result = FCISTATUS.FCI_OK;
                }
                else
                {
                    o.Result = FCISTATUS.FCI_FAILED;
                }
            }
            catch (Exception e)
            {
                Log.Error("ClearMemory error message: " + e.Message); Log.Error("ClearMemory error stacktrace: " + e.StackTrace); o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Does no validation; the reply is always FCI_OK.
        /// </summary>
        public string ValidateTag()
        {
            Log.Info("Execution ValidateTag");
            ValidateTag o = new ValidateTag();

            string strSerialize = string.Empty;

            try
            {
                o.Result = FCISTATUS.FCI_OK;
            }
            catch
            {
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Before a download, reports FCI_MEM_HAS_DATA when the device already holds AMS-created
        /// tasks, and FCI_OK when it holds none.
        /// </summary>
        public string StartDownloading()
        {
            Log.Info("Execution StartDownloading");
            StartDownloading o = new StartDownloading();

            string strSerialize = string.Empty;

            try
            {
                DIQueryInstumentConditions condition = QueryInstumentConditions(true, TaskCreationFlags.AMS_Create);

                // Only the task count is checked; the tasks themselves are not read here.
                if (_hpc.GetQueryTaskCount(condition).Result > 0)
                {
                    o.Result = FCISTATUS.FCI_MEM_HAS_DATA;
                }
                else
                {
                    o.Result = FCISTATUS.FCI_OK;
                }
            }
            catch (Exception e)
            {
                Log.Error("StartDownloading error message: " + e.Message); Log.Error("StartDownloading error stacktrace: " + e.StackTrace); o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Converts one tag from the request into a device instrument and adds it to the device,
        /// trying up to five times.
        /// </summary>
        public string DownloadTag(string value)
        {
            Log.Info("Execution DownloadTag");
            DownloadTag o = null; DIInstrument diInstrument = null; string strSerialize = string.Empty;

            try
            {
                // Unlike `Open`, deserialization runs inside the try, so bad JSON gives an
                // FCI_FAILED reply built from a new DownloadTag.
                o = DeSerialize<DownloadTag>(value);

                // A conversion failure returns FCI_ERR_INOUT without contacting the device.
                if (!ConvertHPCDevice.Get810Instrumnet(o, out diInstrument))
                {
                    Log.Error("Get810Instrumnet failed"); o.Result = FCISTATUS.FCI_ERR_INOUT;
                }
                else
                {
                    // Stops at the first IsCorrect reply with FCI_OK. If all five attempts fail,
                    // the Result left by the last attempt, FCI_FAILED, is returned.
                    for (int sendNum = 0; sendNum < 5; ++sendNum)
                    {

                        if (_hpc.AddTaskInstrument(diInstrument).IsCorrect)
                        {
                            o.Result = FCISTATUS.FCI_OK;
                            Log.Info("_hpc.SetTaskAddTask succeed"); break;
                        }
                        else
                        {
                            Log.Error(string.Format("_hpc.SetTaskAddTask failed, sendNum: {0}", sendNum));
                            o.Result = FCISTATUS.FCI_FAILED;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("DownloadTag error message: " + e.Message); Log.Error("DownloadTag error stacktrace: " + e.StackTrace);
                if (o == null) { o = new DownloadTag(); }
                o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {

                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Nothing to finalize on the device; always FCI_OK.
        /// </summary>
        public string FinishDownloading()
        {
            Log.Info("Execution FinishDownloading");
            FinishDownloading o = new FinishDownloading();

            string strSerialize = string.Empty;

            try
            {
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("FinishDownloading error message: " + e.Message); Log.Error("FinishDownloading error stacktrace: " + e.StackTrace); o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Does not undo tasks already added by `DownloadTag`; always FCI_OK.
        /// </summary>
        public string AbortDownload()
        {
            Log.Info("Execution AbortDownload");
            AbortDownload o = new AbortDownload();

            string strSerialize = string.Empty;

            try
            {
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("AbortDownload error message: " + e.Message); Log.Error("AbortDownload error stacktrace: " + e.StackTrace); o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Builds the upload queue: for each AMS-created task it collects all result headers, keeps
        /// the newest As-Found and the newest As-Left, and queues the pair when at least one
        /// exists.
        /// </summary>
        public string StartUploading()
        {
            Log.Info("Execution StartUploading");
            // The cursor is reset before anything can fail, so `UploadNextTag` starts from the
            // first entry of whatever queue this call builds.
            StartUploading o = new StartUploading(); uploadIndex = 0; string strSerialize = string.Empty;
            List<DIInstrumentBriefInfo> tasks = new List<DIInstrumentBriefInfo>();
            
            // The queue is replaced before the try, so a failure part-way leaves a partly filled
            // queue that `UploadNextTag` will still walk.
            HPCResultInfoFromTask = new List<HPCResultInfo>();
            
            try
            {
                // Task paging here is the same as in `ClearMemory`: pages of 10, up to three
                // attempts per page, and an empty page is skipped.
                DIQueryInstumentConditions condition = QueryInstumentConditions(true, TaskCreationFlags.AMS_Create);
                int taskCount = _hpc.GetQueryTaskCount(condition).Result;
                int queryCount = 0;

                while (taskCount > 0)
                {
                    List<DIInstrumentBriefInfo> diInsBriefInfo = new List<DIInstrumentBriefInfo>();

                    for (int i = 0; i < 3; ++i)
                    {
                        if (diInsBriefInfo != null && diInsBriefInfo.Count > 0)
                        {
                            break;
                        }

                        diInsBriefInfo = _hpc.GetQueryTaskBriefInfo(condition, queryCount * 10, taskCount <= 10 ? (ushort)taskCount : (ushort)10).Result;
                    }

                    if (diInsBriefInfo != null && diInsBriefInfo.Count > 0)
                        tasks.AddRange(diInsBriefInfo);

                    taskCount -= taskCount > 10 ? 10 : taskCount;
                    queryCount++;
                }

                // Each task is handled on its own; its headers are gathered, reduced to one queue
                // entry, and then discarded.
                for (ushort querytaskIndex = 0; querytaskIndex < tasks.Count; querytaskIndex++)
                {
                    resultHeader = new List<DITestResultInfoHeader>();

                    Guid insID = tasks[querytaskIndex].InstrumentID;
                    // The result count for one instrument drives a second paging loop with the
                    // same 10-per-page and three-attempt rules as the task loop.
                    int queryresultCount = _hpc.GetTaskInstrumentResultCount(insID).Result;
                    int querycount = 0;

                    while (queryresultCount > 0)
                    {
                        List<DITestResultInfoHeader> diTestResult = new List<DITestResultInfoHeader>();

                        for (int i = 0; i < 3; ++i)
                        {
                            if (diTestResult != null && diTestResult.Count > 0)
                            {
                                break;
                            }

                            // Offset and count are cast to the widths the device call takes; for
                            // example with 25 results the requests are (0,10), (10,10) and (20,5).
                            diTestResult = _hpc.GetTaskInstrumentResultHeader(insID, (uint)(querycount * 10), (ushort)(queryresultCount > 10 ? 10 : queryresultCount)).Result;
                        }

                        if (diTestResult != null && diTestResult.Count > 0)
                            resultHeader.AddRange(diTestResult);

                        // Caps the step at 10 so the remaining count reaches exactly 0 on the
                        // last, shorter page.
                        queryresultCount -= queryresultCount > 10 ? 10 : queryresultCount;
                        querycount++;
                    }

                    // Negating the comparison sorts newest first, so the first match of each type
                    // found below is the most recent one.
                    resultHeader.Sort((DITestResultInfoHeader x, DITestResultInfoHeader y) =>
                    {
                        return -x.ExecuteDateTime.CompareTo(y.ExecuteDateTime);
                    });

                    HPCResultInfo resultInfo = new HPCResultInfo();

                    // Only the first As-Found and first As-Left headers are taken; for example
                    // headers dated day 5 AsLeft, day 3 AsFound and day 1 AsFound give AsLeft from
                    // day 5 and AsFound from day 3. Other result types are ignored.
                    for (ushort i = 0; i < resultHeader.Count; i++)
                    {
                        if (resultInfo.AsFound == null && resultHeader[i].ResultType == TaskResultTypes.AsFound)
                        {
                            resultInfo.AsFound = resultHeader[i];
                        }
                        else if (resultInfo.AsLeft == null && resultHeader[i].ResultType == TaskResultTypes.AsLeft)
                        {
                            resultInfo.AsLeft = resultHeader[i];
                        }
                    }

                    // An instrument whose results include neither type is not queued, so it never
                    // reaches `UploadNextTag`.
                    if (resultInfo.AsLeft != null || resultInfo.AsFound != null)
                        HPCResultInfoFromTask.Add(resultInfo);
                }

                // FCI_MEM_EMPTY means no queued entries, even when AMS-created tasks exist but
                // have no usable results.
                if (HPCResultInfoFromTask.Count == 0)
                {
                    o.Result = FCISTATUS.FCI_MEM_EMPTY;
                }
                else
                {
                    o.Result = FCISTATUS.FCI_OK;
                }
            }
            catch (Exception e)
            {
                Log.Error("StartUploading error message: " + e.Message); Log.Error("StartUploading error stacktrace: " + e.StackTrace); o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Returns the full record for the queue entry at `uploadIndex`: it fetches the stored
        /// results and instrument, then fills either the proportional or the switch section of the
        /// reply.
        /// </summary>
        public string UploadNextTag()
        {
            Log.Info("Execution UploadNextTag");
            UploadNextTag o = new UploadNextTag();

            string strSerialize = string.Empty;

            // FCI_END is used only as a marker for "no problem recorded yet". At the end it
            // becomes FCI_OK, while FCI_ERR_MAXPOINTS or FCI_FAILED set along the way are kept.
            FCISTATUS status = FCISTATUS.FCI_END; DITestResultInfo resultAsFound = null; DITestResultInfo resultAsLeft = null; DIInstrument instrument = null;

            try
            {
                // Once the cursor equals the queue length, the reply is FCI_END_OF_UPLOAD. If
                // `StartUploading` never ran, the queue is null, the access throws, and the reply
                // is FCI_FAILED.
                if (uploadIndex == HPCResultInfoFromTask.Count)
                {
                    status = FCISTATUS.FCI_END_OF_UPLOAD;
                }
                else
                {
                    // The instrument is fetched through whichever result exists. When both exist,
                    // the As-Left lookup runs second and its instrument is the one used below.
                    if (HPCResultInfoFromTask[uploadIndex].AsFound != null)
                    {
                        resultAsFound = _hpc.GetTaskAResult(HPCResultInfoFromTask[uploadIndex].AsFound.Id).Result;
                        instrument = _hpc.GetTaskInstrument(resultAsFound.InstrumentId).Result;
                    }
                    if (HPCResultInfoFromTask[uploadIndex].AsLeft != null)
                    {
                        resultAsLeft = _hpc.GetTaskAResult(HPCResultInfoFromTask[uploadIndex].AsLeft.Id).Result;
                        instrument = _hpc.GetTaskInstrument(resultAsLeft.InstrumentId).Result;
                    }

                    // Instrument-level fields are the same for both result types, so they are
                    // filled once here.
                    o.LocationInCalibrator = instrument.Location;
                    o.DeviceTag = instrument.DeviceName;
                    o.DeviceSerialNum = instrument.SN;
                    o.ServiceNote = instrument.Notes;
                    o.TemperatureStd = TempStandard.ITS_90;
                    o.CommDef = CommType.NONE;
                    // A pressure-switch instrument takes the switch branch; every other category
                    // is treated as proportional.
                    o.ResultType = instrument.Category == InstrumentCategory.PressureSwitch ? (int)ResultType.SWITCH : (int)ResultType.PROPORTIONAL;

                    if (o.ResultType == (int)ResultType.PROPORTIONAL)
                    {
                        // Fills the As-Found proportional block: ranges, units, transfer function,
                        // the measured points and the test timestamp.
                        if (resultAsFound != null)
                        {
                            o.AsFound_Proportional.InputLowerRangeValue = instrument.InputInfo.LRV;
                            o.AsFound_Proportional.InputUpperRangeValue = instrument.InputInfo.URV;
                            o.AsFound_Proportional.InputRangeUnits = DataTypeMap.Entity.UnitsMapping(instrument.InputInfo.Unit.Id, DataSource.ConST);
                            o.AsFound_Proportional.OutputLowerRangeValue = instrument.OutputInfo.LRV;
                            o.AsFound_Proportional.OutputUpperRangeValue = instrument.OutputInfo.URV;

                            Log.Info(string.Format("instrument asfound output unit id: {0}", instrument.OutputInfo.Unit.Id));

                            // For unit id 2000 the output unit is chosen from the unit name, where
                            // "%" and "°" map to percent and degree codes and any other name maps
                            // to unknown; all other ids go through the unit table.
                            if (instrument.OutputInfo.Unit.Id == 2000) //2000表示自定义单位
                            {
                                if (instrument.OutputInfo.Unit.Name == "%")
                                {
                                    o.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_PCT;
                                }
                                else if (instrument.OutputInfo.Unit.Name == "°")
                                {
                                    o.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_DEG;
                                }
                                else
                                {
                                    o.AsFound_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_UNKNOWN;
                                }
                            }
                            else
                            {
                                o.AsFound_Proportional.OutputRangeUnits = DataTypeMap.Entity.UnitsMapping(instrument.OutputInfo.Unit.Id, DataSource.ConST);
                            }

                            // The device's transfer-function code is mapped through the same table
                            // and cast to the interface's relation type.
                            o.AsFound_Proportional.Relationship = (FCIRelationType)DataTypeMap.Entity.XferFunctionMapping((ushort)instrument.XferFunType, DataSource.ConST);
                            o.Technician = resultAsFound.Operator;

                            // The count of calibration points decides how many measured pairs are
                            // copied, not the number of values that `GetResultPoints` returns.
                            List<float> calpoints = resultAsFound.CalPoints.ToList();

                            // Too many points is reported but not fatal: the reply still carries
                            // the first AdInput.Length points, with Result FCI_ERR_MAXPOINTS.
                            if (calpoints.Count > o.AsFound_Proportional.AdInput.Length)
                            {
                                status = FCISTATUS.FCI_ERR_MAXPOINTS;
                            }

                            List<float> inputValue = null; List<float> outputValue = null;

                            // The return value is ignored here; on failure the lists may be short,
                            // and indexing them below throws, which makes the reply FCI_FAILED.
                            GetResultPoints(resultAsFound, out inputValue, out outputValue);

                            // Copies min(points, capacity) pairs; for example with 12 cal points
                            // and arrays of length 10, points 0 to 9 are copied and
                            // NumberOfTestPoints is 10.
                            for (int i = 0; i < Math.Min(calpoints.Count, o.AsFound_Proportional.AdInput.Length); ++i)
                            {
                                o.AsFound_Proportional.AdInput[i] = inputValue[i];
                                o.AsFound_Proportional.AdOutput[i] = outputValue[i];
                            }

                            o.AsFound_Proportional.NumberOfTestPoints = Math.Min(calpoints.Count, o.AsFound_Proportional.AdInput.Length);
                            o.AsFound_Proportional.AuxEquipManufacturer = "";
                            o.AsFound_Proportional.AuxEquipModel = "";
                            o.AsFound_Proportional.AuxequipSerialnum = "";
                            // Ambient temperature and its unit come from the result, not from the
                            // instrument.
                            o.AsFound_Proportional.AmbientTemperature = resultAsFound.Temperature;
                            o.AsFound_Proportional.AmbientTemperatureUnits = DataTypeMap.Entity.UnitsMapping(resultAsFound.TemperatureUnitId, DataSource.ConST);
                            // Each DateTime part is cast to ushort; DayOfWeek becomes 0 for Sunday
                            // through 6 for Saturday.
                            o.AsFound_Proportional.TestDate.Year = (ushort)resultAsFound.ExecuteDateTime.Year;
                            o.AsFound_Proportional.TestDate.Month = (ushort)resultAsFound.ExecuteDateTime.Month;
                            o.AsFound_Proportional.TestDate.DayOfWeek = (ushort)resultAsFound.ExecuteDateTime.DayOfWeek;
                            o.AsFound_Proportional.TestDate.Day = (ushort)resultAsFound.ExecuteDateTime.Day;
                            o.AsFound_Proportional.TestDate.Hour = (ushort)resultAsFound.ExecuteDateTime.Hour;
                            o.AsFound_Proportional.TestDate.Minute = (ushort)resultAsFound.ExecuteDateTime.Minute;
                            o.AsFound_Proportional.TestDate.Second = (ushort)resultAsFound.ExecuteDateTime.Second;
                            o.AsFound_Proportional.TestDate.Milliseconds = (ushort)resultAsFound.ExecuteDateTime.Millisecond;
                        }
                        // Fills the As-Left proportional block by the same steps. When both
                        // results exist, Technician ends up as the As-Left operator.
                        if (resultAsLeft != null)
                        {
                            o.AsLeft_Proportional.InputLowerRangeValue = instrument.InputInfo.LRV;
                            o.AsLeft_Proportional.InputUpperRangeValue = instrument.InputInfo.URV;
                            o.AsLeft_Proportional.InputRangeUnits = DataTypeMap.Entity.UnitsMapping(instrument.InputInfo.Unit.Id, DataSource.ConST);
                            o.AsLeft_Proportional.OutputLowerRangeValue = instrument.OutputInfo.LRV;
                            o.AsLeft_Proportional.OutputUpperRangeValue = instrument.OutputInfo.URV;

                            Log.Info(string.Format("instrument asleft output unit id: {0}", instrument.OutputInfo.Unit.Id));

                            // Same unit-id-2000 name lookup as in the As-Found block, applied to
                            // the As-Left output units.
                            if (instrument.OutputInfo.Unit.Id == 2000) //2000表示自定义单位
                            {
                                if (instrument.OutputInfo.Unit.Name == "%")
                                {
                                    o.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_PCT;
                                }
                                else if (instrument.OutputInfo.Unit.Name == "°")
                                {
                                    o.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_DEG;
                                }
                                else
                                {
                                    o.AsLeft_Proportional.OutputRangeUnits = (int)UnitCodes.UNIT_UNKNOWN;
                                }
                            }
                            else
                            {
                                o.AsLeft_Proportional.OutputRangeUnits = DataTypeMap.Entity.UnitsMapping(instrument.OutputInfo.Unit.Id, DataSource.ConST);
                            }

                            o.AsLeft_Proportional.Relationship = (FCIRelationType)DataTypeMap.Entity.XferFunctionMapping((ushort)instrument.XferFunType, DataSource.ConST);
                            o.Technician = resultAsLeft.Operator;

                            List<float> calpoints = resultAsLeft.CalPoints.ToList();

                            // As in the As-Found block, an overflow sets FCI_ERR_MAXPOINTS and the
                            // extra points are dropped.
                            if (calpoints.Count > o.AsLeft_Proportional.AdInput.Length)
                            {
                                status = FCISTATUS.FCI_ERR_MAXPOINTS;
                            }

                            List<float> inputValue = null; List<float> outputValue = null;

                            GetResultPoints(resultAsLeft, out inputValue, out outputValue);

                            // Copies at most the array length of As-Left points, using the cal
                            // point count as the limit.
                            for (int i = 0; i < Math.Min(calpoints.Count, o.AsLeft_Proportional.AdInput.Length); ++i)
                            {
                                o.AsLeft_Proportional.AdInput[i] = inputValue[i];
                                o.AsLeft_Proportional.AdOutput[i] = outputValue[i];
                            }

                            o.AsLeft_Proportional.NumberOfTestPoints = Math.Min(calpoints.Count, o.AsLeft_Proportional.AdInput.Length);
                            o.AsLeft_Proportional.AuxEquipManufacturer = "";
                            o.AsLeft_Proportional.AuxEquipModel = "";
                            o.AsLeft_Proportional.AuxequipSerialnum = "";
                            o.AsLeft_Proportional.AmbientTemperature = resultAsLeft.Temperature;
                            o.AsLeft_Proportional.AmbientTemperatureUnits = DataTypeMap.Entity.UnitsMapping(resultAsLeft.TemperatureUnitId, DataSource.ConST);
                            o.AsLeft_Proportional.TestDate.Year = (ushort)resultAsLeft.ExecuteDateTime.Year;
                            o.AsLeft_Proportional.TestDate.Month = (ushort)resultAsLeft.ExecuteDateTime.Month;
                            o.AsLeft_Proportional.TestDate.DayOfWeek = (ushort)resultAsLeft.ExecuteDateTime.DayOfWeek;
                            o.AsLeft_Proportional.TestDate.Day = (ushort)resultAsLeft.ExecuteDateTime.Day;
                            o.AsLeft_Proportional.TestDate.Hour = (ushort)resultAsLeft.ExecuteDateTime.Hour;
                            o.AsLeft_Proportional.TestDate.Minute = (ushort)resultAsLeft.ExecuteDateTime.Minute;
                            o.AsLeft_Proportional.TestDate.Second = (ushort)resultAsLeft.ExecuteDateTime.Second;
                            o.AsLeft_Proportional.TestDate.Milliseconds = (ushort)resultAsLeft.ExecuteDateTime.Millisecond;
                        }
                    }
                    else
                    {
                        // Switch As-Found: units come from the instrument input, and trip/reset
                        // points come from scanning the measured pairs.
                        if (resultAsFound != null)
                        {
                            o.AsFound_Switch.Units = DataTypeMap.Entity.UnitsMapping(instrument.InputInfo.Unit.Id, DataSource.ConST);
                            // The cast assumes a PressureSwitch-category instrument is a
                            // DIInstrumentPressureSwitch; if it is not, the throw makes the reply
                            // FCI_FAILED.
                            DIInstrumentPressureSwitch switchInsFound = (DIInstrumentPressureSwitch)instrument;

                            List<float> inputValue = null, outputValue = null;

                            // A failed point read sets FCI_FAILED, and the scan still runs over
                            // whatever was read before the failure.
                            if (!GetResultPoints(resultAsFound, out inputValue, out outputValue)) { status = FCISTATUS.FCI_FAILED; }
                            
                            o.Technician = resultAsFound.Operator;

                            // Trip and reset start at 0 and keep that value when no point of that
                            // kind is seen.
                            float tripfound = 0; float resetfound = 0; ushort resettestedfound = 0;

                            // Indexes outputValue with each input index, so the two lists are
                            // expected to be the same length; if the output list is shorter, the
                            // throw makes the reply FCI_FAILED.
                            for (int i = 0; i < inputValue.Count; ++i)
                            {
                                // An output of exactly 1 marks the switched state. For a
                                // normally-open switch the input there is the trip point and any
                                // other output gives the reset point; the normally-closed case
                                // swaps the two. Later points overwrite earlier ones, so the last
                                // point of each kind wins, and ResetTested is 1 only when the last
                                // point scanned was a reset.
                                if (outputValue[i] == 1.0f)
                                {
                                    if (switchInsFound.SwitchType == SwitchType.NO)
                                    { tripfound = inputValue[i]; resettestedfound = 0; }
                                    else { resetfound = inputValue[i]; resettestedfound = 1; }
                                }
                                else
                                {
                                    if (switchInsFound.SwitchType == SwitchType.NO)
                                    { resetfound = inputValue[i]; resettestedfound = 1; }
                                    else { tripfound = inputValue[i]; resettestedfound = 0; }
                                }
                            }

                            // Trip, reset and the reset-tested flag from the scan above are
                            // written to the As-Found switch block.
                            o.AsFound_Switch.TripPoint = tripfound;
                            o.AsFound_Switch.ResetPoint = resetfound;
                            o.AsFound_Switch.ResetTested = resettestedfound;
                            o.AsFound_Switch.TestDate.Year = (ushort)resultAsFound.ExecuteDateTime.Year;
                            o.AsFound_Switch.TestDate.Month = (ushort)resultAsFound.ExecuteDateTime.Month;
                            o.AsFound_Switch.TestDate.DayOfWeek = (ushort)resultAsFound.ExecuteDateTime.DayOfWeek;
                            o.AsFound_Switch.TestDate.Day = (ushort)resultAsFound.ExecuteDateTime.Day;
                            o.AsFound_Switch.TestDate.Hour = (ushort)resultAsFound.ExecuteDateTime.Hour;
                            o.AsFound_Switch.TestDate.Minute = (ushort)resultAsFound.ExecuteDateTime.Minute;
                            o.AsFound_Switch.TestDate.Second = (ushort)resultAsFound.ExecuteDateTime.Second;
                            o.AsFound_Switch.TestDate.Milliseconds = (ushort)resultAsFound.ExecuteDateTime.Millisecond;
                        }
                        // Switch As-Left repeats the As-Found scan on the As-Left result and
                        // overwrites Technician with the As-Left operator.
                        if (resultAsLeft != null)
                        {
                            o.AsLeft_Switch.Units = DataTypeMap.Entity.UnitsMapping(instrument.InputInfo.Unit.Id, DataSource.ConST);
                            DIInstrumentPressureSwitch switchInsLeft = (DIInstrumentPressureSwitch)instrument;

                            List<float> inputValue = null, outputValue = null;

                            // As above, a failed point read sets FCI_FAILED, but the scan and the
                            // date fill still run.
                            if (!GetResultPoints(resultAsLeft, out inputValue, out outputValue)) { status = FCISTATUS.FCI_FAILED; }

                            o.Technician = resultAsLeft.Operator;

                            float tripleft = 0; float resetleft = 0; ushort resettestedleft = 0;

                            // Same trip/reset rule as the As-Found scan: output 1 with a
                            // normally-open switch is a trip, and the last point of each kind
                            // wins.
                            for (int i = 0; i < inputValue.Count; ++i)
                            {
                                if (outputValue[i] == 1.0)
                                {
                                    if (switchInsLeft.SwitchType == SwitchType.NO)
                                    { tripleft = inputValue[i]; resettestedleft = 0; }
                                    else { resetleft = inputValue[i]; resettestedleft = 1; }
                                }
                                else
                                {
                                    if (switchInsLeft.SwitchType == SwitchType.NO)
                                    { resetleft = inputValue[i]; resettestedleft = 1; }
                                    else { tripleft = inputValue[i]; resettestedleft = 0; }
                                }
                            }

                            o.AsLeft_Switch.TripPoint = tripleft;
                            o.AsLeft_Switch.ResetPoint = resetleft;
                            o.AsLeft_Switch.ResetTested = resettestedleft;
                            o.AsLeft_Switch.TestDate.Year = (ushort)resultAsLeft.ExecuteDateTime.Year;
                            o.AsLeft_Switch.TestDate.Month = (ushort)resultAsLeft.ExecuteDateTime.Month;
                            o.AsLeft_Switch.TestDate.DayOfWeek = (ushort)resultAsLeft.ExecuteDateTime.DayOfWeek;
                            o.AsLeft_Switch.TestDate.Day = (ushort)resultAsLeft.ExecuteDateTime.Day;
                            o.AsLeft_Switch.TestDate.Hour = (ushort)resultAsLeft.ExecuteDateTime.Hour;
                            o.AsLeft_Switch.TestDate.Minute = (ushort)resultAsLeft.ExecuteDateTime.Minute;
                            o.AsLeft_Switch.TestDate.Second = (ushort)resultAsLeft.ExecuteDateTime.Second;
                            o.AsLeft_Switch.TestDate.Milliseconds = (ushort)resultAsLeft.ExecuteDateTime.Millisecond;
                        }
                    }

                    // Converts the "nothing went wrong" marker to FCI_OK.
                    if (status == FCISTATUS.FCI_END) { status = FCISTATUS.FCI_OK; }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a null instrument or a short point list, turns the reply
                // into FCI_FAILED for this entry.
                Log.Error("UploadNextTag error message: " + e.Message); Log.Error("UploadNextTag error stacktrace: " + e.StackTrace); status = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                // The cursor advances even on failure or at end of upload, so a failing entry is
                // skipped on the next call. After the end reply the index passes the queue length,
                // and a further call then hits an index error and replies FCI_FAILED.
                uploadIndex++;
                o.Result = status;
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Resets the upload cursor but keeps the queue, so a later `UploadNextTag` starts again
        /// from the first entry of the same queue.
        /// </summary>
        public string FinishUploading()
        {
            Log.Info("Execution FinishUploading");
            FinishUploading o = new FinishUploading(); uploadIndex = 0; string strSerialize = string.Empty;

            try
            {
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("FinishUploading error message: " + e.Message); Log.Error("FinishUploading error stacktrace: " + e.StackTrace); o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        /// <summary>
        /// Leaves the cursor and queue unchanged; always FCI_OK.
        /// </summary>
        public string AbortUpload()
        {
            Log.Info("Execution AbortUpload");
            AbortUpload o = new AbortUpload();

            string strSerialize = string.Empty;

            try
            {
                o.Result = FCISTATUS.FCI_OK;
            }
            catch (Exception e)
            {
                Log.Error("AbortUpload error message: " + e.Message); Log.Error("AbortUpload error stacktrace: " + e.StackTrace); o.Result = FCISTATUS.FCI_FAILED;
            }
            finally
            {
                strSerialize = Serialize(o);
            }

            return strSerialize;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// All replies pass through here, so changing serializer settings changes the JSON shape of
        /// every interface method.
        /// </summary>
        public string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// Returns default(T) for input that deserializes to null; `Open` checks for that case,
        /// while `DownloadTag` would fail later and reply FCI_FAILED.
        /// </summary>
        public T DeSerialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        /// <summary>
        /// Sums the result counts of all AMS-created tasks, using the same task paging as
        /// `StartUploading`. Errors are logged and rethrown so the caller decides the status.
        /// </summary>
        public int CalAMSResultCount()
        {
            int count = 0; ushort querycount = 0;

            try
            {
                // The count therefore covers every result type, not only the As-Found/As-Left
                // pairs that `StartUploading` queues.
                DIQueryInstumentConditions condition = QueryInstumentConditions(true, TaskCreationFlags.AMS_Create);
                List<DIInstrumentBriefInfo> tasks = new List<DIInstrumentBriefInfo>();
                int taskCount = _hpc.GetQueryTaskCount(condition).Result;

                // Pages of 10 tasks with up to three attempts each; tasks on a page that stays
                // empty are left out of the total.
                while (taskCount > 0)
                {
                    List<DIInstrumentBriefInfo> diInsBriefInfo = new List<DIInstrumentBriefInfo>();

                    for (int i = 0; i < 3; ++i)
                    {
                        if (diInsBriefInfo != null && diInsBriefInfo.Count > 0)
                        {
                            break;
                        }

                        diInsBriefInfo = _hpc.GetQueryTaskBriefInfo(condition, querycount * 10, taskCount <= 10 ? (ushort)taskCount : (ushort)10).Result;
                    }

                    if (diInsBriefInfo != null && diInsBriefInfo.Count > 0)
                        tasks.AddRange(diInsBriefInfo);

                    taskCount -= taskCount > 10 ? 10 : taskCount;
                    querycount++;
                }

                // Makes one device round trip per task, so the time taken grows with the number of
                // tasks.
                for (ushort querytaskIndex = 0; querytaskIndex < tasks.Count; querytaskIndex++)
                {
                    Guid guid = tasks[querytaskIndex].InstrumentID;
                    count += _hpc.GetTaskInstrumentResultCount(guid).Result;
                }
            }
            catch (Exception e)
            {
                Log.Error("CalAMSResultCount error message: " + e.Message); Log.Error("CalAMSResultCount error stacktrace: " + e.StackTrace);
                // A bare `throw` keeps the original stack trace for the caller's own logging.
                throw;
            }

            return count;
        }

        /// <summary>
        /// Flattens a result's process data into parallel input and output lists, rounding each
        /// value to that process entry's decimal places. Returns false if reading throws, leaving
        /// the lists partly filled.
        /// </summary>
        public bool GetResultPoints(DITestResultInfo resultInfo, out List<float> inputValue, out List<float> outputValue)
        {
            // The out lists are created first, so callers always receive non-null lists, even on
            // failure.
            inputValue = new List<float>(); outputValue = new List<float>();

            try
            {
                // A null ProcessDatas array throws at the Length read below, so false is returned
                // with empty lists.
                DITestProcessData[] processdatas = resultInfo.ProcessDatas;

                for (int i = 0; i < processdatas.Length; i++)
                {
                    // Null entries are skipped, so they add nothing to either list.
                    if (processdatas[i] != null)
                    {
                        // For each entry, up-direction values are added before down-direction
                        // values, so a two-entry result gives inputs in the order up1, down1, up2,
                        // down2, and outputs follow the same order.
                        if (processdatas[i].InputUpDatas.Length != 0)
                        {
                            for (int j = 0; j < processdatas[i].InputUpDatas.Length; j++)
                            {
                                // Rounds before narrowing to float; for example 1.2349 with
                                // InputDecimals 2 becomes 1.23.
                                inputValue.Add((float)Math.Round(processdatas[i].InputUpDatas[j], processdatas[i].InputDecimals));
                            }
                        }

                        if (processdatas[i].OutputUpDatas.Length != 0)
                        {
                            for (int j = 0; j < processdatas[i].OutputUpDatas.Length; j++)
                            {
                                outputValue.Add((float)Math.Round(processdatas[i].OutputUpDatas[j], processdatas[i].OutputDecimals));
                            }
                        }

                        // A down array of length 0 adds nothing, but a null down array throws and
                        // makes the whole call return false.
                        if (processdatas[i].InputDownDatas.Length != 0)
                        {
                            for (int j = 0; j < processdatas[i].InputDownDatas.Length; j++)
                            {
                                inputValue.Add((float)Math.Round(processdatas[i].InputDownDatas[j], processdatas[i].InputDecimals));
                            }
                        }

                        if (processdatas[i].OutputDownDatas.Length != 0)
                        {
                            for (int j = 0; j < processdatas[i].OutputDownDatas.Length; j++)
                            {
                                outputValue.Add((float)Math.Round(processdatas[i].OutputDownDatas[j], processdatas[i].OutputDecimals));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and reported through the return value instead of being thrown,
                // which lets the switch code in `UploadNextTag` continue with what was read.
                Log.Error("GetResultPoints error message: " + e.Message); Log.Error("GetResultPoints error stacktrace: " + e.StackTrace); return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the task filter used by every task query in this class: no category restriction,
        /// empty text fields, 0 for the numeric field, plus the given enable flag and creation
        /// flag.
        /// </summary>
        public DIQueryInstumentConditions QueryInstumentConditions(bool enable, TaskCreationFlags flag)
        {
            // Each call passes a new empty category list rather than sharing one list between
            // queries.
            return new DIQueryInstumentConditions(new List<InstrumentCategory>(), "", "", "", "", 0, enable, flag);
        }

        #endregion
    }
}
