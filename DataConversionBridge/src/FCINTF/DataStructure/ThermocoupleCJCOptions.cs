/*
 * CJC options INTERNAL, EXTERNAL and MANUAL as 1 to 3, plus the shared 250 to 253 block.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum ThermocoupleCJCOptions
    {
        TC_CJC_INTERNAL = 1,
        TC_CJC_EXTERNAL = 2,
        TC_CJC_MANUAL = 3,

        TC_CJC_NOT_USED = 250,
        TC_CJC_NONE = 251,
        TC_CJC_UNKNOWN = 252,
        TC_CJC_SPECIAL = 253
    }
}
