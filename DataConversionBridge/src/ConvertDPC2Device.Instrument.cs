/*
 * Holds the public entry point that turns an AMS download record into a DPC2 instrument, plus the
 * shared setup steps the per-device creators call. Get326Instrumnet stores the group id in the
 * static GroupId, classifies the record with GetDeviceType and hands it to the matching creator.
 * Every creator starts from CreateBaseDIInstrumentTask, which reads that GroupId, so the group
 * must be set before any creator runs. Pressure devices go through CreateDIPressureInstrumentTask
 * and temperature devices through CreatDITemperatureInstrumentTask, which both build on it.
 */
using System;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Data.Common;
using DataConversionBridge.FCINTF.DataStructure;
using static DataConversionBridge.DataTypeMap;
using Selbera.Json;
using DataConversionBridge.FCINTF;

namespace DataConversionBridge
{
    public partial class ConvertDPC2Device
    {
        #region public methods

        // Umbrella function to create DPC2 Instrument based on AMS device type
        public static bool Get326Instrumnet(DownloadTag amsDevice,string group, out DIInstrument instrument, out FCISTATUS ret)
        {
            // instrument stays null when classification fails, and also when an exception escapes
            // before a creator assigns it.
            instrument = null;
            try
            {
                ret = FCISTATUS.FCI_OK;
                GroupId = group;
                // GetDeviceType writes ret; creators that take an out status overwrite it, while
                // for the others the bool is the whole result and ret keeps what GetDeviceType
                // set.
                switch (GetDeviceType(amsDevice, out ret))
                {
                    case DeviceType.PressureDigitalGauge:
                        return CreatePressureDigitalGauge(amsDevice, out instrument);
                    case DeviceType.PressureTransmitter:
                        return CreatePressureTransmitter(amsDevice, out instrument);
                    case DeviceType.PressureSwitch:
                        return CreatePressureSwitch(amsDevice, out instrument);
                    case DeviceType.IPConverter:
                        return CreateIPConverter(amsDevice, out instrument);
                    case DeviceType.SignalIsolator:
                        return CreateSignalIsolator(amsDevice, out instrument);
                    case DeviceType.LoopTransmitter:
                        return CreatLoopTransmitter(amsDevice, out instrument);
                    case DeviceType.LimitSwitch:
                        return CreatLimitSwitch(amsDevice, out instrument);
                    case DeviceType.TemperatureIndicator:
                        return CreatTemperatureIndicator(amsDevice, out instrument, out ret);
                    case DeviceType.TemperatureTransmitter:
                        return CreatTemperatureTransmitter(amsDevice, out instrument, out ret);
                    case DeviceType.TemperatureSwitch:
                        return CreatTemperatureSwitch(amsDevice, out instrument, out ret);
                    case DeviceType.InstantaneousFlowmeter:
                        return CreatInstantaneousFlowmeter(amsDevice, out instrument, out ret); 
                    case DeviceType.VortexFlowmeter:
                        return CreatVortexFlowmeter(amsDevice, out instrument, out ret);
                    // DeviceType.None, which GetDeviceType returns with a specific error status,
                    // lands here and is reported as FCI_ERR_INOUT in place of that status.
                    default:
                        ret = FCISTATUS.FCI_ERR_INOUT;
                        return false;

                }
            }
            catch
            {
                ret = FCISTATUS.FCI_ERR_INOUT;
                return false;
            }

        } 
        #endregion

        #region private methods
        /// <summary>
        /// Fills the identity and bookkeeping fields on the passed instrument and returns that same
        /// object. GroupID is Guid.Empty when GroupId is null or empty; otherwise GroupId is parsed
        /// as a Guid. A string that is not a Guid throws inside the try, which logs and returns
        /// null, and callers then fail on their next use of the instrument.
        /// </summary>
        private static DIInstrument CreateBaseDIInstrumentTask(DownloadTag amsDevice, DIInstrument instrument)
        {
            try
            {
                instrument.ID = Guid.NewGuid();
                instrument.Name = amsDevice.DeviceTag;
                instrument.SN = amsDevice.DeviceSerialNum;
                instrument.Note = "";
                instrument.Owner = "";
                instrument.Location = amsDevice.LocationInCalibrator;
                instrument.Model = "";
                instrument.CreationFlag = CreationFlag.Manual;
                // UpdateTime is copied from CreateTime so both hold the same instant.
                instrument.CreateTime = DateTime.Now;
                instrument.UpdateTime = instrument.CreateTime;

                if (string.IsNullOrEmpty(GroupId))
                {
                    instrument.GroupID = Guid.Empty;
                }
                else
                {
                    instrument.GroupID = new Guid(GroupId);
                }
                instrument.ResultCount = 0;
                // The search key is built last, from the fields set above.
                instrument.SearchKey = new DITaskFuzzySearchKey(instrument.Name, instrument.SN, instrument.Owner, instrument.Location, instrument.Note);

                return instrument;
            }
            catch (Exception ex)
            {
                DPC2.Entity.Log.Error(string.Format("Create base instrument task failed, error message: {0}", ex.Message));
                DPC2.Entity.Log.Error(string.Format("Create base instrument task failed, error stacktrace: {0}", ex.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Runs the base setup, then maps PressureType to DIPressureType: Type111, Type910 and
        /// Type911 map to the matching series, and any other value keeps Series_111. The instrument
        /// must be a DIPressureInstrument, since the cast result is dereferenced.
        /// </summary>
        private static DIInstrument CreateDIPressureInstrumentTask(DownloadTag amsDevice, DIInstrument instrument, PressureType pType)
        {
            instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);
            DIPressureType dIPressureType = DIPressureType.Series_111;
            if (pType == PressureType.Type111)
                dIPressureType = DIPressureType.Series_111;
            else if (pType == PressureType.Type910)
                dIPressureType = DIPressureType.Series_910;
            else if (pType == PressureType.Type911)
                dIPressureType = DIPressureType.Series_911;

            (instrument as DIPressureInstrument).PType = dIPressureType;

            return instrument;
        }


        /// <summary>
        /// Runs the base setup, then fills sensor details from whichever temperature block the
        /// input is. RTD blocks take their wire count from NumWires and leave InnerCJCEnable off.
        /// TC blocks are fixed at two wires, set InnerCJCEnable unless the CJC option is
        /// TC_CJC_MANUAL, and always copy ManualCJC. Any other input kind sets ret to FCI_ERR_INOUT
        /// but still returns the instrument, so callers must check ret.
        /// </summary>
        private static DIInstrument CreatDITemperatureInstrumentTask(DownloadTag amsDevice, DIInstrument instrument,out FCISTATUS ret)
        {
            ret = FCISTATUS.FCI_OK;
            instrument = CreateBaseDIInstrumentTask(amsDevice, instrument);

            switch (amsDevice.InputDef.DevType)
            {
                case FCIBlockType.FCI_BLKTYPE_TEMP_RTD:
                    (instrument as DITemperatureInstrument).IsTC = false;
                    (instrument as DITemperatureInstrument).TSensorName = Entity.AMS2ConSTSensorTypeMapping(amsDevice.InputDef.TempRtdData.ProbeType);
                    (instrument as DITemperatureInstrument).TSensorSN = "";
                    (instrument as DITemperatureInstrument).InnerCJCEnable = false;
                    (instrument as DITemperatureInstrument).CjcFixedValue = 0;
                    (instrument as DITemperatureInstrument).Wire = (Wires)amsDevice.InputDef.TempRtdData.NumWires;
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_TC:
                    (instrument as DITemperatureInstrument).IsTC = true;
                    (instrument as DITemperatureInstrument).TSensorName = Entity.AMS2ConSTSensorTypeMapping(amsDevice.InputDef.TempTcData.ProbeType);
                    (instrument as DITemperatureInstrument).TSensorSN = "";
                    (instrument as DITemperatureInstrument).InnerCJCEnable = (amsDevice.InputDef.TempTcData.CJC != (ushort)ThermocoupleCJCOptions.TC_CJC_MANUAL);
                    (instrument as DITemperatureInstrument).CjcFixedValue = amsDevice.InputDef.TempTcData.ManualCJC;
                    (instrument as DITemperatureInstrument).Wire = Wires.Two;
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_MEASRTD:
                    (instrument as DITemperatureInstrument).IsTC = false;
                    (instrument as DITemperatureInstrument).TSensorName = Entity.AMS2ConSTSensorTypeMapping(amsDevice.InputDef.TempMeasRtdData.ProbeType);
                    (instrument as DITemperatureInstrument).TSensorSN = "";
                    (instrument as DITemperatureInstrument).InnerCJCEnable = false;
                    (instrument as DITemperatureInstrument).CjcFixedValue = 0;
                    (instrument as DITemperatureInstrument).Wire = (Wires)amsDevice.InputDef.TempMeasRtdData.NumWires;
                    break;
                case FCIBlockType.FCI_BLKTYPE_TEMP_MEASTC:
                    (instrument as DITemperatureInstrument).IsTC = true;
                    (instrument as DITemperatureInstrument).TSensorName = Entity.AMS2ConSTSensorTypeMapping(amsDevice.InputDef.TempMeasTcData.ProbeType);
                    (instrument as DITemperatureInstrument).TSensorSN = "";
                    (instrument as DITemperatureInstrument).InnerCJCEnable = (amsDevice.InputDef.TempMeasTcData.CJC != (ushort)ThermocoupleCJCOptions.TC_CJC_MANUAL);
                    (instrument as DITemperatureInstrument).CjcFixedValue = amsDevice.InputDef.TempMeasTcData.ManualCJC;
                    (instrument as DITemperatureInstrument).Wire = Wires.Two;
                    break;
                default:
                    ret = FCISTATUS.FCI_ERR_INOUT;
                    break;
            }

            return instrument;
        }
        #endregion
    }
}
