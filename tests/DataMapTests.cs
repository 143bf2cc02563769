/*
 * Checks the shared unit and type map in both directions. A HART unit code becomes a fieldbus code
 * when the source is AMS, and turns back when the source is ConST. Pressure-type,
 * transfer-function and sensor-type codes must match the calibrator's enums or text, and a unit
 * missing from the map must throw.
 */
using System.Collections.Generic;
using DataConversionBridge.FCINTF.DataStructure;
using Xunit;

namespace DataConversionBridge.Tests
{
    /// <summary>
    /// The unit and type map as DataTypeMap.Entity loads it from the DataMap.xml shipped beside the assembly
    /// </summary>
    public class DataMapTests
    {
        [Theory]
        [InlineData(UnitCodes.UNIT_KPA, 1133)]
        [InlineData(UnitCodes.UNIT_PSI, 1141)]
        [InlineData(UnitCodes.UNIT_DEGC, 1001)]
        [InlineData(UnitCodes.UNIT_MA, 1211)]
        public void Units_GoToTheFieldbusCodeAndBack(UnitCodes hart, int fieldbus)
        {
            // The DataSource argument picks the direction: with AMS, UNIT_KPA becomes 1133.
            Assert.Equal(fieldbus, DataTypeMap.Entity.UnitsMapping((ushort)hart, DataSource.AMS));
            // ConST maps the fieldbus code back, so each row proves the pair is a round trip.
            Assert.Equal((ushort)hart, DataTypeMap.Entity.UnitsMapping((ushort)fieldbus, DataSource.ConST));
        }

        [Fact]
        public void Types_AgreeWithTheCalibratorEnums()
        {
            Assert.Equal((ushort)Selbera.Comm.Data.Common.PressureType.GAUGE_PRESSURE,
                DataTypeMap.Entity.PTypeMapping((ushort)PressureMeasurementTypes.PRESSURE_TYPE_GAUGE, DataSource.AMS));
            Assert.Equal((ushort)Selbera.Comm.Devices.HPCTask.XferFunTypes.SquareRoot,
                DataTypeMap.Entity.XferFunctionMapping((ushort)FCIRelationType.FCI_RELTYPE_SQRT, DataSource.AMS));
            Assert.Equal("Pt100(385)", DataTypeMap.Entity.AMS2ConSTSensorTypeMapping((ushort)TemperatureProbeDefinitions.PROBE_RTD_PT100_385));
        }

        [Fact]
        public void AUnitTheMapLacks_IsRefused()
        {
            // UNIT_PH has no entry, so the lookup throws KeyNotFoundException instead of returning
            // a code.
            Assert.Throws<KeyNotFoundException>(() => DataTypeMap.Entity.UnitsMapping((ushort)UnitCodes.UNIT_PH, DataSource.AMS));
        }
    }
}
