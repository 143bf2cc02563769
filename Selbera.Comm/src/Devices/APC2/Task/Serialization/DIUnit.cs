using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 单位: 现场总线单位代码、名称、类别
    /// </summary>
    public class DIUnit
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public DIUnitType UnitType { get; set; }
    }
}
