/*
 * Status codes numbered 0 to 35 with no gaps, grouped by blank lines. FCI_OK is 0, so a comparison
 * with zero picks it out from every other code.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum FCISTATUS
    {
        FCI_OK = 0,
        FCI_FAILED = 1,
        FCI_COMM_ERROR = 2,
        FCI_REVISION_ERROR = 3,
        FCI_CANCELED = 4,
        FCI_NOT_SUPPORTED = 5,
        FCI_ALREADY_OPEN = 6,
        FCI_WRONG_SESSION = 7,
        FCI_WRONG_CALIBRATOR = 8,

        /// <summary>
        /// Codes 9 to 12 cover IN range, units, type and manual, and codes 13 to 16 repeat the same
        /// four for OUT, each 4 higher (9 to 13, 10 to 14).
        /// </summary>
        FCI_ERR_IN_RANGE = 9,
        FCI_ERR_IN_UNITS = 10,
        FCI_ERR_IN_TYPE = 11,
        FCI_ERR_IN_MANUAL = 12,

        FCI_ERR_OUT_RANGE = 13,
        FCI_ERR_OUT_UNITS = 14,
        FCI_ERR_OUT_TYPE = 15,
        FCI_ERR_OUT_MANUAL = 16,

        /// <summary>
        /// Codes 17 to 26 name errors in other single fields of a request, one code each.
        /// </summary>
        FCI_ERR_INOUT = 17,
        FCI_ERR_RELATION = 18,
        FCI_ERR_PROBE = 19,
        FCI_ERR_CJC = 20,
        FCI_ERR_ENUM = 21,
        FCI_ERR_RESOURCE = 22,
        FCI_ERR_TESTPOINT = 23,
        FCI_ERR_TESTTYPE = 24,
        FCI_ERR_POWER = 25,
        FCI_ERR_TAG = 26,

        /// <summary>
        /// Codes 27 to 35 concern memory, upload, download and length or point-count limits.
        /// </summary>
        FCI_MEM_FULL = 27,
        FCI_MEM_EMPTY = 28,
        FCI_MEM_HAS_DATA = 29,
        FCI_END_OF_UPLOAD = 30,
        FCI_ERR_DOWNLOAD = 31,
        FCI_ERR_TAGLENGTH = 32,
        FCI_ERR_SNLENGTH = 33,
        FCI_ERR_MAXPOINTS = 34,
        /// <summary>
        /// FCI_END, 35, is the largest code, so an int above 35 or below 0 cast to FCISTATUS
        /// matches no member.
        /// </summary>
        FCI_END = 35
    }
}
