/*
 * Pressure transmitter task, adding whether it is ordinary or HART and which HART calibration
 * process applies.
 */
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 压力变送器
    /// </summary>
    public class DIPressureTransmitter : DIPressureInstrument
    {
        public TransmitterType TransmitterType { get; set; }

        public HARTProcessType HartProcessType { get; set; }
    }
}
