/*
 * Unit with a ushort Id, narrower than the int Id of the DPC2 unit.
 */
namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// 单位: 现场总线单位代码、名称和类型
    /// </summary>
    public class DIUnit
    {
        public ushort Id { get; set; }

        public string Name { get; set; }

        public DIUnitType UnitType { get; set; }
    }
}
