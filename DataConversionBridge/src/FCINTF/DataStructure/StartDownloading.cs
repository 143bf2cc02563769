namespace DataConversionBridge.FCINTF.DataStructure
{
    // 方法: 每次一个下载标签
    internal class StartDownloading : AbsClsResult
    {
    }
}
