/*
 * Converts one AMS download tag into a DI instrument calibration task for the APC2 device layer.
 * Get811AInstrumnet first classifies the tag with GetDeviceType, which looks at the input and
 * output block kinds and at the unit categories from GetUnitType. It then hands the tag to the
 * builder for that kind. Each builder creates the concrete instrument and fills the shared
 * identity fields through CreateBaseDIInstrumentTask, going through CreateDIPressureInstrumentTask
 * where a pressure type applies. It then adds input and output ranges from GetDITRange, a standard
 * transfer function, one span-based error segment, and test points converted from percent of input
 * span. AMS unit codes, pressure types and enum codes go through DataTypeMap.Entity with
 * DataSource.AMS before use, and builder exceptions are logged and returned as false.
 */
namespace DataConversionBridge
{
  using System;
  using System.Collections.Generic;
  using Selbera.Comm.Data.Common;
  using Selbera.Comm.Devices.APC2.Task.Serialization;
  using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
  using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
  using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
  using Selbera.Comm.Devices.APC2.Task.Serialization.Search;
  using Selbera.Comm.Devices.APC2.Task.Serialization.XFerFunction;
  using Selbera.Comm.Devices.APC2.Task.Types;

  /// <summary>
  /// Stateless static helper; every member is static, and the only shared state is the logger
  /// reached through Log.
  /// </summary>
  public class ConvertAPC2Device
  {
    /// <summary>
    /// Reads the logger from APC2.Entity on every access instead of caching it, so a logger
    /// replaced there is picked up by the next log call.
    /// </summary>
    private static Logger Log { get { return APC2.Entity.Log; } }

    /// <summary>
    /// get 811A Instrumnet
    /// </summary>
    /// <param name="amsDevice">AMS device</param>
    /// <param name="instrument">DI Instrument</param>
    /// <returns>process result</returns>
    public static bool Get811AInstrumnet(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
    {
      // Cleared first so that an unclassified tag, which skips every case and reaches the final
      // return, hands back null with false. When a builder fails, the out value is whatever that
      // builder had already assigned, so it can be non-null even when false is returned; callers
      // must check the return value.
      instrument = null;

      // Guards the classification step, whose logging and unit lookups read nested tag fields; the
      // builders catch their own exceptions and report them as false without rethrowing.
      try
      {
        // DeviceType.None, and any other value without a case, falls out of the switch to the
        // final false.
        switch (GetDeviceType(amsDevice))
        {
          case DeviceType.PressureDigitalGauge:
            // Pressure input with no recognised output unit category, as chosen by GetDeviceType.
            return CreatePressureDigitalGauge(amsDevice, out instrument);
          case DeviceType.PressureTransmitter:
            // Pressure input with an electrical output, or a HART tag whose output unit category
            // is percent.
            return CreatePressureTransmitter(amsDevice, out instrument);
          case DeviceType.PressureSwitch:
            // Chosen whenever the output block is a switch block, whatever the units are.
            return CreatePressureSwitch(amsDevice, out instrument);
          case DeviceType.IPConverter:
            // Electrical input with a pressure output.
            return CreateIPConverter(amsDevice, out instrument);
          case DeviceType.IIConverter:
            // Electrical input and electrical output, in either of the two electrical unit
            // categories.
            return CreateIIConverter(amsDevice, out instrument);
          case DeviceType.ValveOpeningMeter:
            // Electrical or pressure input with a percent output, reached only when none of the
            // earlier device tests matched.
            return CreateValveOpeningMeter(amsDevice, out instrument);
        }
      }
      catch (Exception e)
      {
        // The message and the stack trace go into two separate log entries.
        Log.Error(string.Format("Get811AInstrumnet failed, error message: {0}", e.Message));
        Log.Error(string.Format("Get811AInstrumnet failed, error stacktrace: {0}", e.StackTrace));
        return false;
      }

      // Reached only for device types that have no case in the switch.
      return false;
    }

    /// <summary>
    /// Create instrument with base information
    /// </summary>
    /// <param name="amsDevice">ams device</param>
    /// <param name="instrument">DIInstrument instrument</param>
    /// <returns>DIInstrument with base information</returns>
    private static DIInstrument CreateBaseDIInstrumentTask(FCINTF.DataStructure.DownloadTag amsDevice, DIInstrument instrument)
    {
      try
      {
        // A fresh Guid on every call, so converting the same tag twice yields two instruments with
        // different IDs.
        instrument.ID = Guid.NewGuid();
        instrument.Name = amsDevice.DeviceTag;
        instrument.SN = amsDevice.DeviceSerialNum;
        instrument.Note = string.Empty;
        instrument.Owner = string.Empty;
        // LocationInCalibrator is copied as is; the search key built below reuses this value.
        instrument.Location = amsDevice.LocationInCalibrator;
        instrument.Model = string.Empty;

        // create time create information
        instrument.CreationFlag = CreationFlag.CREATE_NEW;
        // Local time, not UTC; UpdateTime is set from this same value so a new instrument starts
        // with equal create and update times.
        instrument.CreateTime = DateTime.Now;
        instrument.UpdateTime = instrument.CreateTime;

        // the last item
        instrument.GroupID = Guid.Empty;
        // New instruments carry no group and no results.
        instrument.ResultCount = 0;

        // set search key
        instrument.SearchKey = new DITaskFuzzySearchKey
        {
          Location = instrument.Location,
          Name = instrument.Name,
          Note = instrument.Note,
          Owner = instrument.Owner,
          SN = instrument.SN
        };
      }
      catch (Exception e)
      {
        Log.Error(string.Format("Create base instrument task failed, error message: {0}", e.Message));
        Log.Error(string.Format("Create base instrument task failed, error stacktrace: {0}", e.StackTrace));
        // Returning null here sends the caller on with a null instrument; the builders' own catch
        // blocks then turn the next member access into a false result.
        return null;
      }

      return instrument;
    }

    /// <summary>
    /// Fills the base fields and then records the mapped pressure type on the instrument. The
    /// instrument must derive from DIPressureInstrument, because the cast below yields null for
    /// other types and setting PType on it throws.
    /// </summary>
    private static DIInstrument CreateDIPressureInstrumentTask(FCINTF.DataStructure.DownloadTag amsDevice, DIInstrument instrument, PressureType pType)
    {
      instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);

      // Starts as GAUGE so that any PressureType without a case below also ends up as gauge.
      DIPressureType dipType = DIPressureType.GAUGE;

      switch (pType)
      {
        case PressureType.GAUGE_PRESSURE:
          dipType = DIPressureType.GAUGE;
          break;
        case PressureType.ABSOLUTE_PRESSURE:
          dipType = DIPressureType.ABSOLUTE;
          break;
        case PressureType.DIFFERENTIAL_PRESSURE:
          dipType = DIPressureType.DIFFERENTIAL;
          break;
        default:
          break;
      }

      (instrument as DIPressureInstrument).PType = dipType;

      // Returns the same object that was passed in, now filled; callers reassign it only for
      // readability.
      return instrument;
    }

    /// <summary>
    /// Builds a digital pressure gauge. Input and output share one pressure range, the error
    /// segment and tolerance come from the tag's pressure data and MaxErrorLimit, and the test
    /// points are percentages of that range.
    /// </summary>
    private static bool CreatePressureDigitalGauge(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
    {
      Log.Info("start CreatePressureDigitalGauge");
      instrument = new DIPressureDigitalGauge() { Category = InstrumentCategory.PRSG };
      try
      {
        // The AMS pressure-type code is mapped to this layer's numbering and then cast; both the
        // ranges and the instrument's DIPressureType depend on it.
        PressureType type = (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);
        instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, type);

        instrument.InputRange = GetDITRange(amsDevice.InputDef.PressureData.LRV, amsDevice.InputDef.PressureData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.PressureData.Units, DataSource.AMS), DIUnitType.PRESSURE, type);
        // The same range object is shared, not copied, so a later change to one range also changes
        // the other.
        instrument.OutputRange = instrument.InputRange;
        // The transfer-function code goes through DataTypeMap before the cast, so an unmapped AMS
        // code is handled by that mapping and not by this class.
        instrument.XferFunction = GetDIXferFunction((XferFunType)DataTypeMap.Entity.XferFunctionMapping((ushort)amsDevice.RelationDef.RelType, DataSource.AMS));
        // GetDIXferFunction always returns a DIStandardXferFunction, so this branch runs and the
        // function's range information points at the same range objects as the instrument.
        if (instrument.XferFunction is DIStandardXferFunction)
        {
          (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
          (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
        }

        // A single error segment is allocated here and filled at index 0 below; more segments
        // would need a larger array.
        instrument.TError = new DITError
        {
          CalType = ErrorCalType.INPUT_OUTPUT,
          DivideType = ErrorDivideType.SPAN,
          Errors = new DISegmentError[1]
        };

        // The segment covers the raw LRV..URV from the tag, and the tolerance is MaxErrorLimit
        // taken as a percentage value.
        DISegmentError diSegError = new DISegmentError
        {
          ErrorType = ErrorType.ERROR,
          SegmentInfo = new DISegmentInfo
          {
            Lower = amsDevice.InputDef.PressureData.LRV,
            LowerDecimals = 3,
            Upper = amsDevice.InputDef.PressureData.URV,
            UpperDecimals = 3,
            Unit = new DIUnit
            {
              Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.PressureData.Units, DataSource.AMS),
              Name = string.Empty,
              UnitType = DIUnitType.PRESSURE
            }
          },
          Tolerace = new DISpanErrorTolerance
          {
            Accuracy = amsDevice.TestDef.Test.MaxErrorLimit,
            AccuracyDecimals = 2,
            ToleranceUnit = new DIUnit
            {
              Id = Unit.Parse("%").Value,
              Name = Unit.Parse("%").Display,
              UnitType = DIUnitType.PERCENT
            }
          }
        };
        // Must follow the DITError creation above, because Errors is still an empty array slot
        // until this assignment.
        instrument.TError.Errors[0] = diSegError;

        // Fixed at 4 decimals by GetDecimal for every builder.
        int decimals = GetDecimal();
        List<DITPoint> tpList = new List<DITPoint>();
        // Span of the input range; a reversed range gives a negative span, and test points then
        // run downward from LRV.
        double span = instrument.InputRange.URV - instrument.InputRange.LRV;

        // Only the first NumTestPoints entries are read, and a NumTestPoints larger than the
        // TestPoint array throws and makes the builder return false.
        for (int narrayIndex = 0; narrayIndex < amsDevice.TestDef.Test.NumTestPoints; narrayIndex++)
        {
          // Unset entries are skipped rather than turned into zero, so the list can hold fewer
          // points than NumTestPoints.
          if (amsDevice.TestDef.Test.TestPoint[narrayIndex].HasValue == false)
          {
            continue;
          }

          // Each entry is a percent of span turned into an engineering value: LRV 0, URV 400 and a
          // point of 25 give 25 * 400 * 0.01 + 0 = 100.
          tpList.Add(new DITPoint(amsDevice.TestDef.Test.TestPoint[narrayIndex].Value * span * 0.01 + instrument.InputRange.LRV, decimals));
        }

        // Indication testing only, with contact testing off. The run does one downward stroke, one
        // reading per point, a 5 s dwell and 2 s between readings.
        instrument.TestInfo = new DITTestInfo
        {
          IndicationEnable = true,
          ContactEnable = false,
          ProcessSetting = new DITDialGaugeProcessTestSettings
          {
            Repeats = 1,
            ProcessMode = DIStroke.DOWN,
            ReadingTimes = 1,
            DwellTimeSeconds = 5,
            ReadingIntervalSeconds = 2,
            TestPointList = tpList,
            ReadoutFormat = ReadoutFormatType.PRESSURE,
            TapEnable = false
          }
        };
      }
      catch (Exception e)
      {
        Log.Error(string.Format("Create Pressure Digital Gauge failed, error message: {0}", e.Message));
        Log.Error(string.Format("Create Pressure Digital Gauge failed, error stacktrace: {0}", e.StackTrace));
        return false;
      }

      // Success here means every field above was assigned without an exception; the values
      // themselves are not validated.
      return true;
    }

    /// <summary>
    /// Builds a pressure switch. The error segment is judged on output (CalType OUTPUT) with
    /// TripTolerance as a percent of span, and the only test point is the trip set point.
    /// </summary>
    private static bool CreatePressureSwitch(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
    {
      Log.Info("start CreatePressureSwitch");
      instrument = new DIPressureSwitch() { Category = InstrumentCategory.PSWC };
      try
      {
        PressureType type = (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);
        instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, type);

        instrument.InputRange = GetDITRange(amsDevice.InputDef.PressureData.LRV, amsDevice.InputDef.PressureData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.PressureData.Units, DataSource.AMS), DIUnitType.PRESSURE, type);
        // Input and output point to the same range object, as in the digital gauge.
        instrument.OutputRange = instrument.InputRange;

        // Unlike the other builders, the error is calculated on output only.
        instrument.TError = new DITError
        {
          CalType = ErrorCalType.OUTPUT,
          DivideType = ErrorDivideType.SPAN,
          Errors = new DISegmentError[1]
        };

        instrument.XferFunction = GetDIXferFunction((XferFunType)DataTypeMap.Entity.XferFunctionMapping((ushort)amsDevice.RelationDef.RelType, DataSource.AMS));
        if (instrument.XferFunction is DIStandardXferFunction)
        {
          (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
          (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
        }

        DISegmentError diSegError = new DISegmentError
        {
          ErrorType = ErrorType.ERROR,
          SegmentInfo = new DISegmentInfo
          {
            Lower = amsDevice.InputDef.PressureData.LRV,
            LowerDecimals = 3,
            Upper = amsDevice.InputDef.PressureData.URV,
            UpperDecimals = 3,
            Unit = new DIUnit
            {
              Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.PressureData.Units, DataSource.AMS),
              Name = string.Empty,
              UnitType = DIUnitType.PRESSURE
            }
          },
          Tolerace = new DISpanErrorTolerance
          {
            Accuracy = amsDevice.TestDef.SwitchTest.TripTolerance,
            AccuracyDecimals = 2,
            ToleranceUnit = new DIUnit
            {
              Id = Unit.Parse("%").Value,
              Name = Unit.Parse("%").Display,
              UnitType = DIUnitType.PERCENT
            }
          }
        };
        instrument.TError.Errors[0] = diSegError;

        int decimals = GetDecimal();
        List<DITPoint> tpList = new List<DITPoint>();
        // TripSetPoint is used as an engineering value directly, not as a percent of span, so no
        // span conversion applies here.
        tpList.Add(new DITPoint(amsDevice.TestDef.SwitchTest.TripSetPoint, decimals));

        instrument.TestInfo = new DITTestInfo
        {
          IndicationEnable = true,
          ContactEnable = false,
          ProcessSetting = new DITWithSupplyProcessTestSettings
          {
            Repeats = 1,
            ProcessMode = amsDevice.OutputDef.Switch.TripDirection == 0 ? DIStroke.DOWN : DIStroke.UP,
            ReadingTimes = 1,
            DwellTimeSeconds = 5,
            ReadingIntervalSeconds = 2,
            TestPointList = tpList,
            RunningSupplyType = SupplyType.INTERNAL,
            ESourceLoopPower = false,
            RunningSupplyValue = 0
          }
        };

        (instrument as DIPressureSwitch).SetActionType = (SwitchSetActionType)DataTypeMap.Entity.SwitchSetActionTypeMapping(amsDevice.OutputDef.Switch.Form, DataSource.AMS);
        (instrument as DIPressureSwitch).SwitchCategory = (SwitchCategory)DataTypeMap.Entity.SwitchCategoryMapping(amsDevice.OutputDef.Switch.ContactType, DataSource.AMS);
        (instrument as DIPressureSwitch).SetPoint = amsDevice.TestDef.SwitchTest.TripSetPoint;
        (instrument as DIPressureSwitch).DeadbandMax = amsDevice.TestDef.SwitchTest.ResetDeadband;
        (instrument as DIPressureSwitch).DeadbandMin = -amsDevice.TestDef.SwitchTest.ResetDeadband;
        (instrument as DIPressureSwitch).SetpointDecimals = 3;
      }
      catch (Exception e)
      {
        Log.Error(string.Format("Create pressure switch failed, error message: {0}", e.Message));
        Log.Error(string.Format("Create pressure switch failed, error stacktrace: {0}", e.StackTrace));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Builds a current-to-pressure converter: an electrical input range, a pressure output range,
    /// and error and test points on the input range.
    /// </summary>
    private static bool CreateIPConverter(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
    {
      Log.Info("start CreateIPConverter");
      instrument = new DIIPConverter() { Category = InstrumentCategory.VP };
      try
      {
        // The pressure type is read from the output block, because the pressure side of this
        // device is its output.
        PressureType type = (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.OutputDef.PressureData.PressureType, DataSource.AMS);
        instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, type);

        // The three-argument overload yields a plain range, or null when either bound is unset; a
        // null range makes the span step below throw, so the builder returns false.
        instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS), DIUnitType.EL);

        instrument.OutputRange = GetDITRange(amsDevice.OutputDef.PressureData.LRV, amsDevice.OutputDef.PressureData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.PressureData.Units, DataSource.AMS), DIUnitType.PRESSURE, type);

        instrument.XferFunction = GetDIXferFunction((XferFunType)DataTypeMap.Entity.XferFunctionMapping((ushort)amsDevice.RelationDef.RelType, DataSource.AMS));
        if (instrument.XferFunction is DIStandardXferFunction)
        {
          (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
          (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
        }

        instrument.TError = new DITError
        {
          CalType = ErrorCalType.INPUT_OUTPUT,
          DivideType = ErrorDivideType.SPAN,
          Errors = new DISegmentError[1]
        };

        // The segment is built from the instrument's input range and unit, not straight from the
        // tag, so it follows whatever GetDITRange produced.
        DISegmentError diSegError = new DISegmentError
        {
          ErrorType = ErrorType.ERROR,
          SegmentInfo = new DISegmentInfo
          {
            Lower = instrument.InputRange.LRV,
            LowerDecimals = 3,
            Upper = instrument.InputRange.URV,
            UpperDecimals = 3,
            Unit = new DIUnit
            {
              Id = instrument.InputRange.Unit.Id,
              Name = string.Empty,
              UnitType = instrument.InputRange.Unit.UnitType
            }
          },
          Tolerace = new DISpanErrorTolerance
          {
            Accuracy = amsDevice.TestDef.Test.MaxErrorLimit,
            AccuracyDecimals = 2,
            ToleranceUnit = new DIUnit
            {
              Id = Unit.Parse("%").Value,
              Name = Unit.Parse("%").Display,
              UnitType = DIUnitType.PERCENT
            }
          }
        };
        instrument.TError.Errors[0] = diSegError;

        int decimals = GetDecimal();
        List<DITPoint> tpList = new List<DITPoint>();
        // Test points are spread over the electrical input span, not over the pressure output.
        double span = instrument.InputRange.URV - instrument.InputRange.LRV;

        for (int narrayIndex = 0; narrayIndex < amsDevice.TestDef.Test.NumTestPoints; narrayIndex++)
        {
          if (amsDevice.TestDef.Test.TestPoint[narrayIndex].HasValue == false)
          {
            continue;
          }

          tpList.Add(new DITPoint(amsDevice.TestDef.Test.TestPoint[narrayIndex].Value * span * 0.01 + instrument.InputRange.LRV, decimals));
        }

        // These settings match the digital gauge's, including the pressure readout format.
        instrument.TestInfo = new DITTestInfo
        {
          IndicationEnable = true,
          ContactEnable = false,
          ProcessSetting = new DITDialGaugeProcessTestSettings
          {
            Repeats = 1,
            ProcessMode = DIStroke.DOWN,
            ReadingTimes = 1,
            DwellTimeSeconds = 5,
            ReadingIntervalSeconds = 2,
            TestPointList = tpList,
            ReadoutFormat = ReadoutFormatType.PRESSURE,
            TapEnable = false
          }
        };
      }
      catch (Exception e)
      {
        Log.Error(string.Format("Create IPConverter failed, error message: {0}", e.Message));
        Log.Error(string.Format("Create IPConverter failed, error stacktrace: {0}", e.StackTrace));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Builds a pressure transmitter. The input may come from the pressure block or the generic
    /// block, and the output is a generic range whose unit category is worked out from its mapped
    /// unit code. HART tags also get a HART process type.
    /// </summary>
    private static bool CreatePressureTransmitter(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
    {
      Log.Info("start CreatePressureTransmitter");
      instrument = new DIPressureTransmitter { Category = InstrumentCategory.PTM };
      try
      {
        PressureType type = (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);
        instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, type);

        // The three choices below all test the same DevType, so bounds and units always come from
        // the same block: pressure data for a pressure block, generic data for anything else.
        var lrv = amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE ? amsDevice.InputDef.PressureData.LRV : amsDevice.InputDef.GenericData.LRV;
        var urv = amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE ? amsDevice.InputDef.PressureData.URV : amsDevice.InputDef.GenericData.URV;
        var unit = amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE ? amsDevice.InputDef.PressureData.Units : amsDevice.InputDef.GenericData.Units;

        ushort inputUnit = DataTypeMap.Entity.UnitsMapping((ushort)unit, DataSource.AMS);
        // The input range is tagged PRESSURE even when the values came from the generic block.
        instrument.InputRange = GetDITRange(lrv, urv, inputUnit, DIUnitType.PRESSURE, type);

        ushort outputUnit = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS);
        // The output's unit category is derived with GetUnitType, so it can be EL, ELLm, PERCENT
        // or another category, depending on the mapped code.
        instrument.OutputRange = GetDITRange(amsDevice.OutputDef.GenericData.LRV, amsDevice.OutputDef.GenericData.URV, outputUnit, GetUnitType(outputUnit));

        instrument.XferFunction = GetDIXferFunction((XferFunType)DataTypeMap.Entity.XferFunctionMapping((ushort)amsDevice.RelationDef.RelType, DataSource.AMS));
        if (instrument.XferFunction is DIStandardXferFunction)
        {
          (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
          (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
        }

        instrument.TError = new DITError
        {
          CalType = ErrorCalType.INPUT_OUTPUT,
          DivideType = ErrorDivideType.SPAN,
          Errors = new DISegmentError[1]
        };

        // The error segment uses the output generic range and is labelled EL whatever the output
        // unit category is.
        DISegmentError diSegError = new DISegmentError
        {
          ErrorType = ErrorType.ERROR,
          SegmentInfo = new DISegmentInfo
          {
            Lower = amsDevice.OutputDef.GenericData.LRV,
            LowerDecimals = 3,
            Upper = amsDevice.OutputDef.GenericData.URV,
            UpperDecimals = 3,
            Unit = new DIUnit
            {
              Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS),
              Name = string.Empty,
              UnitType = DIUnitType.EL
            }
          },
          Tolerace = new DISpanErrorTolerance
          {
            Accuracy = amsDevice.TestDef.Test.MaxErrorLimit,
            AccuracyDecimals = 2,
            ToleranceUnit = new DIUnit
            {
              Id = Unit.Parse("%").Value,
              Name = Unit.Parse("%").Display,
              UnitType = DIUnitType.PERCENT
            }
          }
        };
        instrument.TError.Errors[0] = diSegError;

        int decimals = GetDecimal();
        List<DITPoint> tpList = new List<DITPoint>();
        // Test points are percentages of the input (pressure) span, even though error is judged on
        // the output segment.
        double span = instrument.InputRange.URV - instrument.InputRange.LRV;

        for (int narrayIndex = 0; narrayIndex < amsDevice.TestDef.Test.NumTestPoints; narrayIndex++)
        {
          if (amsDevice.TestDef.Test.TestPoint[narrayIndex].HasValue == false)
          {
            continue;
          }

          tpList.Add(new DITPoint(amsDevice.TestDef.Test.TestPoint[narrayIndex].Value * span * 0.01 + instrument.InputRange.LRV, decimals));
        }

        // A 24 supply value and two-wire wiring are set for every transmitter.
        instrument.TestInfo = new DITTestInfo
        {
          IndicationEnable = true,
          ContactEnable = false,
          ProcessSetting = new DITTransmitterProcessTestSettings
          {
            Repeats = 1,
            ProcessMode = DIStroke.DOWN,
            ReadingTimes = 1,
            DwellTimeSeconds = 5,
            ReadingIntervalSeconds = 2,
            TestPointList = tpList,
            RunningSupplyValue = 24,
            WireType = TransmitterWireType.TW2,
          }
        };

        // The HART process type starts as HART_UNDER_CONSTRUCTION and is changed only for block id
        // 80.
        if (amsDevice.CommDef.CommType == FCINTF.DataStructure.CommType.HART)
        {
          (instrument as DIPressureTransmitter).TransmitterType = TransmitterType.HART;
          (instrument as DIPressureTransmitter).HartProcessType = HARTProcessType.HART_UNDER_CONSTRUCTION;

          // The EL test comes first, so with block 80 an EL output gives TP_OUT. Only when the
          // output category differs from EL but equals the input category does TP_PRI apply; any
          // other block id keeps the default.
          if (amsDevice.CommDef.HartData.BlockId == 80 && GetUnitType(outputUnit) == DIUnitType.EL)
          {
            (instrument as DIPressureTransmitter).HartProcessType = HARTProcessType.TP_OUT;
          }
          else if (amsDevice.CommDef.HartData.BlockId == 80 && GetUnitType(outputUnit) == GetUnitType(inputUnit))
          {
            (instrument as DIPressureTransmitter).HartProcessType = HARTProcessType.TP_PRI;
          }
        }
        else
        {
          (instrument as DIPressureTransmitter).TransmitterType = TransmitterType.Ordinary;
          (instrument as DIPressureTransmitter).HartProcessType = HARTProcessType.HART_UNDER_CONSTRUCTION;
        }
      }
      catch (Exception e)
      {
        Log.Error(string.Format("Create PressureTransmitter failed, error message: {0}", e.Message));
        Log.Error(string.Format("Create PressureTransmitter failed, error stacktrace: {0}", e.StackTrace));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Builds a valve opening meter. The input is electrical or pressure depending on the input
    /// block and its units, and the output is a percent range. The error is divided by output
    /// rather than span.
    /// </summary>
    private static bool CreateValveOpeningMeter(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
    {
      Log.Info("start CreateValveOpeningMeter");
      instrument = new DIValveOpeningMeter { Category = InstrumentCategory.VOM };
      try
      {
        // Read from the pressure block even when the generic electrical branch below is taken, so
        // a generic-input meter still carries a mapped pressure type.
        PressureType type = (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);
        instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, type);

        // Only a generic block whose mapped unit falls in the EL category takes the electrical
        // input; every other case, ELLm included, reads the pressure block.
        if (amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_GENERIC &&
          GetUnitType(DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS)) == DIUnitType.EL)
        {
          instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV,
            DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS), DIUnitType.EL);
        }
        else
        {
          instrument.InputRange = GetDITRange(amsDevice.InputDef.PressureData.LRV, amsDevice.InputDef.PressureData.URV,
            DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.PressureData.Units, DataSource.AMS), DIUnitType.PRESSURE, type);
        }

        // The output range is labelled PERCENT whatever unit code the tag gives, while the unit Id
        // itself is still mapped from the tag.
        instrument.OutputRange = GetDITRange(amsDevice.OutputDef.GenericData.LRV, amsDevice.OutputDef.GenericData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS), DIUnitType.PERCENT);

        instrument.XferFunction = GetDIXferFunction((XferFunType)DataTypeMap.Entity.XferFunctionMapping((ushort)amsDevice.RelationDef.RelType, DataSource.AMS));
        if (instrument.XferFunction is DIStandardXferFunction)
        {
          (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
          (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
        }

        // DivideType OUTPUT here, where the other builders use SPAN.
        instrument.TError = new DITError
        {
          CalType = ErrorCalType.INPUT_OUTPUT,
          DivideType = ErrorDivideType.OUTPUT,
          Errors = new DISegmentError[1]
        };

        // The segment follows the chosen input range, so its unit category is EL or PRESSURE
        // according to the branch above.
        DISegmentError diSegError = new DISegmentError
        {
          ErrorType = ErrorType.ERROR,
          SegmentInfo = new DISegmentInfo
          {
            Lower = instrument.InputRange.LRV,
            LowerDecimals = 3,
            Upper = instrument.InputRange.URV,
            UpperDecimals = 3,
            Unit = new DIUnit
            {
              Id = instrument.InputRange.Unit.Id,
              Name = string.Empty,
              UnitType = instrument.InputRange.Unit.UnitType
            }
          },
          Tolerace = new DISpanErrorTolerance
          {
            Accuracy = amsDevice.TestDef.Test.MaxErrorLimit,
            AccuracyDecimals = 2,
            ToleranceUnit = new DIUnit
            {
              Id = Unit.Parse("%").Value,
              Name = Unit.Parse("%").Display,
              UnitType = DIUnitType.PERCENT
            }
          }
        };
        instrument.TError.Errors[0] = diSegError;

        int decimals = GetDecimal();
        List<DITPoint> tpList = new List<DITPoint>();
        // Test points are percentages of whichever input span was chosen.
        double span = instrument.InputRange.URV - instrument.InputRange.LRV;

        for (int narrayIndex = 0; narrayIndex < amsDevice.TestDef.Test.NumTestPoints; narrayIndex++)
        {
          if (amsDevice.TestDef.Test.TestPoint[narrayIndex].HasValue == false)
          {
            continue;
          }

          tpList.Add(new DITPoint(amsDevice.TestDef.Test.TestPoint[narrayIndex].Value * span * 0.01 + instrument.InputRange.LRV, decimals));
        }

        instrument.TestInfo = new DITTestInfo
        {
          IndicationEnable = true,
          ContactEnable = false,
          ProcessSetting = new DITWithSupplyProcessTestSettings
          {
            Repeats = 1,
            ProcessMode = DIStroke.DOWN,
            ReadingTimes = 1,
            DwellTimeSeconds = 5,
            ReadingIntervalSeconds = 2,
            TestPointList = tpList,
            RunningSupplyType = SupplyType.INTERNAL,
            ESourceLoopPower = false,
            RunningSupplyValue = 0
          }
        };
      }
      catch (Exception e)
      {
        Log.Error(string.Format("Create ValveOpeningMeter failed, error message: {0}", e.Message));
        Log.Error(string.Format("Create ValveOpeningMeter failed, error stacktrace: {0}", e.StackTrace));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Builds a current-to-current converter. It calls CreateBaseDIInstrumentTask directly because
    /// it has no pressure type, and both ranges are electrical.
    /// </summary>
    private static bool CreateIIConverter(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
    {
      Log.Info("start CreateIIConverter");
      instrument = new DIIIConverter() { Category = InstrumentCategory.CT };
      try
      {
        // No pressure-type step here, so DIIIConverter does not need to derive from
        // DIPressureInstrument.
        instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);

        // Both ranges are labelled EL even if a tag's units map to ELLm; GetDeviceType accepts
        // either category for this type.
        instrument.InputRange = GetDITRange(amsDevice.InputDef.GenericData.LRV, amsDevice.InputDef.GenericData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS), DIUnitType.EL);
        instrument.OutputRange = GetDITRange(amsDevice.OutputDef.GenericData.LRV, amsDevice.OutputDef.GenericData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS), DIUnitType.EL);

        instrument.XferFunction = GetDIXferFunction((XferFunType)DataTypeMap.Entity.XferFunctionMapping((ushort)amsDevice.RelationDef.RelType, DataSource.AMS));
        if (instrument.XferFunction is DIStandardXferFunction)
        {
          (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
          (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
        }

        instrument.TError = new DITError
        {
          CalType = ErrorCalType.INPUT_OUTPUT,
          DivideType = ErrorDivideType.SPAN,
          Errors = new DISegmentError[1]
        };

        // The error segment spans the output range while the test points below span the input
        // range.
        DISegmentError diSegError = new DISegmentError
        {
          ErrorType = ErrorType.ERROR,
          SegmentInfo = new DISegmentInfo
          {
            Lower = amsDevice.OutputDef.GenericData.LRV,
            LowerDecimals = 3,
            Upper = amsDevice.OutputDef.GenericData.URV,
            UpperDecimals = 3,
            Unit = new DIUnit
            {
              Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS),
              Name = string.Empty,
              UnitType = DIUnitType.EL
            }
          },
          Tolerace = new DISpanErrorTolerance
          {
            Accuracy = amsDevice.TestDef.Test.MaxErrorLimit,
            AccuracyDecimals = 2,
            ToleranceUnit = new DIUnit
            {
              Id = Unit.Parse("%").Value,
              Name = Unit.Parse("%").Display,
              UnitType = DIUnitType.PERCENT
            }
          }
        };
        instrument.TError.Errors[0] = diSegError;

        int decimals = GetDecimal();
        List<DITPoint> tpList = new List<DITPoint>();
        // For example, an input of 4..20 with a test point of 50 gives 50 * 16 * 0.01 + 4 = 12.
        double span = instrument.InputRange.URV - instrument.InputRange.LRV;

        for (int narrayIndex = 0; narrayIndex < amsDevice.TestDef.Test.NumTestPoints; narrayIndex++)
        {
          if (amsDevice.TestDef.Test.TestPoint[narrayIndex].HasValue == false)
          {
            continue;
          }

          tpList.Add(new DITPoint(amsDevice.TestDef.Test.TestPoint[narrayIndex].Value * span * 0.01 + instrument.InputRange.LRV, decimals));
        }

        instrument.TestInfo = new DITTestInfo
        {
          IndicationEnable = true,
          ContactEnable = false,
          ProcessSetting = new DITWithSupplyProcessTestSettings
          {
            Repeats = 1,
            ProcessMode = DIStroke.DOWN,
            ReadingTimes = 1,
            DwellTimeSeconds = 5,
            ReadingIntervalSeconds = 2,
            TestPointList = tpList,
            RunningSupplyType = SupplyType.INTERNAL,
            ESourceLoopPower = false,
            RunningSupplyValue = 0
          }
        };
      }
      catch (Exception e)
      {
        Log.Error(string.Format("Create IIConverter failed, error message: {0}", e.Message));
        Log.Error(string.Format("Create IIConverter failed, error stacktrace: {0}", e.StackTrace));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Builds a pressure transducer. Its pattern matches the transmitter's, except that the running
    /// supply type depends on the output unit category and the supply value is 16.
    /// </summary>
    private static bool CreatePressureTransducer(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
    {
      Log.Info("start CreatePressureTransducer");
      instrument = new DIPressureTransducer { Category = InstrumentCategory.PTD };
      try
      {
        PressureType type = (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);
        instrument = CreateDIPressureInstrumentTask(amsDevice, instrument, type);

        // The bounds come from the pressure block, while the unit code is read from the input's
        // generic block.
        instrument.InputRange = GetDITRange(amsDevice.InputDef.PressureData.LRV, amsDevice.InputDef.PressureData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS), DIUnitType.PRESSURE, type);

        // The output range is labelled EL whatever category its unit maps to, while the supply
        // choice below still checks the real category.
        instrument.OutputRange = GetDITRange(amsDevice.OutputDef.GenericData.LRV, amsDevice.OutputDef.GenericData.URV,
          DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS), DIUnitType.EL);

        instrument.XferFunction = GetDIXferFunction((XferFunType)DataTypeMap.Entity.XferFunctionMapping((ushort)amsDevice.RelationDef.RelType, DataSource.AMS));
        if (instrument.XferFunction is DIStandardXferFunction)
        {
          (instrument.XferFunction as DIStandardXferFunction).InputInfo = instrument.InputRange;
          (instrument.XferFunction as DIStandardXferFunction).OutputInfo = instrument.OutputRange;
        }

        instrument.TError = new DITError
        {
          CalType = ErrorCalType.INPUT_OUTPUT,
          DivideType = ErrorDivideType.SPAN,
          Errors = new DISegmentError[1]
        };

        DISegmentError diSegError = new DISegmentError
        {
          ErrorType = ErrorType.ERROR,
          SegmentInfo = new DISegmentInfo
          {
            Lower = amsDevice.OutputDef.GenericData.LRV,
            LowerDecimals = 3,
            Upper = amsDevice.OutputDef.GenericData.URV,
            UpperDecimals = 3,
            Unit = new DIUnit
            {
              Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS),
              Name = string.Empty,
              UnitType = DIUnitType.EL
            }
          },
          Tolerace = new DISpanErrorTolerance
          {
            Accuracy = amsDevice.TestDef.Test.MaxErrorLimit,
            AccuracyDecimals = 2,
            ToleranceUnit = new DIUnit
            {
              Id = Unit.Parse("%").Value,
              Name = Unit.Parse("%").Display,
              UnitType = DIUnitType.PERCENT
            }
          }
        };
        instrument.TError.Errors[0] = diSegError;

        // Stays NONE when the output unit category is neither EL nor ELLm.
        SupplyType supplyType = SupplyType.NONE;

        // EL output gives an internal supply and ELLm output an external one; other categories
        // leave NONE.
        switch (GetUnitType(DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS)))
        {
          case DIUnitType.EL:
            supplyType = SupplyType.INTERNAL;
            break;
          case DIUnitType.ELLm:
            supplyType = SupplyType.EXTERNAL;
            break;
        }

        int decimals = GetDecimal();
        List<DITPoint> tpList = new List<DITPoint>();
        double span = instrument.InputRange.URV - instrument.InputRange.LRV;

        for (int narrayIndex = 0; narrayIndex < amsDevice.TestDef.Test.NumTestPoints; narrayIndex++)
        {
          if (amsDevice.TestDef.Test.TestPoint[narrayIndex].HasValue == false)
          {
            continue;
          }

          tpList.Add(new DITPoint(amsDevice.TestDef.Test.TestPoint[narrayIndex].Value * span * 0.01 + instrument.InputRange.LRV, decimals));
        }

        instrument.TestInfo = new DITTestInfo
        {
          IndicationEnable = true,
          ContactEnable = false,
          ProcessSetting = new DITWithSupplyProcessTestSettings
          {
            Repeats = 1,
            ProcessMode = DIStroke.DOWN,
            ReadingTimes = 1,
            DwellTimeSeconds = 5,
            ReadingIntervalSeconds = 2,
            TestPointList = tpList,
            RunningSupplyType = supplyType,
            ESourceLoopPower = false,
            RunningSupplyValue = 16
          }
        };
      }
      catch (Exception e)
      {
        Log.Error(string.Format("Create PressureTransducer failed, error message: {0}", e.Message));
        Log.Error(string.Format("Create PressureTransducer failed, error stacktrace: {0}", e.StackTrace));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Get DIUnit
    /// </summary>
    /// <param name="diUnit">DIUnit</param>
    /// <param name="unitCodes">AMS UnitCodes</param>
    /// <returns>process result</returns>
    public static bool GetDIUnit(out DIUnit diUnit, FCINTF.DataStructure.UnitCodes unitCodes)
    {
      // A new DIUnit on every call, so callers never share the object.
      diUnit = new DIUnit();
      diUnit.Id = DataTypeMap.Entity.UnitsMapping((ushort)unitCodes, DataSource.AMS);
      return true;
    }

    /// <summary>
    /// Fills the display defaults and the bounds shared by both GetDITRange overloads. Both lrv and
    /// urv must have values, because reading Value on an empty nullable throws
    /// InvalidOperationException; every caller checks HasValue first.
    /// </summary>
    private static void CreateDITRange(double? lrv, double? urv, DITRange range)
    {
      range.Accuracy = string.Empty;
      // Two display decimals here differ from the three used for segment bounds and the four from
      // GetDecimal for test points.
      range.Decimals = 2;
      range.Digits = 6;
      range.LRV = lrv.Value;
      range.URV = urv.Value;
      range.Name = string.Empty;
      // The setting limits are the full double range, so range values are not clamped here.
      range.Setting = new DITRangeSetting
      {
        DigitsLower = 4,
        DigitsUpper = 6,
        LowerLimit = double.MinValue,
        UpperLimit = double.MaxValue
      };
    }

    /// <summary>
    /// Pressure overload: it always returns a DIPressureRange. When either bound is unset the range
    /// is returned without bounds, pressure type or unit, instead of null.
    /// </summary>
    private static DIPressureRange GetDITRange(double? lrv, double? urv, ushort unit, DIUnitType unitType, PressureType pType)
    {
      // Declared as the base type so that CreateDITRange can fill it, and cast back for the
      // pressure-only field.
      DITRange range = new DIPressureRange();

      if (lrv.HasValue && urv.HasValue)
      {
        CreateDITRange(lrv, urv, range);
        if (range != null)
        {
          (range as DIPressureRange).PType = pType;
          range.Unit = new DIUnit
          {
            Id = unit,
            Name = string.Empty,
            UnitType = unitType
          };
        }
      }

      // The object was created as DIPressureRange, so this cast never yields null.
      return (range as DIPressureRange);
    }

    /// <summary>
    /// Plain overload: it returns null when either bound is unset, so callers that then read LRV or
    /// URV from the result throw, and the builder reports false.
    /// </summary>
    private static DITRange GetDITRange(double? lrv, double? urv, ushort unit, DIUnitType unitType)
    {
      DITRange range = new DITRange();

      if (lrv.HasValue && urv.HasValue)
      {
        CreateDITRange(lrv, urv, range);

        range.Unit = new DIUnit
        {
          Id = unit,
          Name = string.Empty,
          UnitType = unitType
        };

        return range;
      }

      return null;
    }

    /// <summary>
    /// It ignores any distinction between function kinds and always wraps the mapped code in a
    /// standard function. The builders fill its input and output information afterwards.
    /// </summary>
    private static DIXferFunction GetDIXferFunction(XferFunType xferFunType)
    {
      DIStandardXferFunction function = new DIStandardXferFunction();
      function.FunType = xferFunType;

      return function;
    }

    /// <summary>
    /// It is a fixed precision for generated test points and ignores the device and its ranges.
    /// </summary>
    private static int GetDecimal()
    {
      return 4;
    }

    /// <summary>
    /// Works out unit categories for both sides and then tests device kinds in a fixed order,
    /// returning the first match. For example, a pressure input with a generic output whose unit
    /// maps into the EL category is a PressureTransmitter. The same input with a PERCENT output is
    /// a transmitter for a HART tag and a ValveOpeningMeter otherwise, because the transmitter test
    /// runs first.
    /// </summary>
    private static DeviceType GetDeviceType(FCINTF.DataStructure.DownloadTag amsDevice)
    {
      // ALL_GENERAL stays as the category for any block that is neither generic nor pressure, and
      // that default is what marks a digital gauge's output.
      DIUnitType inputUnitType = DIUnitType.ALL_GENERAL;
      DIUnitType outputUnitType = DIUnitType.ALL_GENERAL;

      Log.Info(string.Format("Device Tag: {0}", amsDevice.DeviceTag));
      Log.Info(string.Format("Input device type: {0}", amsDevice.InputDef.DevType));
      Log.Info(string.Format("Output device type: {0}", amsDevice.OutputDef.DevType));

      // For a generic block the category comes from its mapped unit code; a pressure block is
      // taken as PRESSURE without looking at units.
      if (amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_GENERIC)
      {
        Log.Info(string.Format("Input AMS units: {0}", amsDevice.InputDef.GenericData.Units));
        inputUnitType = GetUnitType(DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS));
      }

      if (amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE)
      {
        inputUnitType = DIUnitType.PRESSURE;
      }

      if (amsDevice.OutputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_GENERIC)
      {
        Log.Info(string.Format("Output AMS units: {0}", amsDevice.OutputDef.GenericData.Units));
        outputUnitType = GetUnitType(DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS));
      }

      if (amsDevice.OutputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE)
      {
        outputUnitType = DIUnitType.PRESSURE;
      }

      // Checked before any unit test, so a switch output wins even when the input units would
      // match another type.
      if (amsDevice.OutputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_SWITCH)
      {
        return DeviceType.PressureSwitch;
      }

      if (inputUnitType == DIUnitType.EL && outputUnitType == DIUnitType.PRESSURE)
      {
        return DeviceType.IPConverter;
      }

      if (inputUnitType == DIUnitType.PRESSURE)
      {
        // The second group repeats EL, so beyond the EL and ELLm outputs it only adds PERCENT
        // output on HART tags.
        if (outputUnitType == DIUnitType.EL || outputUnitType == DIUnitType.ELLm ||
          (amsDevice.CommDef.CommType == FCINTF.DataStructure.CommType.HART &&
            (outputUnitType == DIUnitType.PERCENT || outputUnitType == DIUnitType.EL)))
        {
          return DeviceType.PressureTransmitter;
        }
      }

      // Reached only when the output category stayed ALL_GENERAL, either because the output block
      // was neither generic nor pressure or because its unit code mapped to no listed range.
      if (inputUnitType == DIUnitType.PRESSURE && outputUnitType == DIUnitType.ALL_GENERAL)
      {
        return DeviceType.PressureDigitalGauge;
      }

      // Either electrical category on both sides makes an IIConverter, whatever the HART setting.
      if (inputUnitType == DIUnitType.EL || inputUnitType == DIUnitType.ELLm)
      {
        if (outputUnitType == DIUnitType.EL || outputUnitType == DIUnitType.ELLm)
        {
          return DeviceType.IIConverter;
        }
      }

      // An electrical-to-percent tag reaches this test after the IIConverter test fails, and a
      // non-HART pressure-to-percent tag after the transmitter test fails.
      if (inputUnitType == DIUnitType.EL || inputUnitType == DIUnitType.ELLm || inputUnitType == DIUnitType.PRESSURE)
      {
        if (outputUnitType == DIUnitType.PERCENT)
        {
          return DeviceType.ValveOpeningMeter;
        }
      }

      // Any other mix, for example a temperature input, ends here, and Get811AInstrumnet then
      // returns false.
      return DeviceType.None;
    }

    /// <summary>
    /// Sorts a mapped unit code into a category by fixed numeric ranges and single codes; any code
    /// not listed falls through to ALL_GENERAL. For example, 1210 lies in 1209..1214 and gives EL,
    /// while 1500 matches nothing and gives ALL_GENERAL.
    /// </summary>
    private static DIUnitType GetUnitType(ushort unitID)
    {
      if (unitID >= 1000 && unitID <= 1003)
      {
        return DIUnitType.TEMPERATURE;
      }
      else if (unitID >= 1130 && unitID <= 1158)
      {
        return DIUnitType.PRESSURE;
      }
      else if (unitID >= 33024 && unitID <= 33279)
      {
        return DIUnitType.PRESSURE;
      }
      else if (unitID >= 1209 && unitID <= 1214)
      {
        return DIUnitType.EL;
      }
      else if (unitID >= 1240 && unitID <= 1244)
      {
        return DIUnitType.ELLm;
      }
      else if (unitID >= 1281 && unitID <= 1286)
      {
        return DIUnitType.ELV;
      }
      else if (unitID >= 1342 && unitID <= 1346)
      {
        return DIUnitType.PERCENT;
      }
      else if (unitID == 1588)
      {
        return DIUnitType.ALL_GENERAL;
      }
      else if (unitID == 2000)
      {
        return DIUnitType.PERCENT;
      }
      else if (unitID == 1005)
      {
        return DIUnitType.PERCENT;
      }

      return DIUnitType.ALL_GENERAL;
    }
  }
}
