/*
 * Relation codes with the same numbers as the matching RELATION_ members of TransferFunctionCodes:
 * 0, 1, 4 and 230.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum FCIRelationType
    {
        FCI_RELTYPE_LINEAR = 0,
        FCI_RELTYPE_SQRT = 1,
        FCI_RELTYPE_TABLE = 4,
        FCI_RELTYPE_SWITCH = 230
    }
}
