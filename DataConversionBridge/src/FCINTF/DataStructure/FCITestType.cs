/*
 * Two test kinds numbered 1 and 2, the same values as ResultType's PROPORTIONAL and SWITCH.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum FCITestType
    {
        FCI_TYPE_PROPORTIONAL = 1,
        FCI_TYPE_SWITCH = 2
    }
}
