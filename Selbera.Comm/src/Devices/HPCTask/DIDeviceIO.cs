/*
 * One input or output of an instrument: float range ends and a unit, filled by the constructor but
 * settable afterwards.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// 仪表的输入或输出: 量程和单位
    /// </summary>
    public class DIDeviceIO
    {
        public DIDeviceIO(IOType ioType, float lrv, float urv, int decimals, DIUnit unit, PressureType pressureType)
        {
            LRV = lrv;
            URV = urv;
            Unit = unit;
        }

        public float LRV { get; set; }

        public float URV { get; set; }

        public DIUnit Unit { get; set; }
    }
}
