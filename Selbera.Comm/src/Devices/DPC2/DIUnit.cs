namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 单位: 现场总线单位代码; 自定义单位 (2000) 由名称表示
    /// </summary>
    public class DIUnit
    {
        /// <summary>
        /// This is an int here; the HPCTask DIUnit keeps its Id as a ushort.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }

        public DIUnitType UnitType { get; set; }
    }
}
