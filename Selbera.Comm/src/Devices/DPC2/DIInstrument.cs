/*
 * Abstract base holding one calibration task's instrument data for the DPC2 device: identity,
 * creation mode, folder, ranges, transfer function, allowed error and test settings. Subclasses
 * add the fields for pressure, temperature, flow and switch instruments.
 */
using System;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 仪表(校验任务)
    /// </summary>
    public abstract class DIInstrument
    {
        public Guid ID { get; set; }

        public string Name { get; set; }

        public string SN { get; set; }

        public string Note { get; set; }

        public string Owner { get; set; }

        /// <summary>
        /// 安装位置
        /// </summary>
        public string Location { get; set; }

        public string Model { get; set; }

        public CreationFlag CreationFlag { get; set; }

        public DateTime CreateTime { get; set; }

        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 所在文件夹, 根目录为 Guid.Empty
        /// </summary>
        public Guid GroupID { get; set; }

        public int ResultCount { get; set; }

        /// <summary>
        /// This key joins its five strings when it is constructed and cannot change afterwards, so
        /// it must be rebuilt whenever Name, SN, Owner, Location or Note changes.
        /// </summary>
        public DITaskFuzzySearchKey SearchKey { get; set; }

        public InstrumentCategory Category { get; set; }

        public DITRange InputRange { get; set; }

        public DITRange OutputRange { get; set; }

        public DIXferFunction XferFunction { get; set; }

        public DITError TError { get; set; }

        public DITTestInfo TestInfo { get; set; }
    }
}
