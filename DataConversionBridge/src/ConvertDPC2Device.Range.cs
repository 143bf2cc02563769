/*
 * Builds DITRange objects from nullable lower and upper range values and a unit, in three
 * overloads: a pressure range carrying a pressure series, a range keyed by a numeric unit code,
 * and a range named from a Unit object.
 */
using System;
using System.Collections.Generic;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Data.Common;
using DataConversionBridge.FCINTF.DataStructure;
using static DataConversionBridge.DataTypeMap;
using Selbera.Json;


namespace DataConversionBridge
{
    public partial class ConvertDPC2Device
    {
        // set base ditlrange
        private static void CreateDITRange(double? lrv, double? urv, DITRange range)
        {
            // Callers check HasValue on both bounds first, since the casts below throw on null;
            // Digits is fixed at 6.
            range.Accuracy = string.Empty;
            range.Digits = 6;
            range.LRV = (double)lrv;
            range.URV = (double)urv;
            range.Name = string.Empty;
        }

        private static DIPressureRange GetDITRange(double? lrv, double? urv, UInt16 unit, DIUnitType unitType, PressureType pType)
        {
            DITRange ditRange = new DIPressureRange();

            // Unlike the other overloads, a missing bound returns an empty DIPressureRange rather
            // than null.
            if (lrv.HasValue && urv.HasValue)
            {
                CreateDITRange(lrv, urv, ditRange);

                if (ditRange is DIPressureRange)
                {
                    (ditRange as DIPressureRange).PType = pType;
                    ditRange.Unit = new DIUnit() { Id = unit, Name = "", UnitType = unitType };
                }
            }

           return (ditRange as DIPressureRange);
        }

        private static DITRange GetDITRange(double? lrv, double? urv, UInt16 unit, DIUnitType unitType)
        {
            DITRange ditRange = new DITRange();

            if (lrv.HasValue && urv.HasValue)
            {
                CreateDITRange(lrv, urv, ditRange);

                ditRange.Unit = new DIUnit() { Id = unit, Name = "", UnitType = unitType };
                return ditRange;
            }
            else
                return null;
        }

        private static DITRange GetDITRange(double? lrv, double? urv, Unit unit, DIUnitType unitType = DIUnitType.Percent)
        {
            DITRange ditRange = new DITRange();
         
            if (lrv.HasValue && urv.HasValue)
            {
                CreateDITRange(lrv, urv, ditRange);

                List<string> names = unit.Names;
                // The unit Id is fixed at 2000, which GetUnitType classes as Percent; the name is
                // the Unit's second name when it has more than one, else its first.
                ditRange.Unit = new DIUnit() { Id = 2000, Name = (names.Count > 1)? names[1]:names[0], UnitType = unitType };
                return ditRange;
            }
            else
                return null;
        }

    }
}
