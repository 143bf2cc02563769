/*
 * Result for one uploaded tag: location, tag name, serial number, technician and service note
 * strings, plus a temperature standard, a communication value and a result type code. It also
 * holds four result blocks for as-found and as-left proportional and switch data. The strings
 * start as string.Empty. The four blocks are created on first read and reused, so all four exist
 * once touched, whatever ResultType holds. Nothing here keeps ResultType consistent with the block
 * that was actually filled.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// Derives from AbsClsResult, so it also carries the Result status.
    /// </summary>
    public class UploadNextTag : AbsClsResult
    {
        /// <summary>
        /// 标签位置
        /// </summary>
        private String locationInCalibrator = string.Empty;

        /// <summary>
        /// 标签位置
        /// </summary>
        public String LocationInCalibrator
        {
            get { return locationInCalibrator; }
            set { locationInCalibrator = value; }
        }

        /// <summary>
        /// 标签名字
        /// </summary>
        private String deviceTag = string.Empty;

        /// <summary>
        /// 标签名字
        /// </summary>
        public String DeviceTag
        {
            get { return deviceTag; }
            set { deviceTag = value; }
        }

        /// <summary>
        /// 设备序列号
        /// </summary>
        private String deviceSerialNum = string.Empty;

        /// <summary>
        /// 设备序列号
        /// </summary>
        public String DeviceSerialNum
        {
            get { return deviceSerialNum; }
            set { deviceSerialNum = value; }
        }

        /// <summary>
        /// 技师名字
        /// </summary>
        private String technician = string.Empty;

        /// <summary>
        /// 技师名字
        /// </summary>
        public String Technician
        {
            get { return technician; }
            set { technician = value; }
        }

        /// <summary>
        /// 维修注意事项
        /// </summary>
        private String servicenote = string.Empty;

        /// <summary>
        /// 维修注意事项
        /// </summary>
        public String ServiceNote
        {
            get { return servicenote; }
            set { servicenote = value; }
        }

        /// <summary>
        /// 温度标准
        /// </summary>
        private TempStandard temperaturestd;

        /// <summary>
        /// 温度标准
        /// </summary>
        public TempStandard TemperatureStd
        {
            // Plain field with no lazy creation, unlike the result blocks.
            get { return temperaturestd; }
            set { temperaturestd = value; }
        }

        /// <summary>
        /// 通信数据
        /// </summary>
        private CommType commdef;

        /// <summary>
        /// 通信数据
        /// </summary>
        public CommType CommDef
        {
            // Typed CommType, not the CommDef class used by DownloadTag.CommDef, despite having
            // the same property name.
            get { return commdef; }
            set { commdef = value; }
        }

        /// <summary>
        /// 1代表的是proportional，2代表的是switch
        /// </summary>
        private Int32 resulttype;

        /// <summary>
        /// 1代表的是proportional，2代表的是switch
        /// </summary>
        public Int32 ResultType
        {
            // Defaults to 0, which is neither 1 nor 2, so a new instance points to neither kind
            // until set; the setter accepts any Int32.
            get { return resulttype; }
            set { resulttype = value; }
        }

        /// <summary>
        /// Stays null until first read or assigned.
        /// </summary>
        private ResultProportional asFound_Proportional;

        /// <summary>
        /// 比例数据
        /// </summary>
        public ResultProportional AsFound_Proportional
        {
            set { asFound_Proportional = value; }
            get
            {
                // The first read stores a new ResultProportional, whose input and output arrays
                // already hold 21 zeros each.
                if (asFound_Proportional == null)
                {
                    asFound_Proportional = new ResultProportional();
                }
                return asFound_Proportional;
            }
        }

        private ResultProportional asLeft_Proportional;

        /// <summary>
        /// 比例数据
        /// </summary>
        public ResultProportional AsLeft_Proportional
        {
            set { asLeft_Proportional = value; }
            get
            {
                if (asLeft_Proportional == null)
                {
                    asLeft_Proportional = new ResultProportional();
                }
                return asLeft_Proportional;
            }
        }

        private ResultSwitch asFound_Switch;

        /// <summary>
        /// 开关数据
        /// </summary>
        public ResultSwitch AsFound_Switch
        {
            set { asFound_Switch = value; }
            get
            {
                if (asFound_Switch == null)
                {
                    // Builds a ResultSwitch with empty auxiliary strings and a lazily created
                    // TestDate.
                    asFound_Switch = new ResultSwitch();
                }
                return asFound_Switch;
            }
        }

        private ResultSwitch asLeft_Switch;

        /// <summary>
        /// 开关数据
        /// </summary>
        public ResultSwitch AsLeft_Switch
        {
            // Assigning null resets the block, and the next read creates a new default
            // ResultSwitch.
            set { asLeft_Switch = value; }
            get
            {
                if (asLeft_Switch == null)
                {
                    asLeft_Switch = new ResultSwitch();
                }
                return asLeft_Switch;
            }
        }
    }
}
