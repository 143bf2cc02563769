/*
 * Models the outcome of a device command as a success flag and an error code, which ToString
 * prints together; the generic subclass adds a typed Result payload.
 */
namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 设备指令的应答
    /// </summary>
    public class iResponse
    {
        public bool IsCorrect { get; set; }

        public int ErrorCode { get; set; }

        public override string ToString()
        {
            return string.Format("IsCorrect: {0}, ErrorCode: {1}", IsCorrect, ErrorCode);
        }
    }

    /// <summary>
    /// 带返回数据的应答
    /// </summary>
    public class iResponse<T> : iResponse
    {
        public T Result { get; set; }
    }
}
