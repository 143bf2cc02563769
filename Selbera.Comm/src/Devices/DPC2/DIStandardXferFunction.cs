/*
 * Standard transfer function that holds the input and output ranges it maps between.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 标准传递函数: 输入量程到输出量程
    /// </summary>
    public class DIStandardXferFunction : DIXferFunction
    {
        public DITRange InputInfo { get; set; }

        public DITRange OutputInfo { get; set; }
    }
}
