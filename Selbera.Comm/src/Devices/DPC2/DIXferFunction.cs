/*
 * Abstract transfer function base; FunType names the kind of function.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 传递函数
    /// </summary>
    public abstract class DIXferFunction
    {
        public XferFunType FunType { get; set; }
    }
}
