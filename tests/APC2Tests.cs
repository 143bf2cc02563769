/*
 * Exercises the APC2 driver's host operations end to end. Each test sends host JSON through
 * APC2.Entity, parses the JSON answer with Newtonsoft into the matching FCINTF structure, and
 * checks its Result and fields. Calibrator state is arranged and inspected beside the driver:
 * Calibrator and Stored use a second APC2Device link, and the static APC2Device.RecordResult puts
 * a result on a task. Most tests call OpenSerial and then ClearMemory, so counts and Single() see
 * only what the test itself downloads. Forms the driver opens are filled and closed through
 * callbacks given to Dialogs.Answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataConversionBridge.FCINTF.DataStructure;
using Newtonsoft.Json;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Xunit;
using APC2ResultType = Selbera.Comm.Devices.APC2.Task.Types.ResultType;
using APC2UnitType = Selbera.Comm.Devices.APC2.Task.Types.DIUnitType;

namespace DataConversionBridge.Tests
{
    /// <summary>
    /// The APC2 driver as the host calls it (JSON in, JSON out), against the in-memory APC2 calibrator
    /// </summary>
    public class APC2Tests
    {
        /// <summary>
        /// Every call returns the static Entity. Tests such as Close_EndsTheLink expect the effect
        /// of one call, like an opened or closed link, to be seen by the next.
        /// </summary>
        private static APC2 Driver
        {
            get { return APC2.Entity; }
        }

        [Theory]
        [InlineData(3, FCISTATUS.FCI_OK)]       // serial port COM3, link settings in the registry
        [InlineData(-1, FCISTATUS.FCI_FAILED)]  // USB, no calibrator attached
        public void Open_ConnectsOverSerialAndFailsOverUsbWithoutCalibrator(int port, FCISTATUS expected)
        {
            // Settings are written first so the serial row can open. Capabilities and session id
            // are checked only when Open succeeds.
            APC2Helper.Entity.SetRegDataInfo(APC2Helper.Entity.COMGUID, 9600, 3, 1000);

            Open open = Parse<Open>(Driver.Open("{\"PortNumber\":" + port + "}"));

            Assert.Equal(expected, open.Result);
            if (expected == FCISTATUS.FCI_OK)
            {
                // The DPC2 tests expect this same capability value, written there as 545.
                Assert.Equal(0x221, open.Capabilities);
                Assert.Equal(1, open.SessionId);
            }
        }

        [Fact]
        public void Open_SerialWithoutSettings_AsksForThemFirst()
        {
            // The callback is set up before Open because the test expects Open to show
            // DriverPropertiesForm when the freshly generated CLSID has no saved settings. The
            // callback types 38400 and presses ok.
            Dialogs.Answer<DriverPropertiesForm>(form =>
            {
                ((NumericUpDown)Dialogs.Field(form, "baudRate")).Value = 38400;
                Dialogs.Click(form, "ok");
            });

            // A new Guid on every run keeps the CLSID from matching settings saved earlier.
            Open open = Parse<Open>(Driver.Open("{\"CLSID\":\"{" + Guid.NewGuid() + "}\",\"PortNumber\":1}"));

            Assert.Equal(FCISTATUS.FCI_OK, open.Result);
            // The typed baud rate must reach the shared helper.
            Assert.Equal(38400, APC2Helper.Entity.BaudRate);
        }

        [Fact]
        public void Close_EndsTheLink()
        {
            OpenSerial();

            // GetId is expected to fail after Close, which shows the link itself was ended and not
            // only that Close answered.
            Assert.Equal(FCISTATUS.FCI_OK, Parse<Close>(Driver.Close()).Result);
            Assert.Equal(FCISTATUS.FCI_FAILED, Parse<GetId>(Driver.GetId()).Result);
        }

        [Theory]
        [InlineData("ok", 19200, 5, 2000)]
        [InlineData("cancel", 9600, 3, 1000)]
        public void DriverProperties_SavesWhatIsTypedOnOk(string button, int baudRate, int retries, int timeout)
        {
            // Known values (9600, 3, 1000) are saved and loaded into Entity first, so the cancel
            // row can expect exactly these back.
            APC2Helper.Entity.SetRegDataInfo(APC2Helper.Entity.COMGUID, 9600, 3, 1000);
            APC2Helper.Entity.GetRegDataInfo(APC2Helper.Entity.COMGUID);
            // The form always gets 19200, 5 and 2000 and only the button differs. Ok must save the
            // typed values and cancel must keep the earlier ones.
            Dialogs.Answer<DriverPropertiesForm>(form =>
            {
                ((NumericUpDown)Dialogs.Field(form, "baudRate")).Value = 19200;
                ((NumericUpDown)Dialogs.Field(form, "numberOfRetries")).Value = 5;
                ((NumericUpDown)Dialogs.Field(form, "retryTimeout")).Value = 2000;
                Dialogs.Click(form, button);
            });

            // DriverProperties answers FCI_OK for either button.
            Assert.Equal(FCISTATUS.FCI_OK, Parse<DriverProperties>(Driver.DriverProperties()).Result);

            // A fresh helper reads the registry again, so this checks what was persisted and not
            // only what Entity holds in memory.
            APC2Helper saved = new APC2Helper();
            Assert.True(saved.GetRegDataInfo(APC2Helper.Entity.COMGUID));
            Assert.Equal(new[] { baudRate, retries, timeout }, new[] { saved.BaudRate, saved.NumberOfRetries, saved.RetryTimeout });
            Assert.Equal(baudRate, APC2Helper.Entity.BaudRate);
        }

        [Fact]
        public void Properties_ShowsModelSerialAndResultCount()
        {
            OpenSerial();
            // ClearMemory first, so resultCount counts only the two results recorded here.
            Driver.ClearMemory();
            Guid task = Download(Transmitter("PT-100"));
            Record(task, APC2ResultType.AsFound, new DateTime(2025, 5, 6), 0, 4);
            Record(task, APC2ResultType.AsLeft, new DateTime(2025, 5, 7), 0, 4);
            string[] shown = null;
            // The callback reads the text of the four fields before closing the form with ok.
            Dialogs.Answer<PropertiesForm>(form =>
            {
                shown = new[] { "manufacturer", "model", "serialNumber", "resultCount" }.Select(f => Dialogs.Field(form, f).Text).ToArray();
                Dialogs.Click(form, "ok");
            });

            Assert.Equal(FCISTATUS.FCI_OK, Parse<FCINTF.DataStructure.Properties>(Driver.Properties()).Result);
            // resultCount is shown as text: "2" for one AsFound plus one AsLeft result on the same
            // task.
            Assert.Equal(new[] { "Telveria", "APC2", "APC2-210045", "2" }, shown);
        }

        [Theory]
        [InlineData(1, 0, 0, 28)]
        [InlineData(1, 1, 0, 0)]  // a newer release whose version has fewer digits
        public void GetId_ReadsModelAndSerialFromTheCalibrator(int major, int minor, int build, int revision)
        {
            OpenSerial();
            // Firmware.Run is given the device type, the row's firmware version and Driver.GetId.
            // Both versions must produce the same identification.
            GetId id = Parse<GetId>(Firmware.Run(typeof(APC2Device), new Selbera.Comm.Data.Common.iVersion(major, minor, build, revision), Driver.GetId));

            Assert.Equal(FCISTATUS.FCI_OK, id.Result);
            Assert.Equal(new[] { "Telveria", "APC2", "APC2-210045" }, new[] { id.CalManufacturer, id.CalModel, id.CalSerialNum });
        }

        [Fact]
        public void GetCalDates_NextDateIsLastPlusCycle()
        {
            OpenSerial();

            GetCalDates dates = Parse<GetCalDates>(Driver.GetCalDates());

            Assert.Equal(FCISTATUS.FCI_OK, dates.Result);
            // Dates are compared only to the second, through Date. The next date must be exactly
            // one year after the last, at the same time of day.
            Assert.Equal(new DateTime(2024, 3, 15, 9, 30, 0), Date(dates.LastCalDate));
            Assert.Equal(new DateTime(2025, 3, 15, 9, 30, 0), Date(dates.NextCalDate));
        }

        [Fact]
        public void SetDateAndTime_MovesTheCalibratorClockToNow()
        {
            OpenSerial();
            // The clock is first set far back through the second link, so the later check can only
            // pass if SetDateAndTime moved it.
            Calibrator().SetSystemDate(new DateTime(2020, 1, 1));

            Assert.Equal(FCISTATUS.FCI_OK, Parse<SetDateAndTime>(Driver.SetDateAndTime()).Result);

            // Clock is a non-public static property of APC2Device, read here by reflection. One
            // minute either side of now allows for run time.
            DateTime clock = (DateTime)typeof(APC2Device).GetProperty("Clock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.InRange(clock, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        /// <summary>
        /// These operations are expected to answer the same whatever the calibrator holds. Among
        /// them, only SetTempStandard answers FCI_NOT_SUPPORTED.
        /// </summary>
        public static IEnumerable<object[]> FixedAnswers()
        {
            yield return new object[] { "SetTempStandard", FCISTATUS.FCI_NOT_SUPPORTED };
            yield return new object[] { "ValidateTag", FCISTATUS.FCI_OK };
            yield return new object[] { "FinishDownloading", FCISTATUS.FCI_OK };
            yield return new object[] { "AbortDownload", FCISTATUS.FCI_OK };
            yield return new object[] { "AbortUpload", FCISTATUS.FCI_OK };
        }

        [Theory]
        [MemberData(nameof(FixedAnswers))]
        public void FixedAnswerOperations_Answer(string operation, FCISTATUS expected)
        {
            OpenSerial();
            // GetMethod looks the public method up by name and throws if the name is overloaded.
            MethodInfo method = typeof(APC2).GetMethod(operation);

            // Every parameter receives TempStandard.ITS_90, whatever the operation. A
            // parameterless method gets an empty argument array.
            string answer = (string)method.Invoke(Driver, method.GetParameters().Select(p => (object)TempStandard.ITS_90).ToArray());

            // Every answer is parsed as ValidateTag because only Result is compared.
            Assert.Equal(expected, Parse<ValidateTag>(answer).Result);
        }

        [Fact]
        public void GetTestResultsCount_CountsResultsOfAllTasksOverSeveralPages()
        {
            OpenSerial();
            Driver.ClearMemory();
            // Twelve transmitters are downloaded, with results on only the first and the last, so
            // the count must cover the whole task list: 1 + 2 = 3.
            Guid[] tasks = Enumerable.Range(1, 12).Select(i => Download(Transmitter("PT-" + i))).ToArray();
            Record(tasks[0], APC2ResultType.AsFound, new DateTime(2025, 5, 6), 0, 4);
            Record(tasks[11], APC2ResultType.AsFound, new DateTime(2025, 5, 6), 0, 4);
            Record(tasks[11], APC2ResultType.AsLeft, new DateTime(2025, 5, 6), 0, 4);

            GetTestResultsCount count = Parse<GetTestResultsCount>(Driver.GetTestResultsCount());

            Assert.Equal(FCISTATUS.FCI_OK, count.Result);
            Assert.Equal(3, count.Count);
        }

        [Fact]
        public void ClearMemory_DeletesDownloadedTasksAndTheirResults()
        {
            OpenSerial();
            Guid task = Download(Transmitter("PT-1"));
            Download(Gauge("PI-2"));
            Record(task, APC2ResultType.AsFound, new DateTime(2025, 5, 6), 0, 4);

            Assert.Equal(FCISTATUS.FCI_OK, Parse<ClearMemory>(Driver.ClearMemory()).Result);

            // Stored() reads through the second link, so an empty list shows the tasks are gone
            // from the calibrator itself.
            Assert.Empty(Stored());
            Assert.Equal(0, Parse<GetTestResultsCount>(Driver.GetTestResultsCount()).Count);
        }

        [Fact]
        public void StartDownloading_ReportsWhetherTheCalibratorHoldsTasks()
        {
            OpenSerial();
            Driver.ClearMemory();
            // Right after ClearMemory the memory is empty. Once one tag is stored, the answer
            // turns into FCI_MEM_HAS_DATA.
            Assert.Equal(FCISTATUS.FCI_OK, Parse<StartDownloading>(Driver.StartDownloading()).Result);

            Download(Gauge("PI-1"));

            Assert.Equal(FCISTATUS.FCI_MEM_HAS_DATA, Parse<StartDownloading>(Driver.StartDownloading()).Result);
        }

        /// <summary>
        /// Each row holds the host tag JSON, the expected stored class name, the unit id of the
        /// stored input range, and the unit type of the first error segment. A pressure block with
        /// host units 6 is stored as 1141, and a generic block with units 39 as 1211. Gauge and
        /// switch rows expect PRESSURE error units; the other rows expect EL.
        /// </summary>
        public static IEnumerable<object[]> Kinds()
        {
            yield return new object[] { Gauge("PI-1"), "DIPressureDigitalGauge", 1141, APC2UnitType.PRESSURE };
            yield return new object[] { Transmitter("PT-1"), "DIPressureTransmitter", 1141, APC2UnitType.EL };
            yield return new object[] { Switch("PS-1"), "DIPressureSwitch", 1141, APC2UnitType.PRESSURE };
            yield return new object[] { Tag("IP-1", Block(1, 4, 20, 39), Block(5, 3, 15, 6), Points(0, 50, 100)), "DIIPConverter", 1211, APC2UnitType.EL };
            yield return new object[] { Tag("II-1", Block(1, 4, 20, 39), Block(1, 4, 20, 39), Points(0, 100)), "DIIIConverter", 1211, APC2UnitType.EL };
            yield return new object[] { Tag("ZI-1", Block(1, 4, 20, 39), Block(1, 0, 100, 57), Points(0, 100)), "DIValveOpeningMeter", 1211, APC2UnitType.EL };
        }

        [Theory]
        [MemberData(nameof(Kinds))]
        public void DownloadTag_StoresEachKindOnTheCalibrator(string tag, string instrumentClass, int inputUnit, APC2UnitType errorUnit)
        {
            OpenSerial();
            Driver.ClearMemory();

            DownloadTag answer = Parse<DownloadTag>(Driver.DownloadTag(tag));

            Assert.Equal(FCISTATUS.FCI_OK, answer.Result);
            // The ClearMemory at the start makes Single() hold exactly this tag's task.
            DIInstrument stored = Stored().Single();
            Assert.Equal(instrumentClass, stored.GetType().Name);
            // The stored task's name must equal the DeviceTag echoed in the answer.
            Assert.Equal(answer.DeviceTag, stored.Name);
            Assert.Equal(inputUnit, stored.InputRange.Unit.Id);
            Assert.Equal(errorUnit, stored.TError.Errors[0].SegmentInfo.Unit.UnitType);  // the unit of the error segment's limits
            Assert.NotEmpty(stored.TestInfo.ProcessSetting.TestPointList);
        }

        [Theory]
        [InlineData(32)]   // degC input: a temperature instrument, which the APC2 does not calibrate
        [InlineData(250)]  // a unit code the data map does not know
        public void DownloadTag_RefusesWhatItCannotConvert(int inputUnits)
        {
            OpenSerial();
            Driver.ClearMemory();

            // The output block here is the one accepted as the transmitter output in other tests.
            // Only the input unit code varies between rows.
            DownloadTag answer = Parse<DownloadTag>(Driver.DownloadTag(Tag("TT-1", Block(1, 0, 100, inputUnits), Block(1, 4, 20, 39), Points(0, 100))));

            Assert.Equal(FCISTATUS.FCI_ERR_INOUT, answer.Result);
            // Nothing may be stored when a tag is refused.
            Assert.Empty(Stored());
        }

        [Fact]
        public void Upload_ReturnsNewestResultsOfEachTaskInHostCodes()
        {
            OpenSerial();
            Driver.ClearMemory();
            Guid transmitter = Download(Transmitter("PT-101"));
            Guid pressureSwitch = Download(Switch("PS-201"));
            // Two tasks are stored but neither has a result yet, and StartUploading is expected to
            // answer FCI_MEM_EMPTY.
            Assert.Equal(FCISTATUS.FCI_MEM_EMPTY, Parse<StartUploading>(Driver.StartUploading()).Result);

            // Record values come in input/output pairs. This older AsFound has 2 points; the next
            // has 3 (0→4.01, 50→12.05, 100→19.98). The upload must pick the newer one, as the
            // 3-point count, the 12.05 at index 1 and the later test time confirm.
            Record(transmitter, APC2ResultType.AsFound, new DateTime(2025, 5, 1, 8, 0, 0), 0, 3.5f, 100, 21f);
            Record(transmitter, APC2ResultType.AsFound, new DateTime(2025, 5, 6, 10, 15, 30), 0, 4.01f, 50, 12.05f, 100, 19.98f);
            Record(transmitter, APC2ResultType.AsLeft, new DateTime(2025, 5, 6, 11, 0, 0), 0, 4f, 50, 12f, 100, 20f);
            // For a switch, the two values are the trip point, then the reset point.
            Record(pressureSwitch, APC2ResultType.AsFound, new DateTime(2025, 5, 7, 9, 0, 0), 50.5f, 45.25f);

            Assert.Equal(FCISTATUS.FCI_OK, Parse<StartUploading>(Driver.StartUploading()).Result);
            // Two tags are read, then a third call must end the upload. The order of the two is
            // not asserted, so they are found by DeviceTag below.
            UploadNextTag[] tags = { Parse<UploadNextTag>(Driver.UploadNextTag()), Parse<UploadNextTag>(Driver.UploadNextTag()) };
            Assert.Equal(FCISTATUS.FCI_END_OF_UPLOAD, Parse<UploadNextTag>(Driver.UploadNextTag()).Result);
            Assert.Equal(FCISTATUS.FCI_OK, Parse<FinishUploading>(Driver.FinishUploading()).Result);

            UploadNextTag pt = tags.Single(t => t.DeviceTag == "PT-101");
            Assert.Equal(FCISTATUS.FCI_OK, pt.Result);
            Assert.Equal(1, pt.ResultType);
            // APC2 echoes the LocationInCalibrator the tag was sent with. The technician reported
            // is the one Record assigns to AsLeft results.
            Assert.Equal(new[] { "SN-PT-101", "Plant/PT-101", "Wang Fang" }, new[] { pt.DeviceSerialNum, pt.LocationInCalibrator, pt.Technician });
            ResultProportional found = pt.AsFound_Proportional;
            // Input and output units come back as the host codes sent in the tag blocks (6 and
            // 39). Ambient temperature units are reported as 32.
            Assert.Equal(new[] { 6, 39, 32, 3 }, new[] { found.InputRangeUnits, found.OutputRangeUnits, found.AmbientTemperatureUnits, found.NumberOfTestPoints });
            // RelType 0 in the tag comes back as FCI_RELTYPE_LINEAR.
            Assert.Equal(FCIRelationType.FCI_RELTYPE_LINEAR, found.Relationship);
            Assert.Equal(new double[] { 0, 50, 100 }, found.AdInput.Take(3).ToArray());
            // 12.05 was recorded as a float, so only four decimals are compared.
            Assert.Equal(12.05, found.AdOutput[1], 4);
            Assert.Equal(23.5, found.AmbientTemperature);
            Assert.Equal(new DateTime(2025, 5, 6, 10, 15, 30), Date(found.TestDate));
            Assert.Equal(12.0, pt.AsLeft_Proportional.AdOutput[1]);
            Assert.Equal(new DateTime(2025, 5, 6, 11, 0, 0), Date(pt.AsLeft_Proportional.TestDate));

            UploadNextTag ps = tags.Single(t => t.DeviceTag == "PS-201");
            Assert.Equal(FCISTATUS.FCI_OK, ps.Result);
            // ResultType 1 marks the proportional transmitter and 2 marks the switch.
            Assert.Equal(2, ps.ResultType);
            ResultSwitch contact = ps.AsFound_Switch;
            // Units is the host code of the switch's input block. ResetTested is expected as 1
            // since a reset point was recorded.
            Assert.Equal(new[] { 6, 1 }, new[] { (int)contact.Units, contact.ResetTested });
            Assert.Equal(new[] { 50.5f, 45.25f }, new[] { contact.TripPoint, contact.ResetPoint });
            Assert.Equal(new DateTime(2025, 5, 7, 9, 0, 0), Date(contact.TestDate));
        }

        [Fact]
        public void UploadNextTag_MoreThan21PointsReportsMaxPoints()
        {
            OpenSerial();
            Driver.ClearMemory();
            Guid task = Download(Transmitter("PT-22"));
            // 44 floats make 22 input/output pairs, one more than the 21 the answer can carry.
            Record(task, APC2ResultType.AsFound, new DateTime(2025, 5, 6), Enumerable.Range(0, 44).Select(i => (float)i).ToArray());
            Driver.StartUploading();

            UploadNextTag tag = Parse<UploadNextTag>(Driver.UploadNextTag());

            // The answer still carries data, cut to 21 points, with FCI_ERR_MAXPOINTS as its
            // result.
            Assert.Equal(FCISTATUS.FCI_ERR_MAXPOINTS, tag.Result);
            Assert.Equal(21, tag.AsFound_Proportional.NumberOfTestPoints);
        }

        /// <summary>
        /// Saves 9600 baud, 3 retries and a 1000 timeout under COMGUID, then opens serial port 3.
        /// Success is asserted so later steps never run on a failed link.
        /// </summary>
        private static void OpenSerial()
        {
            APC2Helper.Entity.SetRegDataInfo(APC2Helper.Entity.COMGUID, 9600, 3, 1000);
            Assert.Equal(FCISTATUS.FCI_OK, Parse<Open>(Driver.Open("{\"PortNumber\":3}")).Result);
        }

        private static T Parse<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        private static DateTime Date(SystemTime time)
        {
            // Builds the DateTime down to the second only; test dates are compared that far.
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        /// <summary>
        /// The calibrator's memory, as a second link to it sees it
        /// </summary>
        private static APC2Device Calibrator()
        {
            // Opens a separate device object on COM9 at 9600 baud, 8 data bits, one stop bit, no
            // parity. Each call opens a new one.
            APC2Device device = new APC2Device("COM9", 9600, 8, StopBits.One, Parity.None);
            device.Open();
            return device;
        }

        private static List<DIInstrument> Stored()
        {
            APC2Device device = Calibrator();
            // Headers are queried with the filter {4: "2"} and the arguments 0 and 100. Each
            // header's ID is then read back as a full DIInstrument through the same device.
            return device.GetQueryTaskHeader(new Dictionary<int, string> { { 4, "2" } }, 0, 100).Result
                .Select(h => device.GetTaskInstrument(h.ID.ToString()).Result).ToList();
        }

        private static Guid Download(string tag)
        {
            Assert.Equal(FCISTATUS.FCI_OK, Parse<DownloadTag>(Driver.DownloadTag(tag)).Result);
            // The new task is taken as the last one listed, so this relies on the header query
            // listing tasks in download order.
            return Stored().Last().ID;
        }

        /// <summary>
        /// A technician calibrates the task on the calibrator at 23.5 degC
        /// </summary>
        private static void Record(Guid task, APC2ResultType type, DateTime executed, params float[] values)
        {
            // AsFound results get one technician name and all other results another, so an upload
            // shows whose result was reported. 23.5 is the ambient temperature, and 1001 is passed
            // alongside it.
            APC2Device.RecordResult(task, type, type == APC2ResultType.AsFound ? "Li Wei" : "Wang Fang", executed, 23.5, 1001, values);
        }

        private static string Gauge(string name)
        {
            // A pressure block in, a {DevType 0} output and five points; this is stored as
            // DIPressureDigitalGauge.
            return Tag(name, Block(5, 0, 100, 6), new { DevType = 0 }, Points(0, 25, 50, 75, 100));
        }

        private static string Transmitter(string name)
        {
            // Pressure 0..100 with units 6 in, generic 4..20 with units 39 out, and three points.
            return Tag(name, Block(5, 0, 100, 6), Block(1, 4, 20, 39), Points(0, 50, 100));
        }

        private static string Switch(string name)
        {
            // An output of DevType 9 with a Switch block makes a switch tag. Its test is a
            // SwitchTest (trip set point 50, tolerance 1, reset deadband 5) instead of test
            // points.
            return Tag(name, Block(5, 0, 100, 6), new { DevType = 9, Switch = new { TripDirection = 1, Form = 0, ContactType = 0 } },
                new { SwitchTest = new { TripSetPoint = 50f, TripTolerance = 1f, ResetDeadband = 5f } });
        }

        private static string Tag(string name, object input, object output, object test)
        {
            // Serial and location are derived from the name, so uploads can be checked against
            // "SN-" + name and "Plant/" + name. RelType 0 is used for every tag.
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

        /// <summary>
        /// A generic (1) or pressure (5) block. The host fills the FCI block union, so the generic and pressure views
        /// carry the same range and units; a pressure block is gauge pressure.
        /// </summary>
        private static object Block(int devType, float lrv, float urv, int units)
        {
            // PressureType is 1 only when devType is 5, and 0 for a generic block.
            return new
            {
                DevType = devType,
                GenericData = new { LRV = lrv, URV = urv, Units = units },
                PressureData = new { LRV = lrv, URV = urv, Units = units, PressureType = devType == 5 ? 1 : 0 }
            };
        }

        private static object Points(params float[] percents)
        {
            // NumTestPoints is taken from the array length, so count and points always agree. The
            // error limit is 0.25 for every tag.
            return new { Test = new { NumTestPoints = percents.Length, TestPoint = percents, MaxErrorLimit = 0.25f } };
        }
    }
}
