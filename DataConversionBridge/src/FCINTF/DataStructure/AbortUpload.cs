namespace DataConversionBridge.FCINTF.DataStructure
{
    internal class AbortUpload : AbsClsResult
    {
    }
}
