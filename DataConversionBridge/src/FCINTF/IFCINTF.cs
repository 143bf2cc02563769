/*
 * Declares calibrator operations that each return a string. Only Open, SetTempStandard and
 * DownloadTag take an argument. Serialize and DeSerialize<T> convert between objects and strings.
 * The interface has no access modifier, so it is internal to its assembly.
 */
namespace DataConversionBridge.FCINTF
{
    interface IFCINTF
    {
        string Open(string value);
        string Close();
        string DriverProperties();
        string Properties();
        string GetId();
        string GetCalDates();
        string SetDateAndTime();
        /// <summary>
        /// Takes the enum itself rather than a string, so callers pass IPTS_68 or ITS_90 (1 or 2).
        /// </summary>
        string SetTempStandard(DataStructure.TempStandard tempStandard);
        string GetTestResultsCount();
        string ClearMemory();
        string ValidateTag();
        string StartDownloading();
        string DownloadTag(string value);
        string FinishDownloading();
        string AbortDownload();
        string StartUploading();
        string UploadNextTag();
        string FinishUploading();
        string AbortUpload();
        string Serialize(object value);
        /// <summary>
        /// Returns T, so the caller picks the target type at the call site, as in
        /// DeSerialize&lt;FCISTATUS&gt;(text).
        /// </summary>
        T DeSerialize<T>(string value);
    }
}
