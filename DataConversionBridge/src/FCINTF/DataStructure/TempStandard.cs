/*
 * Two temperature standards numbered 1 and 2; 0 has no member, so an unset value matches neither.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum TempStandard
    {
        IPTS_68 = 1,
        ITS_90 = 2
    }
}
