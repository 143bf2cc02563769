namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 下载时校验数据类型
    /// </summary>
    internal class ValidateTag : AbsClsResult
    {
    }
}
