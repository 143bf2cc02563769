/*
 * Waveform codes 0 to 3, followed by the 250 to 253 block for NOT_USED, NONE, UNKNOWN and SPECIAL
 * that several enums here share.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum FrequencyWaveForms
    {
        WAVEFORM_SQUARE = 0,
        WAVEFORM_SINE = 1,
        WAVEFORM_TRIANGLE = 2,
        WAVEFORM_SAWTOOTH = 3,

        WAVEFORM_NOT_USED = 250,
        WAVEFORM_NONE = 251,
        WAVEFORM_UNKNOWN = 252,
        WAVEFORM_SPECIAL = 253

    }
}
