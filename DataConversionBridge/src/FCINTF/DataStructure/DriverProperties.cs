namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 获取驱动属性
    /// </summary>
    internal class DriverProperties : AbsClsResult
    {
    }
}
