/*
 * Builds the two flowmeter instruments that GetDeviceType can select. The instantaneous
 * flowmeter's output must be in a flux unit, and the vortex flowmeter, created as a
 * DITurbineFlowmeter, must have a flux input. Each method fills the shared fields through
 * CreateBaseDIInstrumentTask, validates the input and output block kinds and builds ranges through
 * the GetDITRange overloads. It then attaches a standard transfer function, one span error segment
 * and a list of upscale test points. A rejected block or unit sets an FCI status and returns
 * false, and any exception is logged and turned into FCI_ERR_INOUT.
 */
using static DataConversionBridge.DataTypeMap;
using DataConversionBridge.FCINTF.DataStructure;
using System;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices.DPC2;

namespace DataConversionBridge
{
    public partial class ConvertDPC2Device
    {
        /// <summary>
        /// Input must be a frequency or generic block, and the output a generic or unlisted block
        /// whose unit code GetUnitType classes as Flux. The flux output range goes through the Unit
        /// overload of GetDITRange, so it gets unit Id 2000 and type Percent. Test points are
        /// spread over the input range, while the error segment covers the output range.
        /// </summary>
        private static bool CreatInstantaneousFlowmeter(DownloadTag amsDevice, out DIInstrument instrument, out FCISTATUS ret)
        {
            DPC2.Entity.Log.Info("start CreatInstantaneousFlowmeter");
            // The instrument is created before the try so the out parameter is assigned on every
            // path. CreateBaseDIInstrumentTask fills it in place and returns it, or returns null
            // if that step throws; in that case the cast on the next line throws and the catch
            // reports FCI_ERR_INOUT.
            instrument = new DIInstantaneousFlowmeter() { Category = InstrumentCategory.InstantaneousFlowmeter };
            ret = FCISTATUS.FCI_OK;
            try
            {
                instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);
                (instrument as DIFlowInstrument).Decimals = GetDecimal();

                DPC2.Entity.Log.Info(String.Format("InputDef devType:{0}", amsDevice.InputDef.DevType));
                switch (amsDevice.InputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                        var fUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.FrequencyData.Units, DataSource.AMS);
                        // The input keeps its mapped unit code and the type GetUnitType gives it;
                        // GetDITRange returns null when either bound is missing, which makes the
                        // later span computation throw into the catch.
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.FrequencyData.LRV, amsDevice.InputDef.FrequencyData.URV, fUnit, GetUnitType(fUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                        var gUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, gUnit, GetUnitType(gUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_HART:
                    case FCIBlockType.FCI_BLKTYPE_SWITCH:
                    case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                    default:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        DPC2.Entity.Log.Error(String.Format("CreatInstantaneousFlowmeter InputDef.DevType error."));
                        return false;
                }

                DPC2.Entity.Log.Info(String.Format("OutputDef devType:{0}", amsDevice.OutputDef.DevType));
                // The output bounds and unit are read from GenericData before the block kind is
                // checked, since every accepted output kind uses them.
                var lrv = amsDevice.OutputDef.GenericData.LRV;
                var urv = amsDevice.OutputDef.GenericData.URV;
                var outputtUnit = Entity.UnitsMapping((UInt16)amsDevice.OutputDef.GenericData.Units, DataSource.AMS);
                // Pressure, measured temperature, HART, frequency and switch outputs are rejected;
                // generic and unlisted kinds fall through unchanged.
                switch (amsDevice.OutputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                        break;
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_HART:
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    case FCIBlockType.FCI_BLKTYPE_SWITCH:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        DPC2.Entity.Log.Error(String.Format("CreatInstantaneousFlowmeter OutputDef.DevType error."));
                        return false;
                    default:
                        break;

                }
                // Only a flux unit is accepted, and its type is then replaced by Percent for the
                // range; any other unit type returns FCI_ERR_OUT_UNITS.
                DIUnitType type = GetUnitType(outputtUnit);
                if (type == DIUnitType.Flux)
                    type = DIUnitType.Percent;
                else
                {
                    ret = FCISTATUS.FCI_ERR_OUT_UNITS;
                    DPC2.Entity.Log.Error(String.Format("CreatInstantaneousFlowmeter FCI_ERR_OUT_UNITS: not supported."));
                    return false;
                }
                instrument.OutputRange = GetDITRange(lrv, urv, Unit.Parse(outputtUnit), type);

                // The AMS relation type is mapped to a transfer function type; GetDIXferFunction
                // always returns a DIStandardXferFunction, so both ranges are attached to it.
                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // One span segment is allocated and filled below, with bounds from the output
                // range at 3 decimals and a tolerance of MaxErrorLimit in percent at 2 decimals.
                instrument.TError = new DITError()
                {
                    CalType = ErrorCalType.AsFoundAsLeft,
                    DivideType = ErrorDivideType.AllowsToDivide,
                    Errors = new DISegmentError[1],
                };

                DISegmentError segmentInfo = new DISegmentError()
                {
                    ErrorType = ErrorType.Span,
                    SegmentInfo = new DISegmentInfo()
                    {
                        Lower = instrument.OutputRange.LRV,
                        LowerDecimals = 3,
                        Upper = instrument.OutputRange.URV,
                        UpperDecimals = 3,
                        Unit = instrument.OutputRange.Unit,
                    },
                    Tolerace = new DISpanErrorTolerance()
                    {
                        Accuracy = amsDevice.TestDef.Test.MaxErrorLimit,
                        AccuracyDecimals = 2,
                        ToleranceUnit = new DIUnit() { Id = Unit.Parse("%").Value, Name = Unit.Parse("%").Display, UnitType = DIUnitType.Percent },
                    },
                };


                instrument.TError.Errors[0] = segmentInfo;

                int decimals = GetDecimal();
                var pointList = new System.Collections.Generic.List<DITPoint>();
                // Each configured test point is a percent of the input span: with an input range
                // of 0 to 200 and a test point of 25, the point is 25 * 200 * 0.01 + 0 = 50.
                // Entries below NumTestPoints that have no value are skipped, so the list can hold
                // fewer points than NumTestPoints.
                double diff = instrument.InputRange.URV - instrument.InputRange.LRV;
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    if (amsDevice.TestDef.Test.TestPoint[i].HasValue)
                    {
                        pointList.Add(new DITPoint((amsDevice.TestDef.Test.TestPoint[i].Value * diff * 0.01 + instrument.InputRange.LRV), decimals));
                    }
                }
                // The process test runs one upscale pass with one reading per point, a 5 second
                // dwell and a 2 second reading interval.
                instrument.TestInfo = new DITTestInfo()
                {
                    IndicationEnable = true,
                    ProcessSetting = new DITProcessTestSettings()
                    {
                        Repeats = 1,
                        ProcessMode = DIStroke.Upscale,
                        ReadingTimes = 1,
                        DwellTimeSeconds = 5,
                        ReadingIntervalSeconds = 2,
                        TestPointList = pointList
                    }
                };

                return true;
            }
            catch (Exception ex)
            {
                DPC2.Entity.Log.Error(string.Format("Create InstantaneousFlowmeter failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create InstantaneousFlowmeter failed, error stacktrace: {0}", ex.StackTrace));
                ret = FCISTATUS.FCI_ERR_INOUT;
                return false;
            }
        }

        /// <summary>
        /// Input must be a generic block whose unit code GetUnitType classes as Flux; it is rebuilt
        /// as a Percent range with unit Id 2000 through the Unit overload of GetDITRange. The
        /// output may be a frequency block, using FrequencyData, or a generic or unlisted block,
        /// using GenericData, and keeps its mapped unit code and type. Validation failures return
        /// FCI_ERR_IN_UNITS or FCI_ERR_INOUT.
        /// </summary>
        private static bool CreatVortexFlowmeter(DownloadTag amsDevice, out DIInstrument instrument, out FCISTATUS ret)
        {
            DPC2.Entity.Log.Info("start CreatVortexFlowmeter");
            instrument = new DITurbineFlowmeter() { Category = InstrumentCategory.TurbineFlowmeter };
            ret = FCISTATUS.FCI_OK;
            try
            {
                instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);
                (instrument as DIFlowInstrument).Decimals = GetDecimal();

                DPC2.Entity.Log.Info(String.Format("Input device type: {0}", amsDevice.InputDef.DevType));
                switch (amsDevice.InputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                        var gUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                        var type = GetUnitType(gUnit);
                        if (type == DIUnitType.Flux)
                            type = DIUnitType.Percent;
                        else
                        {
                            ret = FCISTATUS.FCI_ERR_IN_UNITS;
                            DPC2.Entity.Log.Error(String.Format("CreatInstantaneousFlowmeter FCI_ERR_IN_UNITS: not supported."));
                            return false;
                        }
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, Unit.Parse(gUnit), type);
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_HART:
                    case FCIBlockType.FCI_BLKTYPE_SWITCH:
                    case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                    default:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        DPC2.Entity.Log.Error(String.Format("CreatVortexFlowmeter InputDef.DevType error."));
                        return false;
                }

                DPC2.Entity.Log.Info(String.Format("OutputDef devType:{0}", amsDevice.OutputDef.DevType));
                // GenericData values are read first and replaced only in the frequency branch, so
                // the generic and default branch reuses them.
                var lrv = amsDevice.OutputDef.GenericData.LRV;
                var urv = amsDevice.OutputDef.GenericData.URV;
                var outputtUnit = Entity.UnitsMapping((UInt16)amsDevice.OutputDef.GenericData.Units, DataSource.AMS);
                switch (amsDevice.OutputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                        lrv = amsDevice.OutputDef.FrequencyData.LRV;
                        urv = amsDevice.OutputDef.FrequencyData.URV;
                        outputtUnit = Entity.UnitsMapping((UInt16)amsDevice.OutputDef.FrequencyData.Units, DataSource.AMS);
                        instrument.OutputRange = GetDITRange(lrv, urv, outputtUnit, GetUnitType(outputtUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_HART:
                    case FCIBlockType.FCI_BLKTYPE_SWITCH:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        DPC2.Entity.Log.Error(String.Format("CreatVortexFlowmeter OutputDef.DevType error."));
                        return false;
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    default:
                        instrument.OutputRange = GetDITRange(lrv, urv, outputtUnit, GetUnitType(outputtUnit));
                        break;

                }

                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                instrument.TError = new DITError()
                {
                    CalType = ErrorCalType.AsFoundAsLeft,
                    DivideType = ErrorDivideType.AllowsToDivide,
                    Errors = new DISegmentError[1],
                };

                DISegmentError segmentInfo = new DISegmentError()
                {
                    ErrorType = ErrorType.Span,
                    SegmentInfo = new DISegmentInfo()
                    {
                        Lower = instrument.OutputRange.LRV,
                        LowerDecimals = 3,
                        Upper = instrument.OutputRange.URV,
                        UpperDecimals = 3,
                        Unit = instrument.OutputRange.Unit,
                    },
                    Tolerace = new DISpanErrorTolerance()
                    {
                        Accuracy = amsDevice.TestDef.Test.MaxErrorLimit,
                        AccuracyDecimals = 2,
                        ToleranceUnit = new DIUnit() { Id = Unit.Parse("%").Value, Name = Unit.Parse("%").Display, UnitType = DIUnitType.Percent },
                    },
                };

                instrument.TError.Errors[0] = segmentInfo;

                int decimals = GetDecimal();
                var pointList = new System.Collections.Generic.List<DITPoint>();
                // Test points use the same percent-of-input-span formula; here the input span is
                // the flux range, so 0 to 50 with a test point of 40 gives 20.
                double diff = instrument.InputRange.URV - instrument.InputRange.LRV;
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    if (amsDevice.TestDef.Test.TestPoint[i].HasValue)
                    {
                        pointList.Add(new DITPoint((amsDevice.TestDef.Test.TestPoint[i].Value * diff * 0.01 + instrument.InputRange.LRV), decimals));
                    }
                }
                instrument.TestInfo = new DITTestInfo()
                {
                    IndicationEnable = true,
                    ProcessSetting = new DITProcessTestSettings()
                    {
                        Repeats = 1,
                        ProcessMode = DIStroke.Upscale,
                        ReadingTimes = 1,
                        DwellTimeSeconds = 5,
                        ReadingIntervalSeconds = 2,
                        TestPointList = pointList
                    }
                };

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a null range from GetDITRange being read, is logged
                // with its stack trace and reported as FCI_ERR_INOUT.
                DPC2.Entity.Log.Error(string.Format("Create VortexFlowmeter failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create VortexFlowmeter failed, error stacktrace: {0}", ex.StackTrace));
                ret = FCISTATUS.FCI_ERR_INOUT;
                return false;
            }
        }
    }
}
