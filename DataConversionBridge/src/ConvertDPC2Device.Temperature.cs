/*
 * Builds the temperature indicator, temperature transmitter and temperature switch instruments
 * from an AMS record whose input is one of the four temperature block kinds. Each method runs
 * CreatDITemperatureInstrumentTask for the shared and sensor fields and stops if that reports an
 * error status. It then builds the input range from the matching block's LRV, URV and mapped unit,
 * and adds a standard transfer function, one span error segment and the test settings. The
 * indicator and switch reuse the input range as output, while the transmitter reads its output
 * from a HART or generic block and sets its HART process type.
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
        /// Output is the input range itself; error is checked as found and as left against
        /// MaxErrorLimit percent over the input range, at percent points of the input span.
        /// </summary>
        private static bool CreatTemperatureIndicator(DownloadTag amsDevice, out DIInstrument instrument, out FCISTATUS ret)
        {
            DPC2.Entity.Log.Info("start CreatTemperatureIndicator");
            // Created before the try so instrument is assigned on every return; the sensor step
            // replaces it with the object it returns.
            instrument = new DITemperatureIndicator() { Category = InstrumentCategory.TemperatureIndicator };
            ret = FCISTATUS.FCI_OK;
            try
            {
                instrument = CreatDITemperatureInstrumentTask(amsDevice, instrument,out ret);
                // A non-temperature input makes CreatDITemperatureInstrumentTask return
                // FCI_ERR_INOUT, so the method stops here before any range is built.
                if (ret != FCISTATUS.FCI_OK)
                    return false;

                DPC2.Entity.Log.Info(String.Format("InputDef devType:{0}", amsDevice.InputDef.DevType));
                // Each temperature block kind carries its own LRV, URV and units; the unit code is
                // mapped once and its type passed along, and a missing bound gives a null range
                // that later throws into the catch.
                switch (amsDevice.InputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                        var rtdUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempRtdData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempRtdData.LRV, amsDevice.InputDef.TempRtdData.URV, rtdUnit, GetUnitType(rtdUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                        var tcUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempTcData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempTcData.LRV, amsDevice.InputDef.TempTcData.URV, tcUnit, GetUnitType(tcUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                        var measRtdUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempMeasRtdData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempMeasRtdData.LRV, amsDevice.InputDef.TempMeasRtdData.URV, measRtdUnit, GetUnitType(measRtdUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                        var tempMeasTcUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempMeasTcData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempMeasTcData.LRV, amsDevice.InputDef.TempMeasTcData.URV, tempMeasTcUnit, GetUnitType(tempMeasTcUnit));
                        break;
                    // Generic and differential temperature inputs were already turned away by the
                    // status check above; this branch repeats that rejection.
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                    default:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        DPC2.Entity.Log.Error(String.Format("CreatTemperatureIndicator InputDef.DevType error."));
                        return false;
                }

                DPC2.Entity.Log.Info(String.Format("OutputDef devType:{0}", amsDevice.OutputDef.DevType));
                // Input and output share one range object, so the error segment over the input
                // range also spans the output.
                instrument.OutputRange = instrument.InputRange;
                
                // The relation type is mapped to a transfer function type; the result is always a
                // DIStandardXferFunction here, so the shared range is attached on both sides.
                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // As found and as left with division allowed; the single slot is filled with the
                // segment built next.
                instrument.TError = new DITError()
                {
                    CalType = ErrorCalType.AsFoundAsLeft,
                    DivideType = ErrorDivideType.AllowsToDivide,
                    Errors = new DISegmentError[1],
                };

                // The segment bounds keep 3 decimals and the percent tolerance 2; the tolerance
                // unit is the one Unit.Parse gives for the percent sign.
                DISegmentError segmentInfo = new DISegmentError()
                {
                    ErrorType = ErrorType.Span,
                    SegmentInfo = new DISegmentInfo()
                    {
                        Lower = instrument.InputRange.LRV,
                        LowerDecimals = 3,
                        Upper = instrument.InputRange.URV,
                        UpperDecimals = 3,
                        Unit = instrument.InputRange.Unit,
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
                // Points are percentages of the input span: with 0 to 100 and configured points 10
                // and 90 the points are 10 and 90, and with -50 to 150 and a point of 25 the point
                // is 25 * 200 * 0.01 - 50 = 0.
                double diff = instrument.InputRange.URV - instrument.InputRange.LRV;
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    if (amsDevice.TestDef.Test.TestPoint[i].HasValue)
                    {
                        pointList.Add(new DITPoint((amsDevice.TestDef.Test.TestPoint[i].Value * diff * 0.01 + instrument.InputRange.LRV), decimals));
                    }
                }
                // One upscale pass, one reading per point, a 5 second dwell and a 2 second
                // interval, with indication enabled.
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
                DPC2.Entity.Log.Error(string.Format("Create TemperatureIndicator failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create TemperatureIndicator failed, error stacktrace: {0}", ex.StackTrace));
                // Any exception, such as a null range being read, becomes FCI_ERR_INOUT.
                ret = FCISTATUS.FCI_ERR_INOUT;
                return false;
            }
        }

        /// <summary>
        /// Builds a temperature transmitter whose output is either a HART block, ranged by LSL, USL
        /// and HartData units, or a generic or unlisted block, ranged by GenericData. Pressure,
        /// frequency, measured temperature and switch outputs are rejected. The error segment is
        /// taken over the output range, while test points are spread over the input range.
        /// </summary>
        private static bool CreatTemperatureTransmitter(DownloadTag amsDevice, out DIInstrument instrument, out FCISTATUS ret)
        {
            DPC2.Entity.Log.Info("start CreatTemperatureTransmitter");
            instrument = new DITemperatureTransmitter() { Category = InstrumentCategory.TemperatureTransmitter };
            ret = FCISTATUS.FCI_OK;
            try
            {
                instrument = CreatDITemperatureInstrumentTask(amsDevice, instrument,out ret);
                if (ret != FCISTATUS.FCI_OK)
                    return false;

                DPC2.Entity.Log.Info(String.Format("InputDef devType:{0}", amsDevice.InputDef.DevType));
                // inputUnit is kept outside the switch because the HART process type check at the
                // end compares its unit type with the output's.
                ushort inputUnit = 0;
                switch (amsDevice.InputDef.DevType)
                {
                    // Every branch that stays assigns inputUnit before building the range; the
                    // starting zero survives only on the rejected branch, which returns.
                    case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                        inputUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempRtdData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempRtdData.LRV, amsDevice.InputDef.TempRtdData.URV, inputUnit, GetUnitType(inputUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                        inputUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempTcData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempTcData.LRV, amsDevice.InputDef.TempTcData.URV, inputUnit, GetUnitType(inputUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                        inputUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempMeasRtdData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempMeasRtdData.LRV, amsDevice.InputDef.TempMeasRtdData.URV, inputUnit, GetUnitType(inputUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                        inputUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempMeasTcData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempMeasTcData.LRV, amsDevice.InputDef.TempMeasTcData.URV, inputUnit, GetUnitType(inputUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                    default:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        DPC2.Entity.Log.Error(String.Format("CreatTemperatureIndicator InputDef.DevType error."));
                        return false;
                }

                DPC2.Entity.Log.Info(String.Format("OutputDef devType:{0}", amsDevice.OutputDef.DevType));
                // GenericData values are read first; the HART branch replaces all three, so unit
                // then holds whichever unit code the output actually uses, which the HART check
                // below relies on.
                var lrv = amsDevice.OutputDef.GenericData.LRV;
                var urv = amsDevice.OutputDef.GenericData.URV;
                var unit = Entity.UnitsMapping((UInt16)amsDevice.OutputDef.GenericData.Units, DataSource.AMS);
                switch (amsDevice.OutputDef.DevType)
                {
                    // A HART output is ranged by its LSL and USL rather than by LRV and URV.
                    case FCIBlockType.FCI_BLKTYPE_HART:
                        lrv = amsDevice.OutputDef.HartData.LSL;
                        urv = amsDevice.OutputDef.HartData.USL;
                        unit = Entity.UnitsMapping((UInt16)amsDevice.OutputDef.HartData.Units, DataSource.AMS);
                        instrument.OutputRange = GetDITRange(lrv, urv, unit, GetUnitType(unit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_SWITCH:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        DPC2.Entity.Log.Error(String.Format("CreatTemperatureTransmitter OutputDef.DevType error."));
                        return false;
                    // Generic and unlisted outputs reassign the GenericData bounds already read,
                    // with unit left at its GenericData value.
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    default:
                        lrv = amsDevice.OutputDef.GenericData.LRV;
                        urv = amsDevice.OutputDef.GenericData.URV;
                        instrument.OutputRange = GetDITRange(lrv, urv, unit, GetUnitType(unit));
                        break;

                }

                // The transfer function links the input and output ranges built above.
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

                // Unlike the indicator, the span segment uses the output range: for an input of 0
                // to 100 and an output of 4 to 20, the tolerance applies over 4 to 20.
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
                // Test points still come from the input span, so a 50 percent point on 0 to 100
                // drives the input to 50.
                double diff = instrument.InputRange.URV - instrument.InputRange.LRV;
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    if (amsDevice.TestDef.Test.TestPoint[i].HasValue)
                    {
                        pointList.Add(new DITPoint((amsDevice.TestDef.Test.TestPoint[i].Value * diff * 0.01 + instrument.InputRange.LRV), decimals));
                    }
                }
                // Transmitter test settings add LoopCurrent, left off here.
                instrument.TestInfo = new DITTestInfo()
                {
                    IndicationEnable = true,
                    ProcessSetting = new DITTransmitterProcessTestSettings()
                    {
                        Repeats = 1,
                        ProcessMode = DIStroke.Upscale,
                        ReadingTimes = 1,
                        DwellTimeSeconds = 5,
                        ReadingIntervalSeconds = 2,
                        TestPointList = pointList,
                        LoopCurrent = false,
                    }
                };
                // HART communication marks the transmitter as HART and sets its process type,
                // which starts at None. With HART block id 80, an output unit of type Percent
                // gives Custom, and an output unit type equal to the input's gives Primary; the
                // Percent test comes first. Unlike GetDeviceType, no None-to-Percent substitution
                // happens here, so an untyped output code leaves the type at None, the input being
                // Temperature. Any other comm type gives a traditional transmitter.
                if (amsDevice.CommDef.CommType == CommType.HART)
                {
                    (instrument as DITemperatureTransmitter).TransmitterType = TransmitterType.HART;
                    (instrument as DITemperatureTransmitter).HartProcessType = HARTProcessType.None;
                    if (amsDevice.CommDef.HartData.BlockId == 80 && GetUnitType(unit) == DIUnitType.Percent)
                    {
                        (instrument as DITemperatureTransmitter).HartProcessType = HARTProcessType.Custom;
                    }
                    else if (amsDevice.CommDef.HartData.BlockId == 80 && GetUnitType(unit) == GetUnitType(inputUnit))
                    {
                        (instrument as DITemperatureTransmitter).HartProcessType = HARTProcessType.Primary;
                    }
                }
                else
                {
                    (instrument as DITemperatureTransmitter).TransmitterType = TransmitterType.Traditional;
                    (instrument as DITemperatureTransmitter).HartProcessType = HARTProcessType.None;
                }
                // Reaching here means every range and setting was built; ret is still the FCI_OK
                // set by the sensor step.
                return true;
            }
            catch (Exception ex)
            {
                DPC2.Entity.Log.Error(string.Format("Create TemperatureTransmitter failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create TemperatureTransmitter failed, error stacktrace: {0}", ex.StackTrace));
                ret = FCISTATUS.FCI_ERR_INOUT;
                return false;
            }
        }

        /// <summary>
        /// Builds a temperature switch from a temperature input. The input range serves as output,
        /// and the error is checked as found only against TripTolerance percent over the input
        /// range. The test has a single point at the trip set point.
        /// </summary>
        private static bool CreatTemperatureSwitch(DownloadTag amsDevice, out DIInstrument instrument, out FCISTATUS ret)
        {
            DPC2.Entity.Log.Info("start CreatTemperatureSwitch");
            instrument = new DITemperatureSwitch() { Category = InstrumentCategory.TemperatureSwitch };
            ret = FCISTATUS.FCI_OK;
            try
            {
                // Sensor fields are filled first; a non-temperature input stops the method here
                // with FCI_ERR_INOUT.
                instrument = CreatDITemperatureInstrumentTask(amsDevice, instrument,out ret);
                if (ret != FCISTATUS.FCI_OK)
                    return false;

                DPC2.Entity.Log.Info(String.Format("InputDef devType:{0}", amsDevice.InputDef.DevType));
                switch (amsDevice.InputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                        var rtdUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempRtdData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempRtdData.LRV, amsDevice.InputDef.TempRtdData.URV, rtdUnit, GetUnitType(rtdUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                        var tcUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempTcData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempTcData.LRV, amsDevice.InputDef.TempTcData.URV, tcUnit, GetUnitType(tcUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                        var measRtdUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempMeasRtdData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempMeasRtdData.LRV, amsDevice.InputDef.TempMeasRtdData.URV, measRtdUnit, GetUnitType(measRtdUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                        var tempMeasTcUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempMeasTcData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.TempMeasTcData.LRV, amsDevice.InputDef.TempMeasTcData.URV, tempMeasTcUnit, GetUnitType(tempMeasTcUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                    default:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        DPC2.Entity.Log.Error(String.Format("CreatTemperatureIndicator InputDef.DevType error."));
                        return false;
                }
                // Input and output share one range object, as for the indicator.
                instrument.OutputRange = instrument.InputRange;

                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // As found only, with the switch's TripTolerance as the percent tolerance over the
                // input range.
                instrument.TError = new DITError()
                {
                    CalType = ErrorCalType.AsFoundOnly,
                    DivideType = ErrorDivideType.AllowsToDivide,
                    Errors = new DISegmentError[1],
                };

                DISegmentError segmentInfo = new DISegmentError()
                {
                    ErrorType = ErrorType.Span,
                    SegmentInfo = new DISegmentInfo()
                    {
                        Lower = instrument.InputRange.LRV,
                        LowerDecimals = 3,
                        Upper = instrument.InputRange.URV,
                        UpperDecimals = 3,
                        Unit = instrument.InputRange.Unit,
                    },
                    Tolerace = new DISpanErrorTolerance()
                    {
                        Accuracy = amsDevice.TestDef.SwitchTest.TripTolerance,
                        AccuracyDecimals = 2,
                        ToleranceUnit = new DIUnit() { Id = Unit.Parse("%").Value, Name = Unit.Parse("%").Display, UnitType = DIUnitType.Percent },
                    },
                };


                instrument.TError.Errors[0] = segmentInfo;

                int decimals = GetDecimal();
                var pointList = new System.Collections.Generic.List<DITPoint>();
                // The only test point is TripSetPoint; ProcessMode is upscale when TripDirection
                // is 0 and downscale otherwise.
                pointList.Add(new DITPoint(amsDevice.TestDef.SwitchTest.TripSetPoint, decimals));
                // After the settings, Form 0 gives a Hi set action and any other value Low, the
                // contact type is mapped through SwitchCategoryMapping, the deadband spans 0 to
                // ResetDeadband, and RampTime is cast to the unsigned TestTime.
                instrument.TestInfo = new DITTestInfo()
                {
                    IndicationEnable = true,
                    ProcessSetting = new DITProcessTestSettings()
                    {
                        Repeats = 1,
                        ProcessMode = (amsDevice.OutputDef.Switch.TripDirection == 0) ? DIStroke.Upscale : DIStroke.Downscale,
                        ReadingTimes = 1,
                        DwellTimeSeconds = 5,
                        ReadingIntervalSeconds = 2,
                        TestPointList = pointList
                    }
                };
                (instrument as DITemperatureSwitch).SetActionType = (amsDevice.OutputDef.Switch.Form == 0) ? SwitchSetActionType.Hi : SwitchSetActionType.Low;
                (instrument as DITemperatureSwitch).SwitchCategory = (SwitchCategory)Entity.SwitchCategoryMapping(amsDevice.OutputDef.Switch.ContactType, DataSource.AMS);
                (instrument as DITemperatureSwitch).SetPoint = amsDevice.TestDef.SwitchTest.TripSetPoint;
                (instrument as DITemperatureSwitch).DeadbandMax = amsDevice.TestDef.SwitchTest.ResetDeadband;
                (instrument as DITemperatureSwitch).DeadbandMin = 0;
                (instrument as DITemperatureSwitch).SetpointDecimals = 3;
                (instrument as DITemperatureSwitch).TestTime = (uint)amsDevice.TestDef.SwitchTest.RampTime;
                
                return true;
            }
            catch (Exception ex)
            {
                DPC2.Entity.Log.Error(string.Format("Create TemperatureSwitch failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create TemperatureSwitch failed, error stacktrace: {0}", ex.StackTrace));
                // Exceptions are logged with their stack trace and reported as FCI_ERR_INOUT.
                ret = FCISTATUS.FCI_ERR_INOUT;
                return false;
            }
        }
    }
}
