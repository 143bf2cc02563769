/*
 * Builds the IP converter, pressure transmitter, signal isolator, loop transmitter and limit
 * switch instruments. Each method runs the base setup, through CreateDIPressureInstrumentTask for
 * the two pressure devices, builds input and output ranges, attaches a standard transfer function
 * and one span error segment, and fills the test settings. The limit switch tests one trip point,
 * and the others test percent points of the input span. None of these methods takes an FCI status,
 * so a failure shows only as a false return, with the error logged.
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
        /// Builds an IP converter whose input is a generic block and whose output is a pressure
        /// range. The pressure series comes from the output block when it is a pressure block,
        /// otherwise it is Type111. The error segment covers the output range and test points cover
        /// the input span.
        /// </summary>
        private static bool CreateIPConverter(DownloadTag amsDevice, out DIInstrument instrument)
        {
            DPC2.Entity.Log.Info("start CreateIPConverter");
            instrument = new DIIPConverter();
            instrument.Category = InstrumentCategory.IPConverter;
            try
            {
                PressureType pType = PressureType.Type111;
                // Only a pressure output block carries a series, translated from the AMS code by
                // PTypeMapping.
                if (amsDevice.OutputDef.DevType == FCIBlockType.FCI_BLKTYPE_PRESSURE)
                    pType = (PressureType) Entity.PTypeMapping((UInt16)amsDevice.OutputDef.PressureData.PressureType, DataSource.AMS);

                // The base setup and series assignment run before input validation, so a rejected
                // input still leaves a partly filled instrument in the out parameter.
                instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, pType);

                DPC2.Entity.Log.Info(String.Format("InputDef devType:{0}", amsDevice.InputDef.DevType));
                // Only a generic input is accepted; GetDeviceType chose this device for a Current
                // input, which only a generic block can give.
                if (FCIBlockType.FCI_BLKTYPE_GENERIC != amsDevice.InputDef.DevType)
                {
                    DPC2.Entity.Log.Error(string.Format("CreateIPConverter InputDef.DevType error."));
                    return false;
                }
                var inputUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                // The input keeps its mapped unit code and the type GetUnitType gives it; missing
                // bounds give a null range, which makes the test point step throw into the catch.
                instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, inputUnit, GetUnitType(inputUnit));
    
                DPC2.Entity.Log.Info(String.Format("OutputDef devType:{0}", amsDevice.OutputDef.DevType));
                // The output always goes through the pressure overload with type Pressure, reading
                // PressureData from a pressure block and GenericData from any other block kind.
                if (amsDevice.OutputDef.DevType == FCIBlockType.FCI_BLKTYPE_PRESSURE)
                {
                    instrument.OutputRange = GetDITRange(amsDevice.OutputDef.PressureData.LRV, amsDevice.OutputDef.PressureData.URV, Entity.UnitsMapping((UInt16)amsDevice.OutputDef.PressureData.Units, DataSource.AMS), DIUnitType.Pressure, pType);
                }
                else
                {
                    instrument.OutputRange = GetDITRange(amsDevice.OutputDef.GenericData.LRV, amsDevice.OutputDef.GenericData.URV, Entity.UnitsMapping((UInt16)amsDevice.OutputDef.GenericData.Units, DataSource.AMS), DIUnitType.Pressure, pType);
                }

                // Transfer function from the mapped relation type; it is always a
                // DIStandardXferFunction, so both ranges are attached.
                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // As found and as left, divisible, with one span segment against MaxErrorLimit
                // percent.
                instrument.TError = new DITError()
                {
                    CalType = ErrorCalType.AsFoundAsLeft,
                    DivideType = ErrorDivideType.AllowsToDivide,
                    Errors = new DISegmentError[1],
                };

                // The span segment takes its bounds and unit from the pressure output range.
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
                // Test points are percentages of the input span: with an input of 4 to 20 and
                // points 0, 50 and 100, the points are 4, 12 and 20.
                double diff = instrument.InputRange.URV - instrument.InputRange.LRV;
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    if (amsDevice.TestDef.Test.TestPoint[i].HasValue)
                    {
                        pointList.Add(new DITPoint((amsDevice.TestDef.Test.TestPoint[i].Value * diff * 0.01 + instrument.InputRange.LRV), decimals));
                    }
                }
                // Plain process settings: one upscale pass, one reading per point, a 5 second
                // dwell and a 2 second interval.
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
                DPC2.Entity.Log.Error(string.Format("Create IPConverter failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create IPConverter failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Builds a pressure transmitter from a pressure or generic input and a HART or generic
        /// output. The input range always uses the pressure overload, typed Pressure for a pressure
        /// block and by unit code otherwise, while the output range keeps its mapped unit code. The
        /// error segment covers the output range, test points the input span, and the HART fields
        /// follow the comm type.
        /// </summary>
        private static bool CreatePressureTransmitter(DownloadTag amsDevice, out DIInstrument instrument)
        {
            DPC2.Entity.Log.Info("start CreatePressureTransmitter");
            instrument = new DIPressureTransmitter() { Category = InstrumentCategory.Transmitter };
            try
            {
                PressureType pType = PressureType.Type111;
                // The series is taken from the input block here, while the IP converter takes it
                // from the output block.
                if (amsDevice.InputDef.DevType == FCIBlockType.FCI_BLKTYPE_PRESSURE)
                    pType = (PressureType)Entity.PTypeMapping((UInt16)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);
                
                instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, pType);

                DPC2.Entity.Log.Info(String.Format("InputDef devType:{0}", amsDevice.InputDef.DevType));
                // inputUnit starts from GenericData and inputType from Pressure; the pressure
                // branch replaces the unit, the generic branch replaces the type, and both are
                // used again by the HART check at the end.
                var inputUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                var inputType = DIUnitType.Pressure;
                switch (amsDevice.InputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                        inputUnit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.PressureData.Units, DataSource.AMS);
                        // A pressure input range carries the series chosen above.
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.PressureData.LRV, amsDevice.InputDef.PressureData.URV, inputUnit, inputType,pType);
                        break;
                    case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_HART:
                    case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                        DPC2.Entity.Log.Error(String.Format("CreatePressureTransmitter InputDef.DevType error."));
                        return false;
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    default:
                        // A generic input is typed by its unit code, which GetDeviceType required
                        // to be a pressure code such as one from 1130 to 1158, and keeps series
                        // Type111.
                        inputType = GetUnitType(inputUnit);
                        instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, inputUnit, inputType, pType);
                        break;
                }

                DPC2.Entity.Log.Info(String.Format("OutputDef devType:{0}", amsDevice.OutputDef.DevType));
                // GenericData bounds and unit are read first and replaced only for a HART output,
                // which uses LSL, USL and HartData units.
                var lrv = amsDevice.OutputDef.GenericData.LRV;
                var urv = amsDevice.OutputDef.GenericData.URV;
                var outputUnit =  Entity.UnitsMapping((UInt16)amsDevice.OutputDef.GenericData.Units, DataSource.AMS);
                switch (amsDevice.OutputDef.DevType)
                {
                    case FCIBlockType.FCI_BLKTYPE_HART:
                        lrv = amsDevice.OutputDef.HartData.LSL;
                        urv = amsDevice.OutputDef.HartData.USL;
                        outputUnit = Entity.UnitsMapping((UInt16)amsDevice.OutputDef.HartData.Units, DataSource.AMS);
                        instrument.OutputRange = GetDITRange(lrv, urv, outputUnit, GetUnitType(outputUnit));
                        break;
                    case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    case FCIBlockType.FCI_BLKTYPE_SWITCH:
                        DPC2.Entity.Log.Error(String.Format("CreatePressureTransmitter OutputDef.DevType error."));
                        return false;
                    case FCIBlockType.FCI_BLKTYPE_GENERIC:
                    default:
                        lrv = amsDevice.OutputDef.GenericData.LRV;
                        urv = amsDevice.OutputDef.GenericData.URV;
                        instrument.OutputRange = GetDITRange(lrv, urv, outputUnit, GetUnitType(outputUnit));
                        break;

                }

                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // One segment, as found and as left, with a span tolerance of MaxErrorLimit
                // percent over the output range.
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
                // Test points come from the input span: a pressure range of 0 to 250 with a point
                // of 40 gives 40 * 250 * 0.01 + 0 = 100.
                double diff = instrument.InputRange.URV - instrument.InputRange.LRV;
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    if (amsDevice.TestDef.Test.TestPoint[i].HasValue)
                    {
                        pointList.Add(new DITPoint((amsDevice.TestDef.Test.TestPoint[i].Value * diff * 0.01 + instrument.InputRange.LRV), decimals));
                    }
                }
                // Transmitter settings with LoopCurrent off; otherwise the same one upscale pass
                // with a 5 second dwell and 2 second interval.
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
                // For HART communication, block id 80 with an output unit of type Percent gives
                // the Custom process type, and block id 80 with an output unit type equal to
                // inputType gives Primary; otherwise the type stays None. Since outputUnit is the
                // raw mapped code, an output code with no unit type does not count as Percent
                // here. Non-HART devices are traditional transmitters with no HART process type.
                if (amsDevice.CommDef.CommType == CommType.HART)
                {
                    (instrument as DIPressureTransmitter).TransmitterType = TransmitterType.HART;
                    (instrument as DIPressureTransmitter).HartProcessType = HARTProcessType.None;
                    if (amsDevice.CommDef.HartData.BlockId == 80 && GetUnitType(outputUnit) == DIUnitType.Percent)
                    {
                        (instrument as DIPressureTransmitter).HartProcessType = HARTProcessType.Custom;
                    }
                    else if (amsDevice.CommDef.HartData.BlockId == 80 && GetUnitType(outputUnit) == inputType)
                    {
                        (instrument as DIPressureTransmitter).HartProcessType = HARTProcessType.Primary;
                    }
                }
                else
                {
                    (instrument as DIPressureTransmitter).TransmitterType = TransmitterType.Traditional;
                    (instrument as DIPressureTransmitter).HartProcessType = HARTProcessType.None;
                }
                       

                return true;
            }
            catch (Exception ex)
            {
                DPC2.Entity.Log.Error(string.Format("Create PressureTransmitter failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create PressureTransmitter failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Builds a signal isolator from GenericData on both sides without checking block kinds;
        /// GetDeviceType picks it for current or voltage on both sides when the types or the
        /// generic bounds differ. Error is measured over the output range, test points over the
        /// input span.
        /// </summary>
        private static bool CreateSignalIsolator(DownloadTag amsDevice, out DIInstrument instrument)
        {
            DPC2.Entity.Log.Info("start CreateSignalIsolator");
            instrument = new DISignalIsolator() { Category = InstrumentCategory.SignalIsolator };
            try
            {
                instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);

                // unit is reused: first the input's mapped code, then the output's.
                var unit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, unit, GetUnitType(unit));

                unit = Entity.UnitsMapping((UInt16)amsDevice.OutputDef.GenericData.Units, DataSource.AMS);
                // The output range is built from GenericData whatever the output block kind.
                instrument.OutputRange = GetDITRange(amsDevice.OutputDef.GenericData.LRV, amsDevice.OutputDef.GenericData.URV, unit, GetUnitType(unit));


                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // The segment bounds come from the output range, the tolerance from MaxErrorLimit
                // in percent.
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
                // With an input of 0 to 10 and points 25 and 75, the test points are 2.5 and 7.5.
                double diff = instrument.InputRange.URV - instrument.InputRange.LRV;
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    if (amsDevice.TestDef.Test.TestPoint[i].HasValue)
                    {
                        pointList.Add(new DITPoint((amsDevice.TestDef.Test.TestPoint[i].Value * diff * 0.01 + instrument.InputRange.LRV), decimals));
                    }
                }
                // Transmitter test settings with LoopCurrent off, one upscale pass, a 5 second
                // dwell and a 2 second interval.
                instrument.TestInfo = new DITTestInfo()
                {
                    IndicationEnable = true,
                    ProcessSetting = new DITTransmitterProcessTestSettings()
                    {
                        LoopCurrent = false,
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
                DPC2.Entity.Log.Error(string.Format("Create SignalIsolator failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create SignalIsolator failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Builds a loop transmitter, which GetDeviceType picks when input and output share unit
        /// type and generic bounds, so only the input range is built and it serves as the output
        /// too.
        /// </summary>
        private static bool CreatLoopTransmitter(DownloadTag amsDevice, out DIInstrument instrument)
        {
            DPC2.Entity.Log.Info("start CreatLoopTransmitter");
            instrument = new DILoopTransmitter() { Category = InstrumentCategory.LoopTransmitter };
            try
            {
                instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);

                var unit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                // Missing generic bounds give a null range, which then fails into the catch when
                // its bounds are read.
                instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, unit, GetUnitType(unit));

                // One range object serves both sides, so the span segment over the output range
                // uses the input bounds.
                instrument.OutputRange = instrument.InputRange;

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
                // Points scale the shared range: with 4 to 20 and a point of 25 the test point is
                // 25 * 16 * 0.01 + 4 = 8.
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
                    ProcessSetting = new DITTransmitterProcessTestSettings()
                    {
                        LoopCurrent = false,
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
                DPC2.Entity.Log.Error(string.Format("Create LoopTransmitter failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create LoopTransmitter failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
        }


        /// <summary>
        /// Builds a limit switch from a generic current or voltage input. The input range is reused
        /// as output, the error is checked as found only against TripTolerance percent, and the
        /// test has a single point at the trip set point.
        /// </summary>
        private static bool CreatLimitSwitch(DownloadTag amsDevice, out DIInstrument instrument)
        {
            DPC2.Entity.Log.Info("start CreatLimitSwitch");
            instrument = new DILimitSwitch() { Category = InstrumentCategory.LimitSwitch };
            try
            {
                instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);

                var unit = Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                // GenericData is read whatever the block kind; GetDeviceType reaches a limit
                // switch only from Current or Voltage, which come from a generic input.
                instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV, unit, GetUnitType(unit));

                instrument.OutputRange = instrument.InputRange;

                instrument.XferFunction = GetDIXferFunction((XferFunType)Entity.XferFunctionMapping((UInt16)amsDevice.RelationDef.RelType, DataSource.AMS));
                if (instrument.XferFunction is DIStandardXferFunction)
                {
                    (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
                    (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
                }

                // Switches are checked as found only.
                instrument.TError = new DITError()
                {
                    CalType = ErrorCalType.AsFoundOnly,
                    DivideType = ErrorDivideType.AllowsToDivide,
                    Errors = new DISegmentError[1],
                };

                // The segment covers the input range, shared with the output, and uses
                // TripTolerance as its percent tolerance.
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
                // The only test point is the trip set point, with no span scaling.
                pointList.Add(new DITPoint(amsDevice.TestDef.SwitchTest.TripSetPoint, decimals));
                // ProcessMode is upscale for TripDirection 0 and downscale otherwise. After the
                // settings, Form 0 gives a Hi set action, the deadband spans 0 to ResetDeadband,
                // the set point is shown with 3 decimals, and RampTime becomes the unsigned
                // TestTime.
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
                (instrument as DILimitSwitch).SetActionType = (amsDevice.OutputDef.Switch.Form == 0) ? SwitchSetActionType.Hi : SwitchSetActionType.Low;
                (instrument as DILimitSwitch).SwitchCategory = (SwitchCategory)Entity.SwitchCategoryMapping(amsDevice.OutputDef.Switch.ContactType, DataSource.AMS);
                (instrument as DILimitSwitch).SetPoint = amsDevice.TestDef.SwitchTest.TripSetPoint;
                (instrument as DILimitSwitch).DeadbandMax = amsDevice.TestDef.SwitchTest.ResetDeadband;
                (instrument as DILimitSwitch).DeadbandMin = 0;
                (instrument as DILimitSwitch).SetpointDecimals = 3;
                (instrument as DILimitSwitch).TestTime = (uint)amsDevice.TestDef.SwitchTest.RampTime;
   
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a null range or a null instrument from the base setup,
                // is logged and returns false.
                DPC2.Entity.Log.Error(string.Format("Create LimitSwitch failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create LimitSwitch failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
        }
    }
}
