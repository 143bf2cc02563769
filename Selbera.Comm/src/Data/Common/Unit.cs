using System;
using System.Collections.Generic;
using System.Linq;

namespace Selbera.Comm.Data.Common
{
    /// <summary>
    /// 单位: 现场总线单位代码及其名称
    /// </summary>
    public class Unit
    {
        private static readonly List<Unit> units = new List<Unit>
        {
            new Unit(1000, "K"),
            new Unit(1001, "°C", "degC"),
            new Unit(1002, "°F", "degF"),
            new Unit(1003, "°R", "degR"),
            new Unit(1077, "Hz"),
            new Unit(1130, "Pa"),
            new Unit(1132, "MPa"),
            new Unit(1133, "kPa"),
            new Unit(1137, "bar"),
            new Unit(1138, "mbar"),
            new Unit(1139, "torr"),
            new Unit(1140, "atm"),
            new Unit(1141, "psi"),
            new Unit(1144, "g/cm²", "g/cm2"),
            new Unit(1145, "kg/cm²", "kg/cm2"),
            new Unit(1148, "inH₂O", "inH2O"),
            new Unit(1151, "mmH₂O", "mmH2O"),
            new Unit(1154, "ftH₂O", "ftH2O"),
            new Unit(1156, "inHg"),
            new Unit(1158, "mmHg"),
            new Unit(1209, "A"),
            new Unit(1211, "mA"),
            new Unit(1240, "V"),
            new Unit(1243, "mV"),
            new Unit(1281, "Ω", "ohm"),
            new Unit(1284, "kΩ", "kohm"),
            new Unit(1342, "%"),
            new Unit(1347, "m³/s", "m3/s"),
            new Unit(1349, "m³/h", "m3/h"),
            new Unit(1351, "L/s"),
            new Unit(1352, "L/min"),
            new Unit(1357, "ft³/min", "ft3/min"),
            new Unit(1363, "gal/min")
        };

        private Unit(int value, params string[] names)
        {
            Value = value;
            Names = names.ToList();
        }

        /// <summary>
        /// 单位代码
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// 单位名称, 第一个为显示名称
        /// </summary>
        public List<string> Names { get; private set; }

        public string Display
        {
            get { return Names[0]; }
        }

        public static Unit Parse(int value)
        {
            Unit unit = units.FirstOrDefault(u => u.Value == value);
            if (unit == null)
            {
                throw new FormatException(string.Format("Unknown unit code: {0}", value));
            }
            return unit;
        }

        public static Unit Parse(string name)
        {
            Unit unit = units.FirstOrDefault(u => u.Names.Contains(name));
            if (unit == null)
            {
                throw new FormatException(string.Format("Unknown unit name: {0}", name));
            }
            return unit;
        }
    }
}
