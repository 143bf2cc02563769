/*
 * Transfer function codes: 0 to 5 for the basic relations, 230 for switch, 231 to 233 for SPECIAL
 * variants, and 250 to 252 with no SPECIAL entry at 253.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum TransferFunctionCodes
    {
        RELATION_LINEAR = 0,
        RELATION_SQRT = 1,
        RELATION_SQRT_3RD_PWR = 2,
        RELATION_SQRT_5TH_PWR = 3,
        RELATION_TABLE = 4,
        RELATION_SQUARE = 5,
        RELATION_SWITCH = 230,

        /// <summary>
        /// Each SPECIAL code is 230 above its base: SQRT 1 to 231, SQRT_3RD_PWR 2 to 232,
        /// SQRT_5TH_PWR 3 to 233.
        /// </summary>
        RELATION_SQRT_SPECIAL = 231,
        RELATION_SQRT_THIRD_SPECIAL = 232,
        RELATION_SQRT_FIFTH_SPECIAL = 233,

        RELATION_NOT_USED = 250,
        RELATION_NONE = 251,
        RELATION_UNKNOWN = 252
    }
}
