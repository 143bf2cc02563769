/*
 * Drives the HPC driver through the JSON string calls the host makes, then checks the answers
 * against what the calibrator's memory holds. Every answer is a JSON object whose integer Result
 * is read as FCISTATUS, and richer answers are deserialized into their answer types. A typical
 * test opens the link with registry-backed settings, clears memory and downloads tags built by
 * Tag. It then records runs straight into the calibrator with HPC.RecordResult and uploads them.
 * The driver, its helper and the calibrator memory are shared statics, so tests reset whatever
 * later tests rely on.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using DataConversionBridge.FCINTF.DataStructure;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.HPCTask;
using Xunit;

namespace DataConversionBridge.Tests
{
    /// <summary>
    /// The HPC driver as the host calls it, against the in-memory HPC calibrator
    /// </summary>
    public class HPCDeviceTests
    {
        /// <summary>
        /// HPCDevice.Entity is one shared instance, so a session opened in one test carries into
        /// the next unless a test closes or reopens it.
        /// </summary>
        private static readonly HPCDevice Driver = HPCDevice.Entity;

        private static FCISTATUS Status(string answer)
        {
            // The cast through int turns the JSON number into the FCISTATUS the assertions
            // compare.
            return (FCISTATUS)(int)JObject.Parse(answer)["Result"];
        }

        private static T Parse<T>(string answer)
        {
            // Used when a test needs more of an answer than its status, such as the Open, GetId or
            // UploadNextTag fields.
            return JsonConvert.DeserializeObject<T>(answer);
        }

        private static void OpenSerial()
        {
            // Stores baud 9600 and port 3 under the helper's COM GUID first, so Open finds saved
            // link settings instead of showing the properties dialog.
            HPCHelper.Entity.SetRegDataInfo(HPCHelper.Entity.COMGUID, 9600, 3, 1000);
            // PortNumber 3 takes the serial path; -1 takes the USB path.
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.Open("{\"PortNumber\":3}")));
        }

        private static void OpenEmpty()
        {
            OpenSerial();
            // Clearing removes tags that earlier tests downloaded, so Stored() then sees only this
            // test's tags.
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.ClearMemory()));
        }

        /// <summary>
        /// A tag of the given kind: pressure 0..100 kPa in, test points 0, 50 and 100 %
        /// </summary>
        private static string Tag(string kind, string name = "PT-101")
        {
            // Every kind keeps the same pressure input, three test points and 0.5 error limit, and
            // changes the output, comm and relation settings. The ip and rtd kinds also replace
            // the input.
            DownloadTag t = new DownloadTag { DeviceTag = name, DeviceSerialNum = "SN-" + name, LocationInCalibrator = "Unit 2" };
            t.InputDef.DevType = FCIBlockType.FCI_BLKTYPE_PRESSURE;
            t.InputDef.PressureData.URV = 100;
            t.InputDef.PressureData.Units = UnitCodes.UNIT_KPA;
            t.InputDef.PressureData.PressureType = PressureMeasurementTypes.PRESSURE_TYPE_GAUGE;
            // Only the first NumTestPoints entries of TestPoint are set here.
            t.TestDef.Test.NumTestPoints = 3;
            t.TestDef.Test.TestPoint[0] = 0;
            t.TestDef.Test.TestPoint[1] = 50;
            t.TestDef.Test.TestPoint[2] = 100;
            t.TestDef.Test.MaxErrorLimit = 0.5f;
            switch (kind)
            {
                case "gauge":
                    t.OutputDef.DevType = FCIBlockType.FCI_BLKTYPE_PRESSURE;
                    t.OutputDef.PressureData.URV = 100;
                    t.OutputDef.PressureData.Units = UnitCodes.UNIT_KPA;
                    break;
                case "analog":
                case "hart":
                    // Analog and hart share the same mA output and differ only in block type and
                    // CommType. Both use the square-root relation that the proportional upload
                    // test reads back.
                    t.OutputDef.DevType = kind == "hart" ? FCIBlockType.FCI_BLKTYPE_HART : FCIBlockType.FCI_BLKTYPE_GENERIC;
                    t.OutputDef.HartData.Units = UnitCodes.UNIT_MA;
                    t.OutputDef.HartData.LSL = 4;
                    t.OutputDef.HartData.USL = 20;
                    if (kind == "analog")  // a HART output block carries its range in the HART data alone
                    {
                        t.OutputDef.GenericData.LRV = 4;
                        t.OutputDef.GenericData.URV = 20;
                        t.OutputDef.GenericData.Units = UnitCodes.UNIT_MA;
                    }
                    t.CommDef.CommType = kind == "hart" ? CommType.HART : CommType.NONE;
                    t.CommDef.HartData.BlockId = 80;
                    t.RelationDef.RelType = FCIRelationType.FCI_RELTYPE_SQRT;
                    break;
                case "switch-no":
                case "switch-nc":
                    t.OutputDef.DevType = FCIBlockType.FCI_BLKTYPE_SWITCH;
                    // Form is 0 for switch-no and 1 for switch-nc. The switch upload test relies
                    // on this to swap which recorded input counts as trip and which as reset.
                    t.OutputDef.Switch.Form = (ushort)(kind == "switch-no" ? 0 : 1);
                    t.TestDef.SwitchTest.TripSetPoint = 50;
                    break;
                case "ip":
                    t.InputDef.DevType = FCIBlockType.FCI_BLKTYPE_GENERIC;
                    t.InputDef.GenericData.LRV = 4;
                    t.InputDef.GenericData.URV = 20;
                    t.InputDef.GenericData.Units = UnitCodes.UNIT_MA;
                    t.OutputDef.DevType = FCIBlockType.FCI_BLKTYPE_PRESSURE;
                    t.OutputDef.PressureData.LRV = 20;
                    t.OutputDef.PressureData.URV = 100;
                    t.OutputDef.PressureData.Units = UnitCodes.UNIT_KPA;
                    break;
                case "valve":
                    t.OutputDef.DevType = FCIBlockType.FCI_BLKTYPE_GENERIC;
                    t.OutputDef.GenericData.URV = 100;
                    // The valve row of the download test expects output unit 1342 from this
                    // UNIT_PCT.
                    t.OutputDef.GenericData.Units = UnitCodes.UNIT_PCT;
                    break;
                case "rtd":
                    // DownloadTag refuses this kind with FCI_ERR_INOUT and stores nothing.
                    t.InputDef.DevType = FCIBlockType.FCI_BLKTYPE_TEMP_RTD;
                    t.OutputDef.DevType = FCIBlockType.FCI_BLKTYPE_GENERIC;
                    t.OutputDef.GenericData.Units = UnitCodes.UNIT_MA;
                    break;
            }
            // The driver takes the whole DownloadTag as JSON, the same shape it returns as its
            // answer.
            return JsonConvert.SerializeObject(t);
        }

        private static HPC Calibrator()
        {
            // Opens a separate connection to the calibrator, so tests can read and change its
            // memory without going through the driver.
            HPC hpc = new HPC("COM9", 9600, 8, StopBits.One, Parity.None);
            hpc.Open();
            return hpc;
        }

        /// <summary>
        /// The tasks the host downloaded, as the calibrator holds them
        /// </summary>
        private static List<DIInstrument> Stored()
        {
            HPC hpc = Calibrator();
            // The conditions select tasks flagged AMS_Create, which downloaded tags carry. A task
            // the calibrator holds with other flags is left out.
            DIQueryInstumentConditions downloaded = Driver.QueryInstumentConditions(true, TaskCreationFlags.AMS_Create);
            // Fetches brief entries for the first 100 matching tasks, then loads each full
            // instrument by its InstrumentID.
            return hpc.GetQueryTaskBriefInfo(downloaded, 0, 100).Result.Select(b => hpc.GetTaskInstrument(b.InstrumentID).Result).ToList();
        }

        private static Guid Download(string kind, string name = "PT-101")
        {
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.DownloadTag(Tag(kind, name))));
            // Callers treat the last stored task as the tag just downloaded.
            return Stored().Last().Id;
        }

        private static void Record(Guid task, TaskResultTypes type, float[] inputs, float[] outputs, string technician, DateTime? when)
        {
            // Writes a run straight into calibrator memory with ambient temperature 23.5, which
            // the proportional upload reads back. A null time leaves the stamp to the calibrator
            // clock, as the date-and-time test shows.
            Assert.True(HPC.RecordResult(task, type, inputs, outputs, technician, 23.5, when));
        }

        private static UploadNextTag UploadOne()
        {
            // StartUploading must report FCI_OK, which needs at least one recorded run. The first
            // UploadNextTag then returns one tag.
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.StartUploading()));
            UploadNextTag tag = Parse<UploadNextTag>(Driver.UploadNextTag());
            Assert.Equal(FCISTATUS.FCI_OK, tag.Result);
            return tag;
        }

        [Fact]
        public void Open_OverSerialPort_ReadsTheLinkSettingsFromTheRegistry()
        {
            // The stored baud of 19200 differs from the in-memory 9600, so the baud assertion
            // passes only if Open reloaded the registry.
            HPCHelper.Entity.SetRegDataInfo(HPCHelper.Entity.COMGUID, 19200, 3, 1000);
            HPCHelper.Entity.BaudRate = 9600;

            Open o = Parse<Open>(Driver.Open("{\"PortNumber\":3}"));

            Assert.Equal(FCISTATUS.FCI_OK, o.Result);
            Assert.Equal(19200, HPCHelper.Entity.BaudRate);
            Assert.Equal(0x221, o.Capabilities);
            Assert.Equal(1, o.SessionId);
        }

        [Fact]
        public void Open_WithoutLinkSettings_AsksForThemAndSavesThem()
        {
            const string clsid = "{E8390AED-7B15-11D1-B326-0000000000A5}";
            // Removing this CLSID's key leaves Open no saved settings, so it shows the properties
            // dialog. The false argument means a missing key raises no error.
            Registry.ClassesRoot.DeleteSubKeyTree(@"Wow6432Node\CLSID\" + clsid, false);
            // COMGUID is saved and restored in finally, because this open uses another CLSID and
            // later tests read settings under the original one.
            string saved = HPCHelper.Entity.COMGUID;
            try
            {
                // The answer is queued before Open, because Open shows the dialog modally and
                // returns only after it closes.
                Dialogs.Answer<HPCDriverPropertiesForm>(form =>
                {
                    ((NumericUpDown)Dialogs.Field(form, "baudRate")).Value = 4800;
                    Dialogs.Click(form, "ok");
                });

                Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.Open("{\"PortNumber\":3,\"CLSID\":\"" + clsid + "\"}")));
                // Resetting the in-memory baud first proves that 4800 comes from the registry
                // read, not from the dialog having set the field.
                HPCHelper.Entity.BaudRate = 9600;
                Assert.True(HPCHelper.Entity.GetRegDataInfo(clsid));
                Assert.Equal(4800, HPCHelper.Entity.BaudRate);
            }
            finally
            {
                HPCHelper.Entity.COMGUID = saved;
            }
        }

        [Fact]
        public void Open_OverUsbWithNoCalibratorPlugged_Fails()
        {
            // With no USB calibrator attached, the driver answers FCI_FAILED.
            Assert.Equal(FCISTATUS.FCI_FAILED, Status(Driver.Open("{\"PortNumber\":-1}")));
        }

        [Fact]
        public void Close_EndsTheSession()
        {
            OpenSerial();

            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.Close()));
            // After Close, a call that needs the session, such as GetId, answers FCI_FAILED.
            Assert.Equal(FCISTATUS.FCI_FAILED, Status(Driver.GetId()));
        }

        [Fact]
        public void DriverProperties_ShowsAndSavesTheLinkSettings()
        {
            HPCHelper.Entity.SetRegDataInfo(HPCHelper.Entity.COMGUID, 9600, 3, 1000);
            HPCHelper.Entity.BaudRate = 9600;
            // The dialog callback runs on a timer tick during DriverProperties. The shown value is
            // therefore captured into this local and checked after the call returns.
            decimal shown = 0;
            Dialogs.Answer<HPCDriverPropertiesForm>(form =>
            {
                shown = ((NumericUpDown)Dialogs.Field(form, "baudRate")).Value;
                ((NumericUpDown)Dialogs.Field(form, "baudRate")).Value = 38400;
                ((NumericUpDown)Dialogs.Field(form, "numberOfRetries")).Value = 5;
                Dialogs.Click(form, "ok");
            });

            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.DriverProperties()));

            Assert.Equal(9600, shown);
            // Zeroing BaudRate before the registry read makes 38400 visible only if OK saved it.
            HPCHelper.Entity.BaudRate = 0;
            Assert.True(HPCHelper.Entity.GetRegDataInfo(HPCHelper.Entity.COMGUID));
            Assert.Equal(38400, HPCHelper.Entity.BaudRate);
            Assert.Equal(5, HPCHelper.Entity.NumberOfRetries);
        }

        [Fact]
        public void Properties_ShowsTheCalibratorAndItsResultCount()
        {
            OpenEmpty();
            Guid task = Download("gauge");
            // Two runs of one task count as two results, which gives the resultCount text of 2
            // checked below.
            Record(task, TaskResultTypes.AsFound, new float[] { 0, 50 }, new float[] { 0, 50 }, "Wang", null);
            Record(task, TaskResultTypes.AsLeft, new float[] { 0, 50 }, new float[] { 0, 50 }, "Wang", null);
            string[] shown = null;
            Dialogs.Answer<HPCPropertiesForm>(form =>
            {
                shown = new[] { "manufacturer", "model", "serialNumber", "resultCount" }.Select(n => Dialogs.Field(form, n).Text).ToArray();
                Dialogs.Click(form, "ok");
            });

            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.Properties()));

            Assert.Equal(new[] { "Telveria", "HPC810", "810A21001", "2" }, shown);
        }

        [Theory]
        [InlineData(1, 0, 1, 28)]
        [InlineData(2, 0, 0, 0)]  // a newer release whose version has fewer digits
        public void GetId_ReportsTheCalibrator(int major, int minor, int build, int revision)
        {
            OpenSerial();
            // Both the older firmware and the release with the shorter version must still yield
            // FCI_OK and the same identity strings.
            GetId id = Parse<GetId>(Firmware.Run(typeof(HPC), new Selbera.Comm.Data.Common.iVersion(major, minor, build, revision), Driver.GetId));

            Assert.Equal(FCISTATUS.FCI_OK, id.Result);
            Assert.Equal("Telveria", id.CalManufacturer);
            Assert.Equal("HPC810", id.CalModel);
            Assert.Equal("810A21001", id.CalSerialNum);
        }

        [Fact]
        public void OperationsWithoutDeviceWork_AnswerTheirFixedResults()
        {
            OpenSerial();

            // Both dates come back as default values, year 1 and day 1.
            GetCalDates dates = Parse<GetCalDates>(Driver.GetCalDates());
            Assert.Equal(FCISTATUS.FCI_OK, dates.Result);
            Assert.Equal(1, dates.LastCalDate.Year);
            Assert.Equal(1, dates.NextCalDate.Day);
            // SetTempStandard is refused, while each other call here is a plain acknowledgement
            // that answers FCI_OK.
            Assert.Equal(FCISTATUS.FCI_NOT_SUPPORTED, Status(Driver.SetTempStandard(TempStandard.ITS_90)));
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.ValidateTag()));
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.FinishDownloading()));
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.AbortDownload()));
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.AbortUpload()));
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.FinishUploading()));
        }

        [Fact]
        public void SetDateAndTime_SetsTheCalibratorClock()
        {
            OpenEmpty();
            Guid task = Download("gauge");

            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.SetDateAndTime()));

            // The clock change shows only through a later result: a run recorded with no time
            // takes the calibrator's time, so its date must be today.
            Record(task, TaskResultTypes.AsFound, new float[] { 0 }, new float[] { 0 }, "Wang", null);
            SystemTime stamp = UploadOne().AsFound_Proportional.TestDate;
            DateTime now = DateTime.Now;
            // Only the date is compared, so the check does not depend on how much time passes
            // between the calls.
            Assert.Equal(new[] { now.Year, now.Month, now.Day }, new int[] { stamp.Year, stamp.Month, stamp.Day });
        }

        [Fact]
        public void GetTestResultsCount_CountsTheResultsOfEveryDownloadedTag()
        {
            OpenEmpty();
            // Downloads twelve tags under distinct names; results go only to the first and the
            // last.
            List<Guid> tasks = Enumerable.Range(1, 12).Select(i => Download("gauge", "PI-" + i)).ToList();
            Record(tasks[0], TaskResultTypes.AsFound, new float[] { 0 }, new float[] { 0 }, "Wang", null);
            Record(tasks[11], TaskResultTypes.AsFound, new float[] { 0 }, new float[] { 0 }, "Wang", null);
            Record(tasks[11], TaskResultTypes.AsLeft, new float[] { 0 }, new float[] { 0 }, "Wang", null);

            GetTestResultsCount count = Parse<GetTestResultsCount>(Driver.GetTestResultsCount());

            Assert.Equal(FCISTATUS.FCI_OK, count.Result);
            // The count spans every downloaded tag: one AsFound on the first plus AsFound and
            // AsLeft on the twelfth give 3.
            Assert.Equal(3, count.Count);
        }

        [Fact]
        public void ClearMemory_DeletesEveryDownloadedTagButNotTheCalibratorsOwnTasks()
        {
            OpenSerial();
            // This task is added directly with flags 0x01 rather than AMS_Create, so it is not one
            // of the downloaded tags.
            DIDeviceIO io = new DIDeviceIO(IOType.Pressure, 0, 100, 3, new DIUnit { Id = 1133 }, Selbera.Comm.Data.Common.PressureType.GAUGE_PRESSURE);
            DIInstrument own = new DIInstrumentIPConverter(Guid.NewGuid(), (TaskCreationFlags)0x01, "own", "", "", "", 0, io, io,
                DateTime.Now, DateTime.Now, XferFunTypes.Linear, 1, ProcessMode.WET, new float[0], DIPressureType.G);
            HPC hpc = Calibrator();
            hpc.AddTaskInstrument(own);
            for (int i = 1; i <= 12; i++)
            {
                Download("gauge", "PI-" + i);
            }

            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.ClearMemory()));

            // Stored() sees only AMS_Create tasks, so it is empty, while the own task is still
            // found by id.
            Assert.Empty(Stored());
            Assert.NotNull(hpc.GetTaskInstrument(own.Id).Result);
            // The own task is removed by hand so it does not stay in the shared calibrator memory
            // for later tests.
            hpc.DeleteTaskInstruments(new List<Guid> { own.Id });
        }

        [Fact]
        public void StartDownloading_ReportsTagsAlreadyOnTheCalibrator()
        {
            OpenEmpty();
            // On empty memory StartDownloading answers FCI_OK; once a downloaded tag exists it
            // answers FCI_MEM_HAS_DATA.
            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.StartDownloading()));

            Download("gauge");

            Assert.Equal(FCISTATUS.FCI_MEM_HAS_DATA, Status(Driver.StartDownloading()));
        }

        [Theory]
        [InlineData("gauge", InstrumentCategory.PressureDigitalGauge, 1133, 1133)]
        [InlineData("analog", InstrumentCategory.PressureTransmitter, 1133, 1211)]
        [InlineData("hart", InstrumentCategory.PressureTransmitter, 1133, 1211)]
        [InlineData("switch-no", InstrumentCategory.PressureSwitch, 1133, 1133)]
        [InlineData("ip", InstrumentCategory.IPConverter, 1211, 1133)]
        [InlineData("valve", InstrumentCategory.ValveOpeningMeter, 1133, 1342)]
        public void DownloadTag_StoresEachKindAsItsInstrument(string kind, InstrumentCategory category, int inputUnit, int outputUnit)
        {
            OpenEmpty();

            DownloadTag answer = Parse<DownloadTag>(Driver.DownloadTag(Tag(kind)));

            Assert.Equal(FCISTATUS.FCI_OK, answer.Result);
            // Single also asserts that one download stored exactly one task.
            DIInstrument stored = Stored().Single();
            Assert.Equal(category, stored.Category);
            Assert.Equal(new[] { "PT-101", "SN-PT-101", "Unit 2" }, new[] { stored.DeviceName, stored.SN, stored.Location });
            // The unit ids are the fieldbus codes from the unit map: the kPa side gives 1133 and
            // the mA side 1211, so the ip row swaps them.
            Assert.Equal(inputUnit, stored.InputInfo.Unit.Id);
            Assert.Equal(outputUnit, stored.OutputInfo.Unit.Id);
            // Downloaded tasks carry AMS_Create, the flag Stored() queries on.
            Assert.Equal(TaskCreationFlags.AMS_Create, stored.Flags);
        }

        [Fact]
        public void DownloadTag_UnsupportedTag_IsRefused()
        {
            OpenEmpty();

            Assert.Equal(FCISTATUS.FCI_ERR_INOUT, Status(Driver.DownloadTag(Tag("rtd"))));

            // A refused tag leaves calibrator memory untouched.
            Assert.Empty(Stored());
        }

        [Fact]
        public void UploadNextTag_ProportionalTag_BringsBackBothRuns()
        {
            OpenEmpty();
            Guid task = Download("analog");
            // The AsFound and AsLeft runs use different technicians and times, so the asserts can
            // tell which run fills which field.
            Record(task, TaskResultTypes.AsFound, new float[] { 0, 50, 100 }, new float[] { 4.1f, 12.2f, 20.3f }, "Wang", new DateTime(2024, 5, 6, 7, 8, 9));
            Record(task, TaskResultTypes.AsLeft, new float[] { 0, 50, 100 }, new float[] { 4, 12, 20 }, "Li", new DateTime(2024, 5, 6, 9, 0, 0));

            UploadNextTag tag = UploadOne();

            // A proportional tag reports ResultType 1; the switch test expects 2.
            Assert.Equal(1, tag.ResultType);
            // The tag-level Technician comes from the AsLeft run.
            Assert.Equal(new[] { "PT-101", "SN-PT-101", "Unit 2", "Li" }, new[] { tag.DeviceTag, tag.DeviceSerialNum, tag.LocationInCalibrator, tag.Technician });
            ResultProportional found = tag.AsFound_Proportional;
            // The ranges come from the downloaded tag, not from the recorded points: input 0..100
            // from the pressure URV, output 4..20 from the analog mA range.
            Assert.Equal(new double[] { 0, 100, 4, 20 }, new[] { found.InputLowerRangeValue, found.InputUpperRangeValue, found.OutputLowerRangeValue, found.OutputUpperRangeValue });
            Assert.Equal(new[] { 12, 39, 32 }, new[] { found.InputRangeUnits, found.OutputRangeUnits, found.AmbientTemperatureUnits });
            Assert.Equal(FCIRelationType.FCI_RELTYPE_SQRT, found.Relationship);
            Assert.Equal(3, found.NumberOfTestPoints);
            // Values are compared to 3 decimal places because they were recorded as floats, and
            // 12.2f is not exactly 12.2.
            Assert.Equal(50, found.AdInput[1], 3);
            Assert.Equal(12.2, found.AdOutput[1], 3);
            Assert.Equal(23.5, found.AmbientTemperature, 3);
            Assert.Equal(new[] { 2024, 5, 6, 7, 8, 9 }, new int[] { found.TestDate.Year, found.TestDate.Month, found.TestDate.Day, found.TestDate.Hour, found.TestDate.Minute, found.TestDate.Second });
            Assert.Equal(20, tag.AsLeft_Proportional.AdOutput[2], 3);
            Assert.Equal(9, tag.AsLeft_Proportional.TestDate.Hour);
            // Only one tag had results, so the next call ends the upload.
            Assert.Equal(FCISTATUS.FCI_END_OF_UPLOAD, Status(Driver.UploadNextTag()));
        }

        [Theory]
        [InlineData("switch-no", 50.5f, 45.2f)]
        [InlineData("switch-nc", 45.2f, 50.5f)]
        public void UploadNextTag_SwitchTag_ReadsTripAndResetByContactForm(string kind, float trip, float reset)
        {
            OpenEmpty();
            Guid task = Download(kind);
            // The two recorded inputs, 50.5 and 45.2, come with contact states 1 then 0. For
            // switch-no, trip is 50.5 and reset is 45.2; switch-nc swaps them.
            Record(task, TaskResultTypes.AsFound, new[] { 50.5f, 45.2f }, new float[] { 1, 0 }, "Wang", new DateTime(2024, 5, 6));

            UploadNextTag tag = UploadOne();

            Assert.Equal(2, tag.ResultType);
            Assert.Equal(12, tag.AsFound_Switch.Units);
            Assert.Equal(trip, tag.AsFound_Switch.TripPoint, 3);
            Assert.Equal(reset, tag.AsFound_Switch.ResetPoint, 3);
            Assert.Equal("Wang", tag.Technician);
        }

        [Fact]
        public void StartUploading_WithoutResults_ReportsEmptyMemory()
        {
            OpenEmpty();
            Download("gauge");

            // A downloaded tag with no recorded run gives FCI_MEM_EMPTY, so tags alone are not
            // results to upload.
            Assert.Equal(FCISTATUS.FCI_MEM_EMPTY, Status(Driver.StartUploading()));
        }

        [Fact]
        public void StartUploading_KeepsTheLatestRunOfATag()
        {
            OpenEmpty();
            Guid task = Download("gauge");
            // The run recorded first carries the later test date, day 7 against day 6. Keeping
            // output 51 shows that "latest" means by test time, not by order recorded.
            Record(task, TaskResultTypes.AsFound, new float[] { 50 }, new float[] { 51 }, "Li", new DateTime(2024, 5, 7));
            Record(task, TaskResultTypes.AsFound, new float[] { 50 }, new float[] { 49 }, "Wang", new DateTime(2024, 5, 6));

            UploadNextTag tag = UploadOne();

            Assert.Equal(51, tag.AsFound_Proportional.AdOutput[0], 3);
            Assert.Equal(7, tag.AsFound_Proportional.TestDate.Day);
            // The older AsFound run is dropped, not uploaded as a second tag.
            Assert.Equal(FCISTATUS.FCI_END_OF_UPLOAD, Status(Driver.UploadNextTag()));
        }

        [Fact]
        public void UploadNextTag_MoreThan21Points_ReportsMaxPoints()
        {
            OpenEmpty();
            Guid task = Download("gauge");
            // 22 points, one more than the 21 an upload carries.
            float[] points = Enumerable.Range(0, 22).Select(i => (float)i).ToArray();
            Record(task, TaskResultTypes.AsFound, points, points, "Wang", null);

            Assert.Equal(FCISTATUS.FCI_OK, Status(Driver.StartUploading()));

            UploadNextTag tag = Parse<UploadNextTag>(Driver.UploadNextTag());
            // The tag still comes back, flagged FCI_ERR_MAXPOINTS, with NumberOfTestPoints capped
            // at 21.
            Assert.Equal(FCISTATUS.FCI_ERR_MAXPOINTS, tag.Result);
            Assert.Equal(21, tag.AsFound_Proportional.NumberOfTestPoints);
        }
    }
}
