/*
 * Members carry fixed numbers; Switch is 16, not 2, so the values are not contiguous.
 */
namespace Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction
{
    /// <summary>
    /// 传递函数类型
    /// </summary>
    public enum XferFunType
    {
        Linear = 0,
        SquareRoot = 1,
        Switch = 16
    }
}
