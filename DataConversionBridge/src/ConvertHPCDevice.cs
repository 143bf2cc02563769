/*
 * Converts an AMS download tag into a DIInstrument for the calibrator, reporting success as a bool
 * and logging every failure instead of throwing. Get810Instrumnet first classifies the device with
 * GetDeviceType, which looks at the input and output block types and at unit types resolved
 * through DataTypeMap.Entity and GetUnitType. It then passes that type to ConvertToDIInstrument,
 * which builds input and output IO descriptions, scales the percentage test points into
 * engineering values and constructs the matching instrument subclass. IsDataComplete runs last as
 * a structural check. All AMS codes for units, pressure types and transfer functions go through
 * the shared DataTypeMap.Entity mapping with DataSource.AMS.
 */
using System;
using System.Collections.Generic;

using static DataConversionBridge.HPCDevice;

using Selbera.Comm.Devices.HPCTask;
using Selbera.Comm.Data.Common;

namespace DataConversionBridge
{
    class ConvertHPCDevice
    {
        /// <summary>
        /// Public entry point: classifies the tag, then converts it. Any exception from
        /// classification or conversion is logged with message and stack trace and turned into
        /// false. A false result can still come with a non-null instrument when construction
        /// succeeded but IsDataComplete rejected it, so callers should check the return value
        /// rather than only test the out value for null.
        /// </summary>
        public static bool Get810Instrumnet(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument)
        {
            // The out parameter must be assigned before the try so that it has a defined null
            // value when GetDeviceType throws.
            instrument = null;
            try
            {
                return ConvertToDIInstrument(amsDevice, out instrument, GetDeviceType(amsDevice));
            }
            catch (Exception ex)
            {
                Entity.Log.Error(string.Format("Get810Instrumnet failed, error message: {0}", ex.Message));
                Entity.Log.Error(string.Format("Get810Instrumnet failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Builds the concrete instrument for an already chosen device type. The fields shared by
        /// all types are gathered first, then each case in the switch builds its own input and
        /// output descriptions and calls its own constructor. Unsupported combinations log and
        /// return false with instrument left null. Success is decided only by IsDataComplete on the
        /// built object.
        /// </summary>
        private static bool ConvertToDIInstrument(FCINTF.DataStructure.DownloadTag amsDevice, out DIInstrument instrument, DeviceType deviceType)
        {
            Entity.Log.Info(string.Format("start ConvertToDIInstrument, deviceType: {0}", deviceType));
            instrument = null;
            // GetDeviceType returns None for unsupported block types, so this rejects them before
            // any field is read.
            if (deviceType == DeviceType.None)
            {
                Entity.Log.Error(string.Format("Unsupported deviceType: {0}", deviceType));
                return false;
            }
            try
            {
                #region general instrument parameters

                // A fresh Guid is made on every call, so converting the same tag twice gives two
                // instruments with different ids.
                Guid id = System.Guid.NewGuid();
                TaskCreationFlags flags = TaskCreationFlags.AMS_Create;
                string name = amsDevice.DeviceTag;
                Entity.Log.Info(string.Format("deviceName: {0}", name));
                string serialNo = amsDevice.DeviceSerialNum;
                string deviceLocalCalibrator = amsDevice.LocationInCalibrator;
                string description = "";
                // Default tolerance for every type comes from the test's maximum error limit; the
                // pressure switch case replaces it with the trip tolerance.
                float tolerance = amsDevice.TestDef.Test.MaxErrorLimit;
                DIDeviceIO inputInfo;
                DIDeviceIO outputInfo;
                DateTime createTime;
                // The chained assignment gives creation and update time the same timestamp.
                DateTime updateTime = createTime = DateTime.Now;
                XferFunTypes xferFun = (XferFunTypes)DataTypeMap.Entity.XferFunctionMapping((ushort)amsDevice.RelationDef.RelType, DataSource.AMS);
                int statisCounter = 1;
                ProcessMode processMode = ProcessMode.WET;
                // Test points are percentages of the input span at this stage; each case that uses
                // them rescales the array into engineering values.
                List<float> calPointsList = new List<float>();
                for (int i = 0; i < amsDevice.TestDef.Test.NumTestPoints; i++)
                {
                    // Null entries among the first NumTestPoints slots are skipped, so the array
                    // can be shorter than NumTestPoints and the remaining points shift down
                    // without gaps.
                    if (amsDevice.TestDef.Test.TestPoint[i] != null)
                    {
                        calPointsList.Add((float)(amsDevice.TestDef.Test.TestPoint[i]));
                    }
                }
                float[] calPoints = calPointsList.ToArray();
                Entity.Log.Info(string.Format("calPoints count: {0}", calPoints.Length));
                // The instrument-level pressure type always comes from the input pressure block,
                // even for device types whose input is electrical or generic.
                DIPressureType pressureType = (DIPressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS);
                // Every IO description built below uses the same decimal digit count.
                int decimalDigits = GetDecimal();
                switch (deviceType)
                {
                    // A digital gauge reads and shows the same pressure, so input and output share
                    // one DIDeviceIO instance.
                    case DeviceType.PressureDigitalGauge:
                        inputInfo = new DIDeviceIO(
                            IOType.Pressure,
                            amsDevice.InputDef.PressureData.LRV,
                            amsDevice.InputDef.PressureData.URV,
                            decimalDigits,
                            new DIUnit()
                            {
                                Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.PressureData.Units, DataSource.AMS),
                                Name = "",
                                UnitType = DIUnitType.Pressure
                            },
                            (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS));
                        outputInfo = inputInfo;
                        // Fixed repeat count handed to the gauge constructor; tolerance is also
                        // passed twice, once as the general tolerance and once as the final
                        // argument.
                        ushort repeatNumber = 100;
                        float range = inputInfo.URV - inputInfo.LRV;
                        for (int i = 0; i < calPoints.Length; i++)
                        {
                            // Maps percent to input units: with LRV 0, URV 200 and a test point of
                            // 25, the result is 0 + 25 * 0.01 * 200 = 50.
                            calPoints[i] = inputInfo.LRV + calPoints[i] * 0.01f * range;
                        }
                        instrument = new DIInstrumentPressureDigitialGauge(
                            id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance,
                            inputInfo, outputInfo,
                            createTime, updateTime, xferFun, statisCounter, processMode, calPoints, pressureType, repeatNumber, tolerance);
                        break;
                    case DeviceType.PressureTransmitter:
                        // The transmitter input range and units come from the pressure block when
                        // the input is a pressure block, otherwise from the generic block; the
                        // pressure type below is still read from PressureData in both cases.
                        float inputLRV = (amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE ? amsDevice.InputDef.PressureData.LRV : amsDevice.InputDef.GenericData.LRV);
                        float inputURV = (amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE ? amsDevice.InputDef.PressureData.URV : amsDevice.InputDef.GenericData.URV);
                        FCINTF.DataStructure.UnitCodes unitCodes = (amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE ? amsDevice.InputDef.PressureData.Units : amsDevice.InputDef.GenericData.Units);
                        ushort inputUnitID = DataTypeMap.Entity.UnitsMapping((ushort)unitCodes, DataSource.AMS);
                        inputInfo = new DIDeviceIO(
                            IOType.Pressure,
                            inputLRV,
                            inputURV,
                            decimalDigits,
                            new DIUnit()
                            {
                                Id = inputUnitID,
                                Name = "",
                                UnitType = DIUnitType.Pressure
                            },
                            (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS));
                        // A HART output block supplies its limits as LSL and USL, while other
                        // output blocks use the generic LRV and URV.
                        bool hartOutput = amsDevice.OutputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_HART;
                        ushort outputUnitID = DataTypeMap.Entity.UnitsMapping((ushort)(hartOutput ? amsDevice.OutputDef.HartData.Units : amsDevice.OutputDef.GenericData.Units), DataSource.AMS);
                        outputInfo = new DIDeviceIO(
                            IOType.Electrical,
                            hartOutput ? amsDevice.OutputDef.HartData.LSL : amsDevice.OutputDef.GenericData.LRV,
                            hartOutput ? amsDevice.OutputDef.HartData.USL : amsDevice.OutputDef.GenericData.URV,
                            decimalDigits,
                            new DIUnit()
                            {
                                Id = outputUnitID,
                                Name = "",
                                UnitType = GetUnitType(outputUnitID),
                            },
                            PressureType.None);
                        // Defaults are Analog and ASCENDING; they change only when the
                        // communication type is HART.
                        TransmitterTypes outputType = TransmitterTypes.Analog;
                        TransmitterProcessTypes processType = TransmitterProcessTypes.ASCENDING;
                        if (amsDevice.CommDef.CommType == FCINTF.DataStructure.CommType.HART)
                        {
                            outputType = TransmitterTypes.HART;
                            // With a HART block id of 80, a current output selects CA; otherwise,
                            // if output and input units resolve to the same unit type, PV is
                            // chosen. Any other id keeps ASCENDING.
                            if (amsDevice.CommDef.HartData.BlockId == 80 && GetUnitType(outputUnitID) == DIUnitType.Current)
                            {
                                processType = TransmitterProcessTypes.CA;
                            }
                            else if (amsDevice.CommDef.HartData.BlockId == 80 && GetUnitType(outputUnitID) == GetUnitType(inputUnitID))
                            {
                                processType = TransmitterProcessTypes.PV;
                            }
                        }
                        // Test points are scaled against the input range, since the transmitter is
                        // driven by applied pressure.
                        range = inputInfo.URV - inputInfo.LRV;
                        for (int i = 0; i < calPoints.Length; i++)
                        {
                            calPoints[i] = inputInfo.LRV + calPoints[i] * 0.01f * range;
                        }
                        instrument = new DIInstrumentPressureTransmitter(
                            id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance,
                            inputInfo, outputInfo,
                            createTime, updateTime, xferFun, statisCounter, processMode, calPoints, pressureType, outputType, processType);
                        break;
                    case DeviceType.PressureSwitch:
                        inputInfo = new DIDeviceIO(
                            IOType.Pressure,
                            amsDevice.InputDef.PressureData.LRV,
                            amsDevice.InputDef.PressureData.URV,
                            decimalDigits,
                            new DIUnit()
                            {
                                Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.PressureData.Units, DataSource.AMS),
                                Name = "",
                                UnitType = DIUnitType.Pressure
                            },
                            (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS));
                        // A pressure switch is also described by its pressure input alone, so the
                        // output reuses the input description.
                        outputInfo = inputInfo;
                        float tripSetPoint = amsDevice.TestDef.SwitchTest.TripSetPoint;
                        // The switch tolerance replaces the test-level tolerance for this
                        // instrument.
                        tolerance = amsDevice.TestDef.SwitchTest.TripTolerance;
                        // The switch ignores the collected test points and gets four zero-valued
                        // points, which are not scaled.
                        calPoints = new float[4];
                        // Form 0 is taken as normally open; every other form value gives normally
                        // closed.
                        SwitchType switchType = (amsDevice.OutputDef.Switch.Form == 0 ? SwitchType.NO : SwitchType.NC);
                        instrument = new DIInstrumentPressureSwitch(
                            id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance,
                            inputInfo, outputInfo,
                            createTime, updateTime, xferFun, statisCounter, processMode, calPoints, pressureType, tripSetPoint, switchType);
                        break;
                    case DeviceType.IPConverter:
                        // The converter input is read from the generic block and labelled as
                        // current without checking its mapped unit; GetDeviceType selects this
                        // case only when that unit resolved to Current.
                        inputInfo = new DIDeviceIO(
                            IOType.Electrical,
                            amsDevice.InputDef.GenericData.LRV,
                            amsDevice.InputDef.GenericData.URV,
                            decimalDigits,
                            new DIUnit()
                            {
                                Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS),
                                Name = "",
                                UnitType = DIUnitType.Current
                            },
                            PressureType.None);
                        outputInfo = new DIDeviceIO(
                            IOType.Pressure,
                            amsDevice.OutputDef.PressureData.LRV,
                            amsDevice.OutputDef.PressureData.URV,
                            decimalDigits,
                            new DIUnit()
                            {
                                Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.PressureData.Units, DataSource.AMS),
                                Name = "",
                                UnitType = DIUnitType.Pressure
                            },
                            (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.OutputDef.PressureData.PressureType, DataSource.AMS));
                        // Points are scaled over the electrical input span: with LRV 4, URV 20 and
                        // a point of 50, the result is 4 + 50 * 0.01 * 16 = 12.
                        range = inputInfo.URV - inputInfo.LRV;
                        for (int i = 0; i < calPoints.Length; i++)
                        {
                            calPoints[i] = inputInfo.LRV + calPoints[i] * 0.01f * range;
                        }
                        instrument = new DIInstrumentIPConverter(
                            id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance,
                            inputInfo, outputInfo,
                            createTime, updateTime, xferFun, statisCounter, processMode, calPoints, pressureType);
                        break;
                    // The valve opening meter accepts a generic input only when its unit resolves
                    // to current, or a pressure input; any other input block type returns false
                    // without building an instrument.
                    case DeviceType.ValveOpeningMeter:
                        float inputLRV1, inputURV1;
                        ushort inputUnitID1;
                        DIUnitType inputUnitType;
                        if (amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_GENERIC)
                        {
                            inputLRV1 = amsDevice.InputDef.GenericData.LRV;
                            inputURV1 = amsDevice.InputDef.GenericData.URV;
                            inputUnitID1 = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS);
                            inputUnitType = GetUnitType(inputUnitID1);
                            // A generic input whose unit resolves to voltage is rejected here,
                            // even though GetDeviceType accepts voltage input for this type.
                            if (inputUnitType != DIUnitType.Current)
                            {
                                Entity.Log.Error(string.Format("Unsupported deviceType: {0},input unit type: {1}", deviceType, inputUnitType));
                                return false;
                            }
                            inputInfo = new DIDeviceIO(
                                IOType.Electrical,
                                inputLRV1,
                                inputURV1,
                                decimalDigits,
                                new DIUnit()
                                {
                                    Id = inputUnitID1,
                                    Name = "",
                                    UnitType = DIUnitType.Current
                                },
                                PressureType.None);

                        }
                        else if (amsDevice.InputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE)
                        {
                            inputInfo = new DIDeviceIO(
                                IOType.Pressure,
                                amsDevice.InputDef.PressureData.LRV,
                                amsDevice.InputDef.PressureData.URV,
                                decimalDigits,
                                new DIUnit()
                                {
                                    Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.PressureData.Units, DataSource.AMS),
                                    Name = "",
                                    UnitType = DIUnitType.Pressure
                                },
                                (PressureType)DataTypeMap.Entity.PTypeMapping((ushort)amsDevice.InputDef.PressureData.PressureType, DataSource.AMS));
                        }
                        else
                        {
                            Entity.Log.Error(string.Format("Unsupported deviceType: {0},InputDef DevType: {1}", deviceType, amsDevice.InputDef.DevType));
                            return false;
                        }

                        // The output is always read from the generic block and treated as a
                        // position value, whatever the output block type is.
                        outputInfo = new DIDeviceIO(
                            IOType.Value,
                            amsDevice.OutputDef.GenericData.LRV,
                            amsDevice.OutputDef.GenericData.URV,
                            decimalDigits,
                            new DIUnit()
                            {
                                Id = DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS),
                                Name = "",
                                UnitType = DIUnitType.Position
                            },
                            PressureType.None);

                        range = inputInfo.URV - inputInfo.LRV;
                        for (int i = 0; i < calPoints.Length; i++)
                        {
                            calPoints[i] = inputInfo.LRV + calPoints[i] * 0.01f * range;
                        }
                        // This constructor takes no statistics counter, process mode or repeat
                        // data, unlike the other instrument types.
                        instrument = new DIInstrumentValveOpening(
                            id, flags, name, serialNo, deviceLocalCalibrator, description, tolerance,
                            inputInfo, outputInfo,
                            createTime, updateTime, xferFun, calPoints, pressureType);
                        break;
                    // Types that GetDeviceType can return but that have no case here, such as
                    // IIConverter, end up here and are rejected.
                    default:
                        Entity.Log.Error(string.Format("Unsupported deviceType: {0}", deviceType));
                        return false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                Entity.Log.Error(string.Format("ConvertToDIInstrument failed, error message: {0}", ex.Message));
                Entity.Log.Error(string.Format("ConvertToDIInstrument failed, error stacktrace: {0}", ex.StackTrace));
                return false;
            }
            // Reached only after a case has assigned the instrument, so the result depends on the
            // completeness check alone.
            return IsDataComplete(instrument);
        }

        /// <summary>
        /// Builds a unit that has only its mapped Id set; Name and UnitType keep their defaults.
        /// Always returns true.
        /// </summary>
        public static bool GetDIUnit(out DIUnit diUnit, FCINTF.DataStructure.UnitCodes unitCodes)
        {
            diUnit = new DIUnit();
            diUnit.Id = DataTypeMap.Entity.UnitsMapping((ushort)unitCodes, DataSource.AMS);
            return true;
        }

        /// <summary>
        /// Fixed precision of three decimal digits for all input and output descriptions.
        /// </summary>
        private static int GetDecimal()
        {
            return 3;
        }

        /// <summary>
        /// Chooses a device type from the tag's input and output blocks. Each side first becomes a
        /// unit category, either directly from the block type or by mapping the block's unit code
        /// through GetUnitType. Some block types end the decision early. The rest is settled by an
        /// ordered chain of rules in which the first match wins. None means the tag is not
        /// supported.
        /// </summary>
        static DeviceType GetDeviceType(FCINTF.DataStructure.DownloadTag amsDevice)
        {
            DIUnitType inputDevType = DIUnitType.Undefined;
            DIUnitType outputDevType = DIUnitType.Undefined;

            Entity.Log.Info(string.Format("Device Tag: {0}", amsDevice.DeviceTag));
            Entity.Log.Info(string.Format("Input device type: {0}", amsDevice.InputDef.DevType));
            Entity.Log.Info(string.Format("Output device type: {0}", amsDevice.OutputDef.DevType));
            // Input blocks for temperature, frequency, HART and differential temperature return
            // None right away, so the output block is never examined for them.
            switch (amsDevice.InputDef.DevType)
            {
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    inputDevType = DIUnitType.Pressure;
                    break;
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_HART:
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                    return DeviceType.None;
                // Generic and all unlisted input block types are classified by the unit of their
                // generic data; a unit outside every known range gives Undefined.
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_GENERIC:
                default:
                    Entity.Log.Info(string.Format("Input AMS units: {0}", amsDevice.InputDef.GenericData.Units));
                    inputDevType = GetUnitType(DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.InputDef.GenericData.Units, DataSource.AMS));
                    break;
            }

            switch (amsDevice.OutputDef.DevType)
            {
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    outputDevType = DIUnitType.Pressure;
                    // Current into a pressure output returns IPConverter here without waiting for
                    // the rule chain below.
                    if (inputDevType == DIUnitType.Current)
                    {
                        return DeviceType.IPConverter;
                    }
                    break;
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_HART:
                    Entity.Log.Info(string.Format("Output AMS units: {0}", amsDevice.OutputDef.HartData.Units));
                    outputDevType = GetUnitType(DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.HartData.Units, DataSource.AMS));
                    // A HART output whose unit does not resolve to a known type is treated as
                    // position, which can lead to ValveOpeningMeter or PressureTransmitter below.
                    if (outputDevType == DIUnitType.Undefined)
                    {
                        outputDevType = DIUnitType.Position;
                    }
                    break;
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    return DeviceType.None;
                // A switch output means a pressure switch whatever the input type is, as long as
                // the input block was not rejected above.
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_SWITCH:
                    return DeviceType.PressureSwitch;
                case FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_GENERIC:
                default:
                    Entity.Log.Info(string.Format("Output AMS units: {0}", amsDevice.OutputDef.GenericData.Units));
                    outputDevType = GetUnitType(DataTypeMap.Entity.UnitsMapping((ushort)amsDevice.OutputDef.GenericData.Units, DataSource.AMS));
                    break;
            }
            if (amsDevice.OutputDef.DevType == FCINTF.DataStructure.FCIBlockType.FCI_BLKTYPE_SWITCH)
            {
                return DeviceType.PressureSwitch;
            }
            // Rule order matters: a pressure input with an Undefined or Pressure output becomes a
            // gauge before the transmitter rule is tried. For example, a pressure input with a
            // HART output whose unit maps to Current fails the gauge test and matches the
            // transmitter rule.
            if (inputDevType == DIUnitType.Current && outputDevType == DIUnitType.Pressure)
            {
                return DeviceType.IPConverter;
            }
            else if (inputDevType == DIUnitType.Pressure && (outputDevType == DIUnitType.Undefined || outputDevType == DIUnitType.Pressure))
            {
                return DeviceType.PressureDigitalGauge;
            }
            else if ((inputDevType == DIUnitType.Pressure && (outputDevType == DIUnitType.Current || outputDevType == DIUnitType.Voltage ||
                (amsDevice.CommDef.CommType == FCINTF.DataStructure.CommType.HART &&
                    (outputDevType == DIUnitType.Position ||
                     outputDevType == DIUnitType.Current)))))
            {
                return DeviceType.PressureTransmitter;
            }
            else if ((inputDevType == DIUnitType.Current || inputDevType == DIUnitType.Voltage) &&
                (outputDevType == DIUnitType.Current || outputDevType == DIUnitType.Voltage))
            {
                return DeviceType.IIConverter;
            }
            else if ((inputDevType == DIUnitType.Pressure || inputDevType == DIUnitType.Current || inputDevType == DIUnitType.Voltage) &&
                outputDevType == DIUnitType.Position)
            {
                return DeviceType.ValveOpeningMeter;
            }
            return DeviceType.None;
        }

        /// <summary>
        /// Puts a mapped unit id into a category by fixed id ranges. The ranges do not overlap, so
        /// the order of the tests does not change the result. For example, 1210 falls in 1209 to
        /// 1214 and gives Current, and 33100 falls in the second pressure range. Ids outside every
        /// listed range or value give Undefined.
        /// </summary>
        private static DIUnitType GetUnitType(ushort unitID)
        {
            if (unitID >= 1000 && unitID <= 1003)
            {
                return DIUnitType.Percent;
            }
            else if (unitID >= 1130 && unitID <= 1158)
            {
                return DIUnitType.Pressure;
            }
            else if (unitID >= 33024 && unitID <= 33279)
            {
                return DIUnitType.Pressure;
            }
            else if (unitID >= 1209 && unitID <= 1214)
            {
                return DIUnitType.Current;
            }
            else if (unitID >= 1240 && unitID <= 1244)
            {
                return DIUnitType.Voltage;
            }
            else if (unitID >= 1281 && unitID <= 1286)
            {
                return DIUnitType.Frequency;
            }
            else if (unitID >= 1342 && unitID <= 1346)
            {
                return DIUnitType.Position;
            }
            else if (unitID == 1588)
            {
                return DIUnitType.Undefined;
            }
            else if (unitID == 2000)
            {
                return DIUnitType.Position;
            }
            else if (unitID == 1005)
            {
                return DIUnitType.Position;
            }
            else
            {
                return DIUnitType.Undefined;
            }
        }

        /// <summary>
        /// Checks that the built instrument has both IO descriptions and that each has a unit.
        /// Every check runs and logs its own failure rather than stopping at the first one, so a
        /// single call can log several problems. The result is false if any check fails.
        /// </summary>
        static bool IsDataComplete(DIInstrument instrument)
        {
            bool retVal = true;
            Entity.Log.Info("Start to check whether the data structure is complete");
            // A null instrument is the only case that returns at once, because the property checks
            // below would throw on it.
            if (instrument == null)
            {
                Entity.Log.Error("instrument is null");
                return false;
            }
            if (instrument.OutputInfo != null)
            {
                if (instrument.OutputInfo.Unit == null)
                {
                    Entity.Log.Error("OutputInfo.Unit is null");
                    retVal = false;
                }
            }
            else
            {
                Entity.Log.Error("OutputInfo is null");
                retVal = false;
            }
            if (instrument.InputInfo != null)
            {
                if (instrument.InputInfo.Unit == null)
                {
                    Entity.Log.Error("InputInfo.Unit is null");
                    retVal = false;
                }
            }
            else
            {
                Entity.Log.Error("InputInfo is null");
                retVal = false;
            }
            return retVal;
        }
    }
}
