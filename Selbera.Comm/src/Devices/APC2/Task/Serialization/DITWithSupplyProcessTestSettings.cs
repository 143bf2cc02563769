using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 需要供电的仪表的过程测试设置
    /// </summary>
    public class DITWithSupplyProcessTestSettings : DITProcessTestSettings
    {
        public SupplyType RunningSupplyType { get; set; }

        public bool ESourceLoopPower { get; set; }

        public double RunningSupplyValue { get; set; }
    }
}
