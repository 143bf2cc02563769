namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 设置日期
    /// </summary>
    internal class SetDateAndTime : AbsClsResult
    {
    }
}
