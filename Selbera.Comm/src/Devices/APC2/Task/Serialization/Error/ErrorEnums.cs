namespace Selbera.Comm.Devices.APC2.Task.Serialization.Error
{
    /// <summary>
    /// 误差计算方式
    /// </summary>
    public enum ErrorCalType
    {
        INPUT_OUTPUT,
        OUTPUT
    }

    /// <summary>
    /// 误差的分母: 量程或输出
    /// </summary>
    public enum ErrorDivideType
    {
        SPAN,
        OUTPUT
    }

    public enum ErrorType
    {
        ERROR
    }
}
