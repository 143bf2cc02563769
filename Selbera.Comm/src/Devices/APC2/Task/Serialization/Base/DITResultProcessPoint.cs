namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 过程测试结果点: 输入值、输出值
    /// </summary>
    public class DITResultProcessPoint
    {
        public double InputValue { get; set; }

        public double OutputValue { get; set; }
    }
}
