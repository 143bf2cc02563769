/*
 * Abstract base that adds the pressure series to each DPC2 pressure instrument task.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 压力仪表
    /// </summary>
    public abstract class DIPressureInstrument : DIInstrument
    {
        public DIPressureType PType { get; set; }
    }
}
