/*
 * PROPORTIONAL 1 and SWITCH 2 have the same numbers as FCITestType, so casting between the two
 * keeps the member.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum ResultType
    {
        PROPORTIONAL = 1,
        SWITCH = 2
    }
}
