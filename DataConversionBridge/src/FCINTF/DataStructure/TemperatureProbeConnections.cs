/*
 * Probe connection kinds 1 and 2 plus the shared 250 to 253 block; 0 has no name.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum TemperatureProbeConnections
    {
        // Connections allows devices
        CNCT_SINGLE = 1,
        CNCT_DIFFERENTIAL = 2,

        CNCT_NOT_USED = 250,
        CNCT_NONE = 251,
        CNCT_UNKNOWN = 252,
        CNCT_SPECIAL = 253
    }
}
