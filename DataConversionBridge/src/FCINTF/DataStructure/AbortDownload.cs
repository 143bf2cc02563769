namespace DataConversionBridge.FCINTF.DataStructure
{
    internal class AbortDownload : AbsClsResult
    {
    }
}
