/*
 * Instrument task data for the HPC task device: a base class with the shared fields and five
 * subclasses, one per instrument kind. Each subclass constructor passes the common arguments to
 * the base constructor and then sets Category to its own kind, so right after construction
 * Category always matches the class. All properties have public setters, so later code can still
 * change any of them, Category included.
 */
using System;

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// 任务仪表
    /// </summary>
    public class DIInstrument
    {
        /// <summary>
        /// This constructor is protected, so instances come only through the subclasses even though
        /// the class is not abstract. It stores arguments under different property names: name in
        /// DeviceName, serialNo in SN, deviceLocalCalibrator in Location, description in Notes, and
        /// xferFun in XferFunType.
        /// </summary>
        protected DIInstrument(Guid id, TaskCreationFlags flags, string name, string serialNo, string deviceLocalCalibrator, string description,
            float tolerance, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFun)
        {
            Id = id;
            Flags = flags;
            DeviceName = name;
            SN = serialNo;
            Location = deviceLocalCalibrator;
            Notes = description;
            InputInfo = inputInfo;
            OutputInfo = outputInfo;
            CreateTime = createTime;
            UpdateTime = updateTime;
            XferFunType = xferFun;
        }

        public Guid Id { get; set; }

        public TaskCreationFlags Flags { get; set; }

        /// <summary>
        /// Not a constructor argument; each subclass assigns it after the base constructor has run.
        /// </summary>
        public InstrumentCategory Category { get; set; }

        public string DeviceName { get; set; }

        public string SN { get; set; }

        public string Location { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// DIDeviceIO is a class, so InputInfo and OutputInfo refer to the objects passed in, and
        /// later changes to those objects show here.
        /// </summary>
        public DIDeviceIO InputInfo { get; set; }

        public DIDeviceIO OutputInfo { get; set; }

        /// <summary>
        /// CreateTime and UpdateTime are stored as given; nothing here refreshes UpdateTime.
        /// </summary>
        public DateTime CreateTime { get; set; }

        public DateTime UpdateTime { get; set; }

        public XferFunTypes XferFunType { get; set; }
    }

    /// <summary>
    /// 数字压力表
    /// </summary>
    public class DIInstrumentPressureDigitialGauge : DIInstrument
    {
        /// <summary>
        /// Passes the shared arguments to the base, then marks the task as a digital pressure
        /// gauge.
        /// </summary>
        public DIInstrumentPressureDigitialGauge(Guid id, TaskCreationFlags flags, string name, string serialNo, string deviceLocalCalibrator, string description,
            float tolerance, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFun,
            int statisCounter, ProcessMode processMode, float[] calPoints, DIPressureType pressureType, ushort repeatNumber, float repeatTolerance)
            : base(id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance, inputInfo, outputInfo, createTime, updateTime, xferFun)
        {
            Category = InstrumentCategory.PressureDigitalGauge;
        }
    }

    /// <summary>
    /// 压力变送器
    /// </summary>
    public class DIInstrumentPressureTransmitter : DIInstrument
    {
        /// <summary>
        /// Makes the same base call, then marks the task as a pressure transmitter.
        /// </summary>
        public DIInstrumentPressureTransmitter(Guid id, TaskCreationFlags flags, string name, string serialNo, string deviceLocalCalibrator, string description,
            float tolerance, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFun,
            int statisCounter, ProcessMode processMode, float[] calPoints, DIPressureType pressureType, TransmitterTypes outputType, TransmitterProcessTypes processType)
            : base(id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance, inputInfo, outputInfo, createTime, updateTime, xferFun)
        {
            Category = InstrumentCategory.PressureTransmitter;
        }
    }

    /// <summary>
    /// 压力开关
    /// </summary>
    public class DIInstrumentPressureSwitch : DIInstrument
    {
        /// <summary>
        /// Besides setting Category, this constructor also keeps the switch type in SwitchType.
        /// </summary>
        public DIInstrumentPressureSwitch(Guid id, TaskCreationFlags flags, string name, string serialNo, string deviceLocalCalibrator, string description,
            float tolerance, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFun,
            int statisCounter, ProcessMode processMode, float[] calPoints, DIPressureType pressureType, float tripSetPoint, SwitchType switchType)
            : base(id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance, inputInfo, outputInfo, createTime, updateTime, xferFun)
        {
            Category = InstrumentCategory.PressureSwitch;
            SwitchType = switchType;
        }

        /// <summary>
        /// Set from the constructor's switchType argument and settable afterwards.
        /// </summary>
        public SwitchType SwitchType { get; set; }
    }

    /// <summary>
    /// 电气转换器(I/P)
    /// </summary>
    public class DIInstrumentIPConverter : DIInstrument
    {
        /// <summary>
        /// Makes the same base call, then marks the task as an I/P converter.
        /// </summary>
        public DIInstrumentIPConverter(Guid id, TaskCreationFlags flags, string name, string serialNo, string deviceLocalCalibrator, string description,
            float tolerance, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFun,
            int statisCounter, ProcessMode processMode, float[] calPoints, DIPressureType pressureType)
            : base(id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance, inputInfo, outputInfo, createTime, updateTime, xferFun)
        {
            Category = InstrumentCategory.IPConverter;
        }
    }

    /// <summary>
    /// 阀位表
    /// </summary>
    public class DIInstrumentValveOpening : DIInstrument
    {
        /// <summary>
        /// Takes a shorter list than the other subclasses, with no statisCounter or processMode,
        /// before making the same base call.
        /// </summary>
        public DIInstrumentValveOpening(Guid id, TaskCreationFlags flags, string name, string serialNo, string deviceLocalCalibrator, string description,
            float tolerance, DIDeviceIO inputInfo, DIDeviceIO outputInfo, DateTime createTime, DateTime updateTime, XferFunTypes xferFun,
            float[] calPoints, DIPressureType pressureType)
            : base(id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance, inputInfo, outputInfo, createTime, updateTime, xferFun)
        {
            Category = InstrumentCategory.ValveOpeningMeter;
        }
    }
}
