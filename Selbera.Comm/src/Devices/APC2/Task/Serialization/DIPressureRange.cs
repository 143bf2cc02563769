using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 压力量程
    /// </summary>
    public class DIPressureRange : DITRange
    {
        public PressureType PType { get; set; }
    }
}
