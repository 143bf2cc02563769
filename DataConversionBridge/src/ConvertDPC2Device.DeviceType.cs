/*
 * Classifies an AMS download record into one of the DeviceType values that Get326Instrumnet
 * dispatches on. The input block is reduced to a unit type first. Temperature blocks whose units
 * are not Temperature are rejected, and so are frequency blocks whose units are not Volume. The
 * output block is then reduced the same way, and pressure and switch output blocks can decide the
 * device on the spot. The remaining pairs go through ordered rules, and the first rule that fits
 * wins. The out status is FCI_OK exactly when a type other than None is returned.
 */
using System;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Data.Common;
using DataConversionBridge.FCINTF.DataStructure;
using static DataConversionBridge.DataTypeMap;
using Selbera.Json;

namespace DataConversionBridge
{
    public partial class ConvertDPC2Device
    {
        // Device type
        private static DeviceType GetDeviceType(DownloadTag amsDevice, out FCISTATUS ret)
        {
            // iut holds the input's unit type and out_u the output's; the rules after the second
            // switch compare only these two values, plus the comm type and the generic bounds.
            DIUnitType iut = DIUnitType.None;
            DIUnitType out_u = DIUnitType.None;

            DPC2.Entity.Log.Info(String.Format("Device Tag: {0}", amsDevice.DeviceTag));
            DPC2.Entity.Log.Info(String.Format("Input device type: {0}", amsDevice.InputDef.DevType));
            DPC2.Entity.Log.Info(String.Format("Output device type: {0}", amsDevice.OutputDef.DevType));
            // input
            switch (amsDevice.InputDef.DevType)
            {
                // A pressure input block is taken as Pressure without looking at its unit code.
                case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    DPC2.Entity.Log.Info(String.Format("Input AMS units: {0}", amsDevice.InputDef.PressureData.Units));
                    iut = DIUnitType.Pressure;
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                    DPC2.Entity.Log.Info(String.Format("Input AMS units: {0}", amsDevice.InputDef.TempRtdData.Units));
                    // Each temperature block kind maps its AMS unit code through
                    // Entity.UnitsMapping and then GetUnitType; only codes landing in
                    // GetUnitType's Temperature range, 1000 to 1003, are accepted, and any other
                    // code ends classification with FCI_ERR_IN_UNITS.
                    iut = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempRtdData.Units, DataSource.AMS));
                    if (iut != DIUnitType.Temperature)
                    {
                        DPC2.Entity.Log.Error("Unsupported temperature units");
                        ret = FCISTATUS.FCI_ERR_IN_UNITS;
                        return DeviceType.None;
                    }
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                    DPC2.Entity.Log.Info(String.Format("Input AMS units: {0}", amsDevice.InputDef.TempTcData.Units));
                    iut = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempTcData.Units, DataSource.AMS));
                    if (iut != DIUnitType.Temperature)
                    {
                        DPC2.Entity.Log.Error("Unsupported temperature units");
                        ret = FCISTATUS.FCI_ERR_IN_UNITS;
                        return DeviceType.None;
                    }
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    DPC2.Entity.Log.Info(String.Format("Input AMS units: {0}", amsDevice.InputDef.TempMeasRtdData.Units));
                    iut = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempMeasRtdData.Units, DataSource.AMS));
                    if (iut != DIUnitType.Temperature)
                    {
                        DPC2.Entity.Log.Error("Unsupported temperature units");
                        ret = FCISTATUS.FCI_ERR_IN_UNITS;
                        return DeviceType.None;
                    }
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    DPC2.Entity.Log.Info(String.Format("Input AMS units: {0}", amsDevice.InputDef.TempMeasTcData.Units));
                    iut = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.InputDef.TempMeasTcData.Units, DataSource.AMS));
                    if (iut != DIUnitType.Temperature)
                    {
                        DPC2.Entity.Log.Error("Unsupported temperature units");
                        ret = FCISTATUS.FCI_ERR_IN_UNITS;
                        return DeviceType.None;
                    }
                    break;
                case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    DPC2.Entity.Log.Info(String.Format("Input AMS units: {0}", amsDevice.InputDef.FrequencyData.Units));
                    // A frequency input must map to Volume, which GetUnitType gives only for code
                    // 1077; anything else is an input-units error.
                    iut = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.InputDef.FrequencyData.Units, DataSource.AMS));
                    if (iut != DIUnitType.Volume)
                    {
                        DPC2.Entity.Log.Error("Unsupported frequency units");
                        ret = FCISTATUS.FCI_ERR_IN_UNITS;
                        return DeviceType.None;
                    }
                    break;
                // HART and differential temperature input blocks are refused as inputs outright,
                // so they report a type error rather than a units error.
                case FCIBlockType.FCI_BLKTYPE_HART:
                case FCIBlockType.FCI_BLKTYPE_DIFFTEMP:
                    ret = FCISTATUS.FCI_ERR_IN_TYPE;
                    return DeviceType.None;
                // Generic and unlisted block kinds take their unit type from GenericData with no
                // check; this is the only path that can yield Current, Voltage or Flux on the
                // input side.
                case FCIBlockType.FCI_BLKTYPE_GENERIC:
                default:
                    DPC2.Entity.Log.Info(String.Format("Input AMS units: {0}", amsDevice.InputDef.GenericData.Units));
                    iut = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.InputDef.GenericData.Units, DataSource.AMS));
                    break;
            }

            DPC2.Entity.Log.Info(String.Format("inputUnitType: {0}", iut));
            // output
            switch (amsDevice.OutputDef.DevType)
            {
                // A pressure output decides at once for Pressure input (digital gauge) or Current
                // input (IP converter); any other input breaks out with out_u set to Pressure, and
                // no later rule pairs that with such an input, so it ends in FCI_ERR_INOUT.
                case FCIBlockType.FCI_BLKTYPE_PRESSURE:
                    DPC2.Entity.Log.Info(String.Format("Output AMS units: {0}", amsDevice.OutputDef.PressureData.Units));
                    out_u = DIUnitType.Pressure;

                    DPC2.Entity.Log.Info(String.Format("outputUnitType: {0}", out_u));
                    if (iut == DIUnitType.Pressure)
                    {
                        ret = FCISTATUS.FCI_OK;
                        return DeviceType.PressureDigitalGauge;
                    }
                    else if (iut == DIUnitType.Current)
                    {
                        ret = FCISTATUS.FCI_OK;
                        return DeviceType.IPConverter;
                    }
                    break;
                // A HART output whose unit code has no unit type is treated as Percent, which lets
                // it satisfy the HART branches of the pressure and temperature transmitter rules
                // below.
                case FCIBlockType.FCI_BLKTYPE_HART:
                    DPC2.Entity.Log.Info(String.Format("Output AMS units: {0}", amsDevice.OutputDef.HartData.Units));
                    out_u = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.OutputDef.HartData.Units, DataSource.AMS));
                    if (out_u == DIUnitType.None)
                    {
                        out_u = DIUnitType.Percent;
                    }
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    DPC2.Entity.Log.Info(String.Format("Output AMS units: {0}", amsDevice.OutputDef.TempMeasRtdData.Units));
                    out_u = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.OutputDef.TempMeasRtdData.Units, DataSource.AMS));
                    // Measured temperature output blocks must map to Temperature, otherwise the
                    // status is FCI_ERR_OUT_UNITS.
                    if (out_u != DIUnitType.Temperature)
                    {
                        DPC2.Entity.Log.Error("Unsupported temperature units");
                        ret = FCISTATUS.FCI_ERR_OUT_UNITS;
                        return DeviceType.None;
                    }
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    DPC2.Entity.Log.Info(String.Format("Output AMS units: {0}", amsDevice.OutputDef.TempMeasTcData.Units));
                    out_u = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.OutputDef.TempMeasTcData.Units, DataSource.AMS));
                    if (out_u != DIUnitType.Temperature)
                    {
                        DPC2.Entity.Log.Error("Unsupported temperature units");
                        ret = FCISTATUS.FCI_ERR_OUT_UNITS;
                        return DeviceType.None;
                    }
                    break;
                case FCIBlockType.FCI_BLKTYPE_FREQUENCY:
                    DPC2.Entity.Log.Info(String.Format("Output AMS units: {0}", amsDevice.OutputDef.FrequencyData.Units));
                    out_u = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.OutputDef.FrequencyData.Units, DataSource.AMS));
                    if (out_u != DIUnitType.Volume)
                    {
                        DPC2.Entity.Log.Error("Unsupported frequency units");
                        ret = FCISTATUS.FCI_ERR_OUT_UNITS;
                        return DeviceType.None;
                    }
                    break;
                // A switch output is classified by the input unit type alone and returns before
                // the output type is logged; any other input type, such as Volume or Flux, gives
                // FCI_ERR_INOUT.
                case FCIBlockType.FCI_BLKTYPE_SWITCH:
                    if (iut == DIUnitType.Pressure)
                    {
                        ret = FCISTATUS.FCI_OK;
                        return DeviceType.PressureSwitch;
                    }
                    else if (iut == DIUnitType.Current || iut == DIUnitType.Voltage)
                    {
                        ret = FCISTATUS.FCI_OK;
                        return DeviceType.LimitSwitch;
                    }
                    else if (iut == DIUnitType.Temperature)
                    {
                        ret = FCISTATUS.FCI_OK;
                        return DeviceType.TemperatureSwitch;
                    }
                    ret = FCISTATUS.FCI_ERR_INOUT;
                    return DeviceType.None;
                case FCIBlockType.FCI_BLKTYPE_GENERIC:
                default:
                    DPC2.Entity.Log.Info(String.Format("Output AMS units: {0}", amsDevice.OutputDef.GenericData.Units));
                    out_u = GetUnitType(Entity.UnitsMapping((UInt16)amsDevice.OutputDef.GenericData.Units, DataSource.AMS));
                    break;
            }
            DPC2.Entity.Log.Info(String.Format("outputUnitType: {0}", out_u));
            // The rules below run in order and the first match returns. This one catches a current
            // input with a generic output in a pressure unit, since a pressure output block with
            // current input already returned above.
            if (iut == DIUnitType.Current && out_u == DIUnitType.Pressure)
            {
                ret = FCISTATUS.FCI_OK;
                return DeviceType.IPConverter;
            }
            else if (iut == DIUnitType.Pressure)
            {
                // A pressure input becomes a transmitter when the output is Current or Voltage, or
                // when the device communicates over HART and the output is Percent; for example a
                // generic input with code 1140 and a HART output whose code has no type, turned
                // into Percent above, on a HART device gives PressureTransmitter.
                if (out_u == DIUnitType.Current || out_u == DIUnitType.Voltage || (amsDevice.CommDef.CommType == CommType.HART && (out_u == DIUnitType.Percent || out_u == DIUnitType.Current)))
                {
                    ret = FCISTATUS.FCI_OK;
                    return DeviceType.PressureTransmitter;
                }
            }

            // Pressure in and pressure out reaches here only when the output is not a pressure
            // block, for example a generic output in a pressure unit.
            if (iut == DIUnitType.Pressure && out_u == DIUnitType.Pressure)
            {
                ret = FCISTATUS.FCI_OK;
                return DeviceType.PressureDigitalGauge;
            }

            if (iut == DIUnitType.Current || iut == DIUnitType.Voltage)
            {
                if (out_u == DIUnitType.Current || out_u == DIUnitType.Voltage)
                {
                    // Equal unit types and equal generic LRV and URV on both sides make a loop
                    // transmitter; any difference in type or bounds, such as current in and
                    // voltage out, makes a signal isolator.
                    if (iut == out_u && amsDevice.InputDef.GenericData.LRV == amsDevice.OutputDef.GenericData.LRV && amsDevice.InputDef.GenericData.URV == amsDevice.OutputDef.GenericData.URV)
                    {
                        ret = FCISTATUS.FCI_OK;
                        return DeviceType.LoopTransmitter;
                    }
                    else
                    {
                        ret = FCISTATUS.FCI_OK;
                        return DeviceType.SignalIsolator;
                    }
                }
            }

            // A temperature input either returns a device or fails here; it never reaches the
            // flowmeter rules.
            if (iut == DIUnitType.Temperature)
            {
                if (out_u == DIUnitType.Temperature)
                {
                    ret = FCISTATUS.FCI_OK;
                    return DeviceType.TemperatureIndicator;
                }
                else if (out_u == DIUnitType.Current || out_u == DIUnitType.Voltage || (amsDevice.CommDef.CommType == CommType.HART && (out_u == DIUnitType.Percent || out_u == DIUnitType.Current)))
                {
                    ret = FCISTATUS.FCI_OK;
                    return DeviceType.TemperatureTransmitter;
                }
                else
                {
                    ret = FCISTATUS.FCI_ERR_INOUT;
                    return DeviceType.None;
                }
            }

            // Flux output with a current, voltage or volume input is an instantaneous flowmeter;
            // the reverse pairing below, flux input with such an output, is a vortex flowmeter,
            // and that flux input can only come from a generic input block.
            if (iut == DIUnitType.Current || iut == DIUnitType.Voltage || iut == DIUnitType.Volume)
            {
                if (out_u == DIUnitType.Flux)
                {
                    ret = FCISTATUS.FCI_OK;
                    return DeviceType.InstantaneousFlowmeter;
                }
            }

            if (out_u == DIUnitType.Current || out_u == DIUnitType.Voltage || out_u == DIUnitType.Volume)
            {
                if (iut == DIUnitType.Flux)
                {
                    ret = FCISTATUS.FCI_OK;
                    return DeviceType.VortexFlowmeter;
                }
            }

            // Every pairing not matched above, such as Resistance or Custom on either side, ends
            // here as None with FCI_ERR_INOUT.
            ret = FCISTATUS.FCI_ERR_INOUT;
            return DeviceType.None;
        }

    }
}
