/*
 * Builds the pressure digital gauge and pressure switch instruments. Both take the pressure series
 * from a pressure input block, Type111 otherwise. Both build the input as a DIPressureRange, reuse
 * it as the output range, and attach a standard transfer function with one span error segment over
 * the input range. The gauge is tested at percent points of its span, as found and as left. The
 * switch is tested as found only, at its single trip set point, with trip direction, contact form
 * and deadband copied onto it. On failure both return false without an FCI status.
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
        /// Accepts a pressure, generic or unlisted input block; temperature, frequency, HART and
        /// differential temperature inputs return false.
        /// </summary>
        private static bool CreatePressureDigitalGauge(DownloadTag amsDevice, out DIInstrument instrument)
        {
            DPC2.Entity.Log.Info("start CreatePressureDigitalGauge");
            instrument = new DIPressureDigitalGauge();
            instrument.Category = InstrumentCategory.PressureDigitalGauge;
            try
            {
                PressureType pType = PressureType.Type111;
                // Only a pressure input block carries a pressure series; other input kinds keep
                // Type111.
                if (amsDevice.InputDef.DevType == FCIBlockType.FCI_BLKTYPE_PRESSURE)
                    pType = (PressureType)Entity.PTypeMapping((UInt16)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);
                
                // The base setup returns the object it filled, now carrying the series chosen
                // above.
                instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, pType);

                DPC2.Entity.Log.Info(String.Format("InputDef devType:{0}", amsDevice.InputDef.DevType));
                switch (amsDevice.InputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                        // Pressure inputs are always typed Pressure whatever their unit code;
                        // generic inputs take the type GetUnitType gives their code.
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.PressureData.LRV, amsDevice.InputDef.PressureData.URV, Entity.UnitsMapping((UInt16)amsDevice.InputDef.PressureData.Units, DataSource.AMS), DIUnitType.Pressure, pType);
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_HART:
                    case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                        DPC2.Entity.Log.Error(String.Format("CreatePressureDigitalGauge InputDef.DevType error."));
                        return false;
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    default:
                        var unit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, unit, GetUnitType(unit), pType);
                        break;
                }
                // Input and output share one range object, so the span segment and test points
                // below see the same bounds.
                instrument.OutputRange = instrument.InputRange;
                // The AMS relation type is translated through Entity.XferFunctionMapping; since
                // GetDIXferFunction yields a DIStandardXferFunction, the shared range is attached
                // as both its input and output.
                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // The error definition allows dividing and holds exactly one segment, filled below
                // with a span tolerance of MaxErrorLimit percent at 2 decimals and bounds at 3
                // decimals.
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
                // Points are percentages of the input span: with a range of 0 to 10 and configured
                // points 0, 50 and 100, the points are 0, 5 and 10, each paired with GetDecimal's
                // 4 decimals.
                double diff = instrument.InputRange.URV - instrument.InputRange.LRV;
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    if (amsDevice.TestDef.Test.TestPoint[i].HasValue)
                    {
                        pointList.Add(new DITPoint((amsDevice.TestDef.Test.TestPoint[i].Value * diff * 0.01 + instrument.InputRange.LRV), decimals));
                    }
                }
                // The gauge uses the dial gauge test settings with a pass/fail readout and tapping
                // off, one upscale pass, a 5 second dwell and a 2 second reading interval.
                instrument.TestInfo = new DITTestInfo()
                {
                    IndicationEnable = true,
                    ProcessSetting = new DITDialGaugeProcessTestSettings()
                    {
                        ReadoutFormat = ReadoutFormatType.PassFail,
                        TapEnable = false,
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
                DPC2.Entity.Log.Error(string.Format("Create Pressure Digital Gauge failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create Pressure Digital Gauge failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Same input handling as the gauge, but the error is checked as found only against
        /// TripTolerance in percent, and the test has a single point at the trip set point.
        /// </summary>
        private static bool CreatePressureSwitch(DownloadTag amsDevice, out DIInstrument instrument)
        {
            DPC2.Entity.Log.Info("start CreatePressureSwitch");
            instrument = new DIPressureSwitch();
            instrument.Category = InstrumentCategory.PressureSwitch;
            try
            {
                PressureType pType = PressureType.Type111;
                if (amsDevice.InputDef.DevType == FCIBlockType.FCI_BLKTYPE_PRESSURE)
                    pType = (PressureType)Entity.PTypeMapping((UInt16)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);

                instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, pType);

                DPC2.Entity.Log.Info(String.Format("InputDef devType:{0}", amsDevice.InputDef.DevType));
                switch (amsDevice.InputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.PressureData.LRV, amsDevice.InputDef.PressureData.URV, Entity.UnitsMapping((UInt16)amsDevice.InputDef.PressureData.Units, DataSource.AMS), DIUnitType.Pressure, pType);
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_HART:
                    case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                        DPC2.Entity.Log.Error(String.Format("CreatePressureSwitch InputDef.DevType error."));
                        return false;
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    default:
                        var unit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                        // A generic input here has a pressure unit code, since GetDeviceType picks
                        // a pressure switch only for Pressure input; its range still goes through
                        // the pressure overload with series Type111.
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, unit, GetUnitType(unit), pType);
                        break;
                }
                instrument.OutputRange = instrument.InputRange;
                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // The switch is checked as found only, unlike the gauge's as found and as left.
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
                // A switch has one test point, the trip set point itself, rather than points
                // spread over the span.
                pointList.Add(new DITPoint(amsDevice.TestDef.SwitchTest.TripSetPoint, decimals));
                // ProcessMode is upscale when TripDirection is 0 and downscale for any other
                // value. After the settings, SetActionType becomes Hi when Form is 0 and Low
                // otherwise, the contact type is mapped through SwitchCategoryMapping, the set
                // point equals TripSetPoint with 3 decimals, and the deadband runs from 0 up to
                // ResetDeadband.
                instrument.TestInfo = new DITTestInfo()
                {
                    IndicationEnable = true,
                    ProcessSetting = new DITProcessTestSettings()
                    {
                        Repeats = 1,
                        ProcessMode = (amsDevice.OutputDef.Switch.TripDirection == 0)? DIStroke.Upscale:DIStroke.Downscale,
                        ReadingTimes = 1,
                        DwellTimeSeconds = 5,
                        ReadingIntervalSeconds = 2,
                        TestPointList = pointList
                    }
                };
                (instrument as DIPressureSwitch).SetActionType = (amsDevice.OutputDef.Switch.Form == 0 ) ? SwitchSetActionType.Hi : SwitchSetActionType.Low;
                (instrument as DIPressureSwitch).SwitchCategory = (SwitchCategory)Entity.SwitchCategoryMapping(amsDevice.OutputDef.Switch.ContactType, DataSource.AMS);
                (instrument as DIPressureSwitch).SetPoint = amsDevice.TestDef.SwitchTest.TripSetPoint;
                (instrument as DIPressureSwitch).DeadbandMax = amsDevice.TestDef.SwitchTest.ResetDeadband;
                (instrument as DIPressureSwitch).DeadbandMin = 0;
                (instrument as DIPressureSwitch).SetpointDecimals = 3;

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions, including a failed base setup that leaves the instrument null, are
                // logged and turned into false.
                DPC2.Entity.Log.Error(string.Format("Create pressure switch failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create pressure switch failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
        }
    }
}
