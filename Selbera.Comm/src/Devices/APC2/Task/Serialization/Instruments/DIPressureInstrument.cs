/*
 * Abstract base that adds the pressure type (gauge, absolute or differential) to every
 * pressure-class instrument task.
 */
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 压力类仪表
    /// </summary>
    public abstract class DIPressureInstrument : DIInstrument
    {
        public DIPressureType PType { get; set; }
    }
}
