/*
 * Temperature transmitter task, recording traditional or HART output and the HART process
 * variable.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 温度变送器
    /// </summary>
    public class DITemperatureTransmitter : DITemperatureInstrument
    {
        public TransmitterType TransmitterType { get; set; }

        public HARTProcessType HartProcessType { get; set; }
    }
}
