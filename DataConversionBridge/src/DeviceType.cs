/*
 * Enumerates device kinds with implicit values counting up from 0 in the order written, so
 * inserting a member shifts the numbers of every member after it.
 */
namespace DataConversionBridge
{
    public enum DeviceType
    {
        /// <summary>
        /// None comes first, so default(DeviceType) and a cast from 0 both give None.
        /// </summary>
        None,
        PressureDigitalGauge,
        PressureSwitch,
        IPConverter,       
        ValveOpeningMeter,
        IIConverter,
        PressureTransducer,
        PressureTransmitter,
        LoopTransmitter,
        SignalIsolator,
        LimitSwitch,
        TemperatureIndicator,
        TemperatureTransmitter,
        TemperatureSwitch,
        InstantaneousFlowmeter,
        VortexFlowmeter
    }
}
