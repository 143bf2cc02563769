/*
 * Pressure transmitter task, recording traditional or HART output and the HART process variable
 * used.
 */
namespace Selbera.Comm.Devices.DPC2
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
