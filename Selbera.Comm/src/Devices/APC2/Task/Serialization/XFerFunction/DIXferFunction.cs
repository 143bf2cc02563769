/*
 * Abstract base of transfer functions; FunType records which kind an instance is.
 */
namespace Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction
{
    /// <summary>
    /// 传递函数
    /// </summary>
    public abstract class DIXferFunction
    {
        public XferFunType FunType { get; set; }
    }
}
