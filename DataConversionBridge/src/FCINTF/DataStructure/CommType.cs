/*
 * Two communication kinds numbered from 1, so 0 matches neither.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum CommType
    {
        NONE = 1,
        HART = 2
    }
}
