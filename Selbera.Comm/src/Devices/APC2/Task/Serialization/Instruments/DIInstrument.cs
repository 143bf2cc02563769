/*
 * Holds the data of one instrument task on the calibrator as plain settable properties. It is the
 * abstract base for the pressure-class and current-converter task classes. Nothing here checks the
 * values or links them to each other, and each subclass adds only its own type-specific fields.
 */
using System;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.Search;
using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 仪表(任务): 校验仪上的一个被校仪表
    /// </summary>
    public abstract class DIInstrument
    {
        public Guid ID { get; set; }

        public string Name { get; set; }

        public string SN { get; set; }

        public string Note { get; set; }

        public string Owner { get; set; }

        public string Location { get; set; }

        public string Model { get; set; }

        public CreationFlag CreationFlag { get; set; }

        public DateTime CreateTime { get; set; }

        public DateTime UpdateTime { get; set; }

        public Guid GroupID { get; set; }

        public int ResultCount { get; set; }

        /// <summary>
        /// SearchKey is a separate object whose five strings are set on their own, so changing
        /// Name, SN, Note, Owner or Location here does not update it.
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
