/*
 * A range that also records its pressure type, using the PressureType from the common data
 * namespace.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 压力量程
    /// </summary>
    public class DIPressureRange : DITRange
    {
        public PressureType PType { get; set; }
    }
}
