/*
 * Holds the shared group id, the fixed decimal count and the unit-code classification used by
 * every instrument creator.
 */
using Selbera.Comm.Devices.DPC2;

namespace DataConversionBridge
{
    public partial class ConvertDPC2Device
    {
        /// <summary>
        /// Static state set by Get326Instrumnet and read by CreateBaseDIInstrumentTask, so it is
        /// shared by all calls.
        /// </summary>
        public static string groupId = string.Empty;

        public static string GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
            }
        }

        /// <summary>
        /// Every test point is built with this fixed count of 4 decimals.
        /// </summary>
        private static int GetDecimal()
        {
            return 4;
        }

        // Unit type of a unit code
        private static DIUnitType GetUnitType(ushort unitID)
        {
            // The first matching range wins: 1135 gives Pressure, 1211 gives Current, 1350 gives
            // Flux, and 2000, the Id the Unit-based GetDITRange assigns, gives Percent. Codes
            // outside every listed range, and 1588, give None.
            if (unitID >= 1000 && unitID <= 1003)
                return DIUnitType.Temperature;
            if (unitID >= 1130 && unitID <= 1158)
                return DIUnitType.Pressure;
            if (unitID >= 33024 && unitID <= 33279)
                return DIUnitType.Pressure;
            if (unitID >= 1209 && unitID <= 1214)
                return DIUnitType.Current;
            if (unitID >= 1240 && unitID <= 1244)
                return DIUnitType.Voltage;
            if (unitID >= 1281 && unitID <= 1286)
                return DIUnitType.Resistance;
            if (unitID >= 1342 && unitID <= 1346)
                return DIUnitType.Percent;
            if (unitID == 1588)
                return DIUnitType.None;
            if (unitID == 2000)
                return DIUnitType.Percent;
            if (unitID == 1005)
                return DIUnitType.Percent;
            if (unitID == 1077)
                return DIUnitType.Volume;
            if ((unitID >= 1347 && unitID <= 1374) || unitID == 1324 || unitID == 1328 || unitID == 1332)
                return DIUnitType.Flux;
            if (unitID >= 4001 && unitID <= 4009)
                return DIUnitType.Custom;

            return DIUnitType.None;
        }
    }
}
