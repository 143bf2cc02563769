/*
 * Maps an AMS unit code to a DIUnit by setting only its Id through Entity.UnitsMapping; the method
 * always returns true.
 */
using System;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Data.Common;
using DataConversionBridge.FCINTF.DataStructure;
using static DataConversionBridge.DataTypeMap;

namespace DataConversionBridge
{
    public partial class ConvertDPC2Device
    {
        // Unit
        public static bool GetDIUnit(out DIUnit diUnit,UnitCodes unitCodes)
        {
            diUnit = new DIUnit();
            diUnit.Id = Entity.UnitsMapping((UInt16)unitCodes, DataSource.AMS);

            return true;
        }
    }
}
