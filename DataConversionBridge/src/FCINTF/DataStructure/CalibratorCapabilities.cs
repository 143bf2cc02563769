/*
 * Gives each calibrator capability its own bit, so several can be OR-ed into one mask and tested
 * with a bitwise AND.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public enum CalibratorCapabilities
    {
        /// <summary>
        /// Example: FCI_CAP_ID | FCI_CAP_UPLOAD is 1 + 512 = 513, and 513 &amp; 512 is nonzero, so
        /// the upload bit is set.
        /// </summary>
        FCI_CAP_ID = 1,
        FCI_CAP_CALINFO = 2,
        FCI_CAP_DATESET = 4,
        FCI_CAP_TEMPSTD = 8,
        FCI_CAP_MEMCLEAR = 16,
        FCI_CAP_DOWNLOAD = 32,
        FCI_CAP_DLSETUP = 64,
        FCI_CAP_DLCLEANUP = 128,
        FCI_CAP_TECHNAME = 256,
        FCI_CAP_UPLOAD = 512
    }
}
