namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 校验数据信息类型
    /// </summary>
    public abstract class AbsClsResult
    {
        /// <summary>
        /// 处理结果
        /// </summary>
        public FCISTATUS Result { get; set; }
    }
}
