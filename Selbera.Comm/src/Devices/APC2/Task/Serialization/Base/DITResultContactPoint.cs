using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 触点测试结果点: 动作状态、动作值
    /// </summary>
    public class DITResultContactPoint
    {
        public DISwitchStatus SwStatus { get; set; }

        public float ActionValue { get; set; }
    }
}
