/*
 * Exercises the DPC2 driver's host operations end to end. Host JSON goes in through DPC2.Entity,
 * the JSON answer is parsed into FCINTF structures and checked, and the calibrator's memory is
 * arranged and inspected through a second DPC2Device link and the static DPC2Device.RecordResult.
 * Beyond the operations shared with APC2, it covers folders, DeleteTag, the one-result-per-call
 * UploadNextResult, and tasks made on the calibrator itself, which ClearMemory keeps and
 * GetFolderTags lists. A folder entered with EnterFolder stays current across calls until
 * FinishDownloading or AbortDownload, and paged listings keep their position between repeated
 * identical requests. A stored task is named to the host by its Guid in LocationInCalibrator.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataConversionBridge.FCINTF.DataStructure;
using Newtonsoft.Json;
using Selbera.Comm.Devices.DPC2;
using Xunit;
using DPC2ResultType = Selbera.Comm.Devices.DPC2.ResultType;

namespace DataConversionBridge.Tests
{
    /// <summary>
    /// The DPC2 driver as the host calls it (JSON in, JSON out), against the in-memory DPC2 calibrator
    /// </summary>
    public class DPC2Tests
    {
        /// <summary>
        /// Each call returns the static Entity. Folder, upload and paging positions set by one call
        /// are expected to hold for the next.
        /// </summary>
        private static DPC2 Driver
        {
            get { return DPC2.Entity; }
        }

        [Theory]
        [InlineData(3, FCISTATUS.FCI_OK)]       // serial port COM3, link settings in the registry
        [InlineData(-1, FCISTATUS.FCI_FAILED)]  // USB, no calibrator attached
        public void Open_ConnectsOverSerialAndFailsOverUsbWithoutCalibrator(int port, FCISTATUS expected)
        {
            // Settings go to the registry first so the serial row can open. Capabilities and
            // session id are checked only on success.
            DPC2Helper.Entity.SetRegDataInfo(DPC2Helper.Entity.COMGUID, 9600, 3, 1000);

            Open open = Parse<Open>(Driver.Open("{\"PortNumber\":" + port + "}"));

            Assert.Equal(expected, open.Result);
            if (expected == FCISTATUS.FCI_OK)
            {
                // This is the same value the APC2 tests write as 0x221.
                Assert.Equal(545, open.Capabilities);
                Assert.Equal(1, open.SessionId);
            }
        }

        [Fact]
        public void Open_SerialWithoutSettings_AsksForThemFirst()
        {
            // Registered before Open, which the test expects to show DPC2DriverPropertiesForm
            // because the fresh CLSID has no saved settings. The callback types 38400 and clicks
            // ok.
            Dialogs.Answer<DPC2DriverPropertiesForm>(form =>
            {
                ((NumericUpDown)Dialogs.Field(form, "baudRate")).Value = 38400;
                Dialogs.Click(form, "ok");
            });

            Open open = Parse<Open>(Driver.Open("{\"CLSID\":\"{" + Guid.NewGuid() + "}\",\"PortNumber\":1}"));

            Assert.Equal(FCISTATUS.FCI_OK, open.Result);
            // The typed baud rate must reach the shared helper.
            Assert.Equal(38400, DPC2Helper.Entity.BaudRate);
        }

        [Fact]
        public void Close_EndsTheLink()
        {
            OpenSerial();

            Assert.Equal(FCISTATUS.FCI_OK, Parse<Close>(Driver.Close()).Result);
            // A failing GetId after Close shows the link itself is down.
            Assert.Equal(FCISTATUS.FCI_FAILED, Parse<GetId>(Driver.GetId()).Result);
        }

        [Fact]
        public void DriverProperties_SavesWhatIsTypedForDPC2()
        {
            // Known settings are saved and loaded into Entity before the form opens.
            DPC2Helper.Entity.SetRegDataInfo(DPC2Helper.Entity.COMGUID, 9600, 3, 1000);
            DPC2Helper.Entity.GetRegDataInfo(DPC2Helper.Entity.COMGUID);
            // The form gets 19200, 5 and 2000 and is confirmed with ok.
            Dialogs.Answer<DPC2DriverPropertiesForm>(form =>
            {
                ((NumericUpDown)Dialogs.Field(form, "baudRate")).Value = 19200;
                ((NumericUpDown)Dialogs.Field(form, "numberOfRetries")).Value = 5;
                ((NumericUpDown)Dialogs.Field(form, "retryTimeout")).Value = 2000;
                Dialogs.Click(form, "ok");
            });

            Assert.Equal(FCISTATUS.FCI_OK, Parse<DriverProperties>(Driver.DriverProperties()).Result);

            // A new helper reads the registry afresh, proving the values were persisted and not
            // only held by Entity.
            DPC2Helper saved = new DPC2Helper();
            Assert.True(saved.GetRegDataInfo(DPC2Helper.Entity.COMGUID));
            Assert.Equal(new[] { 19200, 5, 2000 }, new[] { saved.BaudRate, saved.NumberOfRetries, saved.RetryTimeout });
            Assert.Equal(19200, DPC2Helper.Entity.BaudRate);
        }

        [Fact]
        public void Properties_ShowsModelSerialAndResultCount()
        {
            OpenSerial();
            // ClearMemory first, so resultCount sees only this task's two results, shown as the
            // text "2".
            Driver.ClearMemory();
            Guid task = Download(Transmitter("PT-100"));
            Record(task, DPC2ResultType.AsFound, new DateTime(2025, 5, 6), 0, 4);
            Record(task, DPC2ResultType.AsLeft, new DateTime(2025, 5, 7), 0, 4);
            string[] shown = null;
            Dialogs.Answer<DPC2PropertiesForm>(form =>
            {
                shown = new[] { "manufacturer", "model", "serialNumber", "resultCount" }.Select(f => Dialogs.Field(form, f).Text).ToArray();
                Dialogs.Click(form, "ok");
            });

            Assert.Equal(FCISTATUS.FCI_OK, Parse<FCINTF.DataStructure.Properties>(Driver.Properties()).Result);
            Assert.Equal(new[] { "Telveria", "DPC2", "DPC2-300127", "2" }, shown);
        }

        [Fact]
        public void GetId_ReadsModelAndSerialFromTheCalibrator()
        {
            OpenSerial();

            GetId id = Parse<GetId>(Driver.GetId());

            Assert.Equal(FCISTATUS.FCI_OK, id.Result);
            // Manufacturer, model and serial are read from the calibrator; model and serial differ
            // from the APC2 ones.
            Assert.Equal(new[] { "Telveria", "DPC2", "DPC2-300127" }, new[] { id.CalManufacturer, id.CalModel, id.CalSerialNum });
        }

        [Fact]
        public void SetDateAndTime_MovesTheCalibratorClockToNow()
        {
            OpenSerial();
            // The clock is first set far back through the second link, so only SetDateAndTime can
            // bring it near now.
            Calibrator().SetSystemDate(new DateTime(2020, 1, 1));

            Assert.Equal(FCISTATUS.FCI_OK, Parse<SetDateAndTime>(Driver.SetDateAndTime()).Result);

            // Reads DPC2Device's non-public static Clock by reflection and allows a minute either
            // side of now.
            DateTime clock = (DateTime)typeof(DPC2Device).GetProperty("Clock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.InRange(clock, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        /// <summary>
        /// Here GetCalDates is a fixed FCI_OK answer. FinishDownloading and AbortDownload are not
        /// listed because they leave the current folder, which EndOfDownload_LeavesTheFolder
        /// checks.
        /// </summary>
        [Theory]
        [InlineData("GetCalDates", FCISTATUS.FCI_OK)]
        [InlineData("SetTempStandard", FCISTATUS.FCI_NOT_SUPPORTED)]
        [InlineData("ValidateTag", FCISTATUS.FCI_OK)]
        [InlineData("AbortUpload", FCISTATUS.FCI_OK)]
        public void FixedAnswerOperations_Answer(string operation, FCISTATUS expected)
        {
            OpenSerial();
            // GetMethod throws if a name is overloaded, so each listed operation must have a
            // single public method.
            MethodInfo method = typeof(DPC2).GetMethod(operation);

            // Each parameter receives TempStandard.ITS_90; parameterless operations get an empty
            // array.
            string answer = (string)method.Invoke(Driver, method.GetParameters().Select(p => (object)TempStandard.ITS_90).ToArray());

            // Parsed as ValidateTag because only Result is compared.
            Assert.Equal(expected, Parse<ValidateTag>(answer).Result);
        }

        [Fact]
        public void GetTestResultsCount_CountsResultsOfAllTasksOverSeveralPages()
        {
            OpenSerial();
            Driver.ClearMemory();
            // Twelve tasks with results on only the first and last, so 1 + 2 = 3 results must be
            // found across the whole list.
            Guid[] tasks = Enumerable.Range(1, 12).Select(i => Download(Transmitter("PT-" + i))).ToArray();
            Record(tasks[0], DPC2ResultType.AsFound, new DateTime(2025, 5, 6), 0, 4);
            Record(tasks[11], DPC2ResultType.AsFound, new DateTime(2025, 5, 6), 0, 4);
            Record(tasks[11], DPC2ResultType.AsLeft, new DateTime(2025, 5, 6), 0, 4);

            GetTestResultsCount count = Parse<GetTestResultsCount>(Driver.GetTestResultsCount());

            Assert.Equal(FCISTATUS.FCI_OK, count.Result);
            Assert.Equal(3, count.Count);
        }

        [Fact]
        public void ClearMemory_DeletesDownloadedTasksOnly()
        {
            OpenSerial();
            Guid task = Download(Transmitter("PT-1"));
            Download(Gauge("PI-2"));
            Record(task, DPC2ResultType.AsFound, new DateTime(2025, 5, 6), 0, 4);
            // A task made on the calibrator from a file, outside any folder, which ClearMemory
            // must leave in place.
            Guid local = AddLocalTask("LOCAL-1", Guid.Empty);

            Assert.Equal(FCISTATUS.FCI_OK, Parse<ClearMemory>(Driver.ClearMemory()).Result);

            // Stored() is expected to be empty even though the local task is still present, so its
            // header filter does not pick that task up.
            Assert.Empty(Stored());
            Assert.Equal(0, Parse<GetTestResultsCount>(Driver.GetTestResultsCount()).Count);
            // Deleting the local task must succeed, which shows it survived ClearMemory. This also
            // removes it before later tests.
            Assert.True(Calibrator().DeleteTask(local.ToString()).IsCorrect);
        }

        [Fact]
        public void StartDownloading_ReportsWhetherTheCalibratorHoldsTasks()
        {
            OpenSerial();
            Driver.ClearMemory();
            // Empty memory answers FCI_OK; after one stored tag the answer is FCI_MEM_HAS_DATA.
            Assert.Equal(FCISTATUS.FCI_OK, Parse<StartDownloading>(Driver.StartDownloading()).Result);

            Download(Gauge("PI-1"));

            Assert.Equal(FCISTATUS.FCI_MEM_HAS_DATA, Parse<StartDownloading>(Driver.StartDownloading()).Result);
        }

        /// <summary>
        /// Rows hold the tag JSON, the class name, the category, the stored input unit id and, for
        /// temperature instruments, the sensor name. The stored id follows the input block's host
        /// units: 6→1141, 39→1211, 32→1001, 38→1077, 19→2000. The kind follows the pair of blocks:
        /// a switch output with the mA input gives DILimitSwitch, with a pressure input
        /// DIPressureSwitch, and with an Rtd or Tc input DITemperatureSwitch.
        /// </summary>
        public static IEnumerable<object[]> Kinds()
        {
            // One generic block with units 39, shared as input or output by several rows.
            object mA = Generic(4, 20, 39);
            yield return new object[] { Gauge("PI-1"), "DIPressureDigitalGauge", InstrumentCategory.PressureDigitalGauge, 1141, null };
            yield return new object[] { Switch("PS-1", Pressure(0, 100, 6)), "DIPressureSwitch", InstrumentCategory.PressureSwitch, 1141, null };
            yield return new object[] { Tag("IP-1", mA, Pressure(3, 15, 6), Points(0, 50, 100)), "DIIPConverter", InstrumentCategory.IPConverter, 1211, null };
            yield return new object[] { Transmitter("PT-1"), "DIPressureTransmitter", InstrumentCategory.Transmitter, 1141, null };
            yield return new object[] { Tag("SI-1", mA, Generic(1, 5, 58), Points(0, 100)), "DISignalIsolator", InstrumentCategory.SignalIsolator, 1211, null };
            yield return new object[] { Tag("LT-1", mA, mA, Points(0, 100)), "DILoopTransmitter", InstrumentCategory.LoopTransmitter, 1211, null };
            yield return new object[] { Switch("LS-1", mA), "DILimitSwitch", InstrumentCategory.LimitSwitch, 1211, null };
            // Rtd blocks are stored with sensor Pt100(385) and Tc blocks with TC-K. Both the
            // source device types (2, 3) and the measured ones (6) are used.
            yield return new object[] { Tag("TI-1", Rtd(2), Rtd(6), Points(0, 100)), "DITemperatureIndicator", InstrumentCategory.TemperatureIndicator, 1001, "Pt100(385)" };
            yield return new object[] { Tag("TT-1", Rtd(2), mA, Points(0, 100)), "DITemperatureTransmitter", InstrumentCategory.TemperatureTransmitter, 1001, "Pt100(385)" };
            yield return new object[] { Tag("TT-2", Tc(3), mA, Points(0, 100)), "DITemperatureTransmitter", InstrumentCategory.TemperatureTransmitter, 1001, "TC-K" };
            yield return new object[] { Switch("TS-1", Rtd(2)), "DITemperatureSwitch", InstrumentCategory.TemperatureSwitch, 1001, "Pt100(385)" };
            yield return new object[] { Switch("TS-2", Tc(3)), "DITemperatureSwitch", InstrumentCategory.TemperatureSwitch, 1001, "TC-K" };
            // A frequency block (DevType 4, units 38) in and a generic block with units 19 out
            // give an instantaneous flowmeter.
            yield return new object[] { Tag("FI-1", new { DevType = 4, FrequencyData = new { LRV = 0f, URV = 1000f, Units = 38 } }, Generic(0, 50, 19), Points(0, 100)),
                "DIInstantaneousFlowmeter", InstrumentCategory.InstantaneousFlowmeter, 1077, null };
            // Generic units 19 in and units 39 out are stored as DITurbineFlowmeter with input
            // unit 2000.
            yield return new object[] { Vortex("FT-1"), "DITurbineFlowmeter", InstrumentCategory.TurbineFlowmeter, 2000, null };
        }

        [Theory]
        [MemberData(nameof(Kinds))]
        public void DownloadTag_StoresEachKindOnTheCalibrator(string tag, string instrumentClass, InstrumentCategory category, int inputUnit, string sensor)
        {
            OpenSerial();
            Driver.ClearMemory();

            DownloadTag answer = Parse<DownloadTag>(Driver.DownloadTag(tag));

            Assert.Equal(FCISTATUS.FCI_OK, answer.Result);
            DIInstrument stored = Stored().Single();
            // The answer reports the task's Guid as LocationInCalibrator; DeleteTag and uploads
            // use that Guid later.
            Assert.Equal(stored.ID.ToString(), answer.LocationInCalibrator);
            // GroupID must be Guid.Empty because no folder was entered.
            Assert.Equal(new object[] { instrumentClass, category, answer.DeviceTag, inputUnit, Guid.Empty },
                new object[] { stored.GetType().Name, stored.Category, stored.Name, stored.InputRange.Unit.Id, stored.GroupID });
            // The as-cast gives null for non-temperature instruments, matching the null sensor in
            // those rows.
            Assert.Equal(sensor, (stored as DITemperatureInstrument)?.TSensorName);
            Assert.NotEmpty(stored.TestInfo.ProcessSetting.TestPointList);
        }

        [Fact]
        public void DownloadTag_RefusesATemperatureToPressureTag()
        {
            OpenSerial();
            Driver.ClearMemory();

            // A generic block in units 32 feeding a generic block in units 6 must be refused with
            // FCI_ERR_INOUT.
            DownloadTag answer = Parse<DownloadTag>(Driver.DownloadTag(Tag("XX-1", Generic(0, 100, 32), Generic(0, 100, 6), Points(0, 100))));

            Assert.Equal(FCISTATUS.FCI_ERR_INOUT, answer.Result);
            Assert.Empty(Stored());
        }

        [Fact]
        public void DeleteTag_DeletesTheTaskItNames()
        {
            OpenSerial();
            Driver.ClearMemory();
            string location = Download(Gauge("PI-1")).ToString();
            // Tasks are addressed by their Guid in LocationInCalibrator.
            string request = JsonConvert.SerializeObject(new { LocationInCalibrator = location });

            Assert.Equal(FCISTATUS.FCI_OK, Parse<DeleteTag>(Driver.DeleteTag(request)).Result);
            Assert.Empty(Stored());
            // A second delete of the same task is expected to fail because it no longer exists.
            Assert.Equal(FCISTATUS.FCI_FAILED, Parse<DeleteTag>(Driver.DeleteTag(request)).Result);
        }

        [Fact]
        public void Folders_AddFindEnterDownloadAndDelete()
        {
            OpenSerial();
            Driver.ClearMemory();
            // A new Guid in the name keeps it unique, so GetFolder's lookup by name and parent can
            // only find this folder.
            string name = "Area " + Guid.NewGuid();
            string request = JsonConvert.SerializeObject(new { FolderName = name, ParentId = "" });

            AddFolder added = Parse<AddFolder>(Driver.AddFolder(request));
            Assert.Equal(FCISTATUS.FCI_OK, added.Result);
            // GetFolder with the same name and parent must return the location AddFolder gave.
            Assert.Equal(added.LocationInCalibrator, Parse<AddFolder>(Driver.GetFolder(request)).LocationInCalibrator);

            string folder = JsonConvert.SerializeObject(new { LocationInCalibrator = added.LocationInCalibrator });
            // EnterFolder's answer is read through the DeleteTag shape for its Result only.
            Assert.Equal(FCISTATUS.FCI_OK, Parse<DeleteTag>(Driver.EnterFolder(folder)).Result);
            Guid task = Download(Gauge("PI-7"));
            // FinishDownloading leaves the folder, so later downloads no longer land in it.
            Driver.FinishDownloading();
            // The downloaded task carries the folder's id as its GroupID.
            Assert.Equal(added.LocationInCalibrator, Stored().Single().GroupID.ToString());
            // A folder that still holds a task must not be deletable.
            Assert.Equal(FCISTATUS.FCI_FAILED, Parse<DeleteTag>(Driver.DeleteFolder(folder)).Result);

            Driver.DeleteTag(JsonConvert.SerializeObject(new { LocationInCalibrator = task.ToString() }));
            Assert.Equal(FCISTATUS.FCI_OK, Parse<DeleteTag>(Driver.DeleteFolder(folder)).Result);
            // Once the folder is deleted, GetFolder finds nothing and answers an empty location.
            Assert.Equal("", Parse<AddFolder>(Driver.GetFolder(request)).LocationInCalibrator);
        }

        [Theory]
        [InlineData("FinishDownloading")]
        [InlineData("AbortDownload")]
        public void EndOfDownload_LeavesTheFolder(string operation)
        {
            OpenSerial();
            Driver.ClearMemory();
            // A new root folder is entered first, so each operation has a folder to leave.
            Driver.EnterFolder(JsonConvert.SerializeObject(new { LocationInCalibrator = NewFolder("") }));

            // Both operations take no arguments, so Invoke gets null.
            string answer = (string)typeof(DPC2).GetMethod(operation).Invoke(Driver, null);

            Assert.Equal(FCISTATUS.FCI_OK, Parse<FinishDownloading>(answer).Result);
            Download(Gauge("PI-8"));
            // The next download must land outside any folder.
            Assert.Equal(Guid.Empty, Stored().Single().GroupID);
        }

        [Fact]
        public void GetSubFolder_PagesBySizeToTheEnd()
        {
            OpenSerial();
            // There is no ClearMemory here, so folders from other tests may exist under the root;
            // the root check below therefore uses Contains.
            string parent = NewFolder("");
            string[] children = { NewFolder(parent), NewFolder(parent), NewFolder(parent) };
            // Size 2 with three children: sending the same request twice yields 2 then 1, with the
            // last call marked FCI_END_OF_UPLOAD.
            string request = JsonConvert.SerializeObject(new { ParentId = parent, Size = 2 });

            GetSubFolder first = Parse<GetSubFolder>(Driver.GetSubFolder(request));
            GetSubFolder last = Parse<GetSubFolder>(Driver.GetSubFolder(request));

            Assert.Equal(new[] { FCISTATUS.FCI_OK, FCISTATUS.FCI_END_OF_UPLOAD }, new[] { first.Result, last.Result });
            Assert.Equal(new[] { 2, 1 }, new[] { first.Count, last.Count });
            // Children come back in creation order, and each names parent as its ParentId.
            Assert.Equal(children, first.Subs.Concat(last.Subs).Select(f => f.Id));
            Assert.All(first.Subs.Concat(last.Subs), f => Assert.Equal(parent, f.ParentId));
            // Size 1000 lists the root in one page. A root folder reports its ParentId as the
            // empty Guid's string, not as an empty string.
            GetSubFolder root = Parse<GetSubFolder>(Driver.GetSubFolder(JsonConvert.SerializeObject(new { ParentId = "", Size = 1000 })));
            Assert.Contains(root.Subs, f => f.Id == parent && f.ParentId == Guid.Empty.ToString());
        }

        [Fact]
        public void GetFolderTags_PagesTheCalibratorsOwnTasksBySizeToTheEnd()
        {
            OpenSerial();
            Driver.ClearMemory();
            string folder = NewFolder("");
            // Three local tasks go in the folder, plus one downloaded tag below; only the local
            // ones are expected in the listing.
            Guid[] local = { AddLocalTask("LOCAL-1", new Guid(folder)), AddLocalTask("LOCAL-2", new Guid(folder)), AddLocalTask("LOCAL-3", new Guid(folder)) };
            Driver.EnterFolder(JsonConvert.SerializeObject(new { LocationInCalibrator = folder }));
            Download(Gauge("PI-9"));
            // Leaves the folder, so later downloads go to the root.
            Driver.FinishDownloading();
            string request = JsonConvert.SerializeObject(new { ParentId = folder, Size = 2 });

            GetFolderTags first = Parse<GetFolderTags>(Driver.GetFolderTags(request));
            GetFolderTags last = Parse<GetFolderTags>(Driver.GetFolderTags(request));

            Assert.Equal(new[] { FCISTATUS.FCI_OK, FCISTATUS.FCI_END_OF_UPLOAD }, new[] { first.Result, last.Result });
            FCI_TAG[] tags = first.Subs.Concat(last.Subs).ToArray();
            // The two pages must hold exactly the three local task ids in creation order; the
            // downloaded PI-9 is not among them.
            Assert.Equal(local.Select(t => t.ToString()), tags.Select(t => t.Id));
            // A listed tag carries the task's name, its serial and the folder as ParentId.
            Assert.Equal(new[] { "LOCAL-1", "SN-LOCAL-1", folder }, new[] { tags[0].Name, tags[0].Sn, tags[0].ParentId });
            // Removes the local tasks, which ClearMemory leaves in place.
            Assert.All(local, t => Calibrator().DeleteTask(t.ToString()));
        }

        [Fact]
        public void Upload_ReturnsNewestResultsOfEachTaskInHostCodes()
        {
            OpenSerial();
            Driver.ClearMemory();
            Guid transmitter = Download(Transmitter("PT-101"));
            Guid pressureSwitch = Download(Switch("PS-201", Pressure(0, 100, 6)));
            // Stored tasks that have no results yet give FCI_MEM_EMPTY.
            Assert.Equal(FCISTATUS.FCI_MEM_EMPTY, Parse<StartUploading>(Driver.StartUploading()).Result);

            // Values are input/output pairs. The older AsFound has 2 points and the newer 3, and
            // the upload must report the newer.
            Record(transmitter, DPC2ResultType.AsFound, new DateTime(2025, 5, 1, 8, 0, 0), 0, 3.5f, 100, 21f);
            Record(transmitter, DPC2ResultType.AsFound, new DateTime(2025, 5, 6, 10, 15, 30), 0, 4.01f, 50, 12.05f, 100, 19.98f);
            Record(transmitter, DPC2ResultType.AsLeft, new DateTime(2025, 5, 6, 11, 0, 0), 0, 4f, 50, 12f, 100, 20f);
            // Switch values are the trip point, then the reset point.
            Record(pressureSwitch, DPC2ResultType.AsFound, new DateTime(2025, 5, 7, 9, 0, 0), 50.5f, 45.25f);

            Assert.Equal(FCISTATUS.FCI_OK, Parse<StartUploading>(Driver.StartUploading()).Result);
            // Two tags, then end of upload. Their order is not asserted, so they are picked by
            // DeviceTag.
            UploadNextTag[] tags = { Parse<UploadNextTag>(Driver.UploadNextTag()), Parse<UploadNextTag>(Driver.UploadNextTag()) };
            Assert.Equal(FCISTATUS.FCI_END_OF_UPLOAD, Parse<UploadNextTag>(Driver.UploadNextTag()).Result);
            Assert.Equal(FCISTATUS.FCI_OK, Parse<FinishUploading>(Driver.FinishUploading()).Result);

            UploadNextTag pt = tags.Single(t => t.DeviceTag == "PT-101");
            Assert.Equal(FCISTATUS.FCI_OK, pt.Result);
            Assert.Equal(1, pt.ResultType);
            // LocationInCalibrator here is the task's Guid, not the location sent in the tag. The
            // technician is the one Record gives AsLeft results.
            Assert.Equal(new[] { "SN-PT-101", transmitter.ToString(), "Wang Fang" }, new[] { pt.DeviceSerialNum, pt.LocationInCalibrator, pt.Technician });
            ResultProportional found = pt.AsFound_Proportional;
            // Host units come back as sent (6 and 39), and ambient units as 32 alongside the 23.5
            // that Record passed.
            Assert.Equal(new[] { 6, 39, 32, 3 }, new[] { found.InputRangeUnits, found.OutputRangeUnits, found.AmbientTemperatureUnits, found.NumberOfTestPoints });
            Assert.Equal(FCIRelationType.FCI_RELTYPE_LINEAR, found.Relationship);
            Assert.Equal(new double[] { 0, 50, 100 }, found.AdInput.Take(3).ToArray());
            // 12.05 was recorded as a float, so four decimals are compared.
            Assert.Equal(12.05, found.AdOutput[1], 4);
            Assert.Equal(23.5, found.AmbientTemperature);
            Assert.Equal(new DateTime(2025, 5, 6, 10, 15, 30), Date(found.TestDate));
            Assert.Equal(12.0, pt.AsLeft_Proportional.AdOutput[1]);
            Assert.Equal(new DateTime(2025, 5, 6, 11, 0, 0), Date(pt.AsLeft_Proportional.TestDate));

            UploadNextTag ps = tags.Single(t => t.DeviceTag == "PS-201");
            Assert.Equal(FCISTATUS.FCI_OK, ps.Result);
            Assert.Equal(2, ps.ResultType);
            ResultSwitch contact = ps.AsFound_Switch;
            // Units is the host code of the switch input. ResetTested is 1 since a reset point was
            // recorded.
            Assert.Equal(new[] { 6, 1 }, new[] { (int)contact.Units, contact.ResetTested });
            Assert.Equal(new[] { 50.5f, 45.25f }, new[] { contact.TripPoint, contact.ResetPoint });
            Assert.Equal(new DateTime(2025, 5, 7, 9, 0, 0), Date(contact.TestDate));
        }

        [Fact]
        public void UploadNextResult_ReturnsOneResultPerCallToTheEnd()
        {
            OpenSerial();
            Driver.ClearMemory();
            Guid flowmeter = Download(Vortex("FT-301"));
            Guid limitSwitch = Download(Switch("LS-401", Generic(4, 20, 39)));
            // Each flowmeter result has two pairs, at 10 and 40; the limit switch gets one AsLeft
            // trip/reset result.
            Record(flowmeter, DPC2ResultType.AsFound, new DateTime(2025, 6, 1, 9, 0, 0), 10, 7.2f, 40, 16.1f);
            Record(flowmeter, DPC2ResultType.AsLeft, new DateTime(2025, 6, 1, 9, 30, 0), 10, 7.2f, 40, 16f);
            Record(limitSwitch, DPC2ResultType.AsLeft, new DateTime(2025, 6, 2, 8, 0, 0), 12.5f, 11.75f);
            Driver.StartUploading();

            // Each call returns one result, so the flowmeter's AsFound and AsLeft come back as two
            // separate entries.
            UploadNextTag[] results = { Parse<UploadNextTag>(Driver.UploadNextResult()), Parse<UploadNextTag>(Driver.UploadNextResult()), Parse<UploadNextTag>(Driver.UploadNextResult()) };

            Assert.Equal(FCISTATUS.FCI_END_OF_UPLOAD, Parse<UploadNextTag>(Driver.UploadNextResult()).Result);
            Assert.All(results, r => Assert.Equal(FCISTATUS.FCI_OK, r.Result));
            // The flowmeter's two entries are expected before the limit switch's.
            Assert.Equal(new[] { "FT-301", "FT-301", "LS-401" }, results.Select(r => r.DeviceTag));
            // The first entry holds the AsLeft result: its technician, 2 AsLeft points and 0
            // AsFound points. The second holds the AsFound result, so each entry fills only its
            // own side.
            Assert.Equal(new[] { "Wang Fang", "Li Wei" }, results.Take(2).Select(r => r.Technician));
            Assert.Equal(new[] { 0, 2 }, new[] { results[0].AsFound_Proportional.NumberOfTestPoints, results[0].AsLeft_Proportional.NumberOfTestPoints });
            // The AsLeft units are the Vortex blocks' host codes, 19 in and 39 out.
            Assert.Equal(new[] { 19, 39 }, new[] { results[0].AsLeft_Proportional.InputRangeUnits, results[0].AsLeft_Proportional.OutputRangeUnits });
            // 16.1 is the AsFound output at 40, which is index 1.
            Assert.Equal(16.1, results[1].AsFound_Proportional.AdOutput[1], 4);
            Assert.Equal(2, results[2].ResultType);
            // The limit switch result is a switch (type 2) and fills the AsLeft side with trip
            // 12.5 and reset 11.75.
            Assert.Equal(new[] { 12.5f, 11.75f }, new[] { results[2].AsLeft_Switch.TripPoint, results[2].AsLeft_Switch.ResetPoint });
        }

        /// <summary>
        /// Saves 9600 baud, 3 retries and a 1000 timeout, then opens serial port 3 and asserts
        /// success.
        /// </summary>
        private static void OpenSerial()
        {
            DPC2Helper.Entity.SetRegDataInfo(DPC2Helper.Entity.COMGUID, 9600, 3, 1000);
            Assert.Equal(FCISTATUS.FCI_OK, Parse<Open>(Driver.Open("{\"PortNumber\":3}")).Result);
        }

        private static T Parse<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        private static DateTime Date(SystemTime time)
        {
            // Down to the second only; test dates are compared that far.
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        /// <summary>
        /// The calibrator's memory, as a second link to it sees it
        /// </summary>
        private static DPC2Device Calibrator()
        {
            // A separate DPC2Device on COM9 at 9600 baud, 8 data bits, one stop bit, no parity,
            // opened anew on each call.
            DPC2Device device = new DPC2Device("COM9", 9600, 8, StopBits.One, Parity.None);
            device.Open();
            return device;
        }

        private static List<DIInstrument> Stored()
        {
            DPC2Device device = Calibrator();
            // Filters headers with {4: "2"}, passes 0 and 100, and reads each header's full
            // DIInstrument through the same device.
            return device.GetQueryTaskHeader(new Dictionary<int, string> { { 4, "2" } }, 0, 100).Result
                .Select(h => device.GetTaskInstrument(h.ID.ToString()).Result).ToList();
        }

        private static Guid Download(string tag)
        {
            Assert.Equal(FCISTATUS.FCI_OK, Parse<DownloadTag>(Driver.DownloadTag(tag)).Result);
            // The new task is taken as the last one listed.
            return Stored().Last().ID;
        }

        private static string NewFolder(string parent)
        {
            // Creates a folder with a unique name under parent, which is empty for the root, and
            // returns the location AddFolder reports.
            return Parse<AddFolder>(Driver.AddFolder(JsonConvert.SerializeObject(new { FolderName = "F " + Guid.NewGuid(), ParentId = parent }))).LocationInCalibrator;
        }

        /// <summary>
        /// A task made on the calibrator itself from a file, in the given folder
        /// </summary>
        private static Guid AddLocalTask(string name, Guid folder)
        {
            // Added straight through the device, not the driver, with CreationFlag.LocalFile and
            // the given GroupID. Guid.Empty puts the task at the root.
            DIInstrument task = new DIPressureDigitalGauge { ID = Guid.NewGuid(), Name = name, SN = "SN-" + name, GroupID = folder, CreationFlag = CreationFlag.LocalFile };
            Assert.True(Calibrator().AddTaskInstrument(task).IsCorrect);
            return task.ID;
        }

        /// <summary>
        /// A technician calibrates the task on the calibrator at 23.5 degC
        /// </summary>
        private static void Record(Guid task, DPC2ResultType type, DateTime executed, params float[] values)
        {
            // AsFound results get one technician name and all others another. Values are
            // input/output pairs or, for a switch, the trip point and then the reset point.
            DPC2Device.RecordResult(task, type, type == DPC2ResultType.AsFound ? "Li Wei" : "Wang Fang", executed, 23.5, 1001, values);
        }

        private static string Gauge(string name)
        {
            // Pressure 0..100 in units 6 both in and out, with five points.
            return Tag(name, Pressure(0, 100, 6), Pressure(0, 100, 6), Points(0, 25, 50, 75, 100));
        }

        private static string Transmitter(string name)
        {
            // Pressure in, generic 4..20 with units 39 out, and three points.
            return Tag(name, Pressure(0, 100, 6), Generic(4, 20, 39), Points(0, 50, 100));
        }

        private static string Vortex(string name)
        {
            // Generic 0..50 with units 19 in and 4..20 with units 39 out; this is stored as
            // DITurbineFlowmeter.
            return Tag(name, Generic(0, 50, 19), Generic(4, 20, 39), Points(0, 50, 100));
        }

        private static string Switch(string name, object input)
        {
            // The input block decides which switch kind is stored. Output DevType 9 carries the
            // switch settings, and the SwitchTest adds a ramp time of 30 to the APC2 test fields.
            return Tag(name, input, new { DevType = 9, Switch = new { TripDirection = 0, Form = 0, ContactType = 0 } },
                new { SwitchTest = new { TripSetPoint = 50f, TripTolerance = 1f, ResetDeadband = 5f, RampTime = 30f } });
        }

        private static string Tag(string name, object input, object output, object test)
        {
            // Serial and location are derived from the name; the DPC2 answer replaces the location
            // with the task Guid.
            return JsonConvert.SerializeObject(new
            {
                DeviceTag = name,
                DeviceSerialNum = "SN-" + name,
                LocationInCalibrator = "Plant/" + name,
                InputDef = input,
                OutputDef = output,
                RelationDef = new { RelType = 0 },
                TestDef = test
            });
        }

        private static object Generic(float lrv, float urv, int units)
        {
            // DevType 1 with only the generic view filled.
            return new { DevType = 1, GenericData = new { LRV = lrv, URV = urv, Units = units } };
        }

        /// <summary>
        /// A gauge pressure block. The host fills the FCI block union, so the generic view carries the same range and units.
        /// </summary>
        private static object Pressure(float lrv, float urv, int units)
        {
            // One object serves both views, so they can never differ.
            object range = new { LRV = lrv, URV = urv, Units = units, PressureType = 1 };
            return new { DevType = 5, GenericData = range, PressureData = range };
        }

        /// <summary>
        /// A Pt100 3-wire source (2) or measured (6) block, 0..150 degC
        /// </summary>
        private static object Rtd(int devType)
        {
            // Both RTD views get the same object, so either view carries the same probe, wiring
            // and range.
            object rtd = new { ProbeType = 12, NumWires = 3, LRV = 0f, URV = 150f, Units = 32 };
            return new { DevType = devType, TempRtdData = rtd, TempMeasRtdData = rtd };
        }

        /// <summary>
        /// A type K source (3) or measured (7) block, 0..600 degC, internal cold junction
        /// </summary>
        private static object Tc(int devType)
        {
            // Both thermocouple views get the same object, so either view carries the same probe,
            // cold junction setting and range.
            object tc = new { ProbeType = 137, CJC = 1, LRV = 0f, URV = 600f, Units = 32 };
            return new { DevType = devType, TempTcData = tc, TempMeasTcData = tc };
        }

        private static object Points(params float[] percents)
        {
            // NumTestPoints follows the array length, so count and points always agree.
            return new { Test = new { NumTestPoints = percents.Length, TestPoint = percents, MaxErrorLimit = 0.25f } };
        }
    }
}
