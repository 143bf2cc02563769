/*
 * Instrument categories stored as ushort; text keys are read back by
 * EnumDescription.GetEnumDescription, and codes do not follow declaration order.
 */
namespace Selbera.Comm.Devices.HPCTask
{
    public enum InstrumentCategory : ushort
    {
        /// <summary>
        /// Unkown has no description attribute, so GetEnumDescription returns the name itself.
        /// </summary>
        Unkown = 0,
        [EnumDescription("HPC_Task_Instrument_Signal")]
        Signal = 1,
        [EnumDescription("HPC_Task_Instrument_PressureDialGauge")]
        PressureDialGauge = 0xb,
        [EnumDescription("HPC_Task_Instrument_DigitalPressureGauge")]
        PressureDigitalGauge = 0xc,
        [EnumDescription("HPC_Task_Instrument_PressureTransmitter")]
        PressureTransmitter = 0xd,
        [EnumDescription("HPC_Task_Instrument_PressureSwitch")]
        PressureSwitch = 0xe,
        [EnumDescription("HPC_Task_Instrument_IPConverter")]
        IPConverter = 0xf,
        /// <summary>
        /// AmpereMeter is 2, though it is declared after the 0xb to 0xf gauge codes; the value, not
        /// the position, decides the code.
        /// </summary>
        [EnumDescription("HPC_Task_Instrument_AmpereMeter")]
        AmpereMeter = 2,
        [EnumDescription("HPC_Task_Instrument_VirtualInstrument")]
        VirtualInstrument = 0x65,
        [EnumDescription("HPC_Task_Instrument_ValveOpeningMeter")]
        ValveOpeningMeter = 0x10
    }
}
