using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 变送器的过程测试设置
    /// </summary>
    public class DITTransmitterProcessTestSettings : DITProcessTestSettings
    {
        public double RunningSupplyValue { get; set; }

        public TransmitterWireType WireType { get; set; }
    }
}
