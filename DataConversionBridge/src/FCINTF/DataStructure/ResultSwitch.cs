/*
 * Switch test result record: unit code, trip and reset points, a reset-tested marker, a trip value
 * and a discrete state, input range units, a trip-reset flag, auxiliary equipment strings, ambient
 * temperature with its units, and a test date. Every member is a pass-through except TestDate,
 * which builds a SystemTime on first read and reuses it. Similar-looking pairs are separate
 * fields: Units and InputRangeUnits, ResetTested and TripReset, and TripPoint and TripValue.
 * Writing one never updates the other.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    public class ResultSwitch
    {
        /// <summary>
        /// ushort unit code, whereas InputRangeUnits is an int.
        /// </summary>
        private ushort wUnits;
        /// <summary>
        /// TripPoint and ResetPoint are 32-bit floats, while TripValue is a double.
        /// </summary>
        private float rTripPoint;
        private float rResetPoint;
        /// <summary>
        /// Despite the b prefix this is a ushort, not a bool, and it is zero by default.
        /// </summary>
        private ushort bResetTested;

        public ushort Units { get{return wUnits;} set{wUnits = value;}}
        public float TripPoint { get{return rTripPoint;} set{rTripPoint = value;}}
        public float ResetPoint { get{return rResetPoint;} set{rResetPoint = value;}}
        public ushort ResetTested { get{return bResetTested;} set{bResetTested = value;}}

        /// <summary>
        /// 关联的值
        /// </summary>
        private double dTripValue;

        public double TripValue
        {
            get { return dTripValue; }
            set { dTripValue = value; }
        }

        /// <summary>
        /// 关联的状态
        /// </summary>
        private int discreteValue;

        /// <summary>
        /// 关联的状态
        /// </summary>
        public int DiscreteValue
        {
            // int state, zero by default, with no range check.
            get { return discreteValue; }
            set { discreteValue = value; }
        }

        /// <summary>
        /// 输入状态
        /// </summary>
        private int inputRangeUnits;

        /// <summary>
        /// 输入状态
        /// </summary>
        public int InputRangeUnits
        {
            get { return inputRangeUnits; }
            set { inputRangeUnits = value; }
        }

        /// <summary>
        /// 输出
        /// </summary>
        private bool bTripReset;

        /// <summary>
        /// 输出
        /// </summary>
        public bool TripReset
        {
            // A bool that is false by default.
            get { return bTripReset; }
            set { bTripReset = value; }
        }

        /// <summary>
        /// 辅助设备厂商
        /// </summary>
        private string auxEquipManufacturer = string.Empty;

        /// <summary>
        /// 辅助设备厂商
        /// </summary>
        public string AuxEquipManufacturer
        {
            // The auxiliary equipment strings start as string.Empty.
            get { return auxEquipManufacturer; }
            set { auxEquipManufacturer = value; }
        }

        /// <summary>
        /// 辅助设备型号
        /// </summary>
        private string auxEquipModel = string.Empty;

        /// <summary>
        /// 辅助设备型号
        /// </summary>
        public string AuxEquipModel
        {
            get { return auxEquipModel; }
            set { auxEquipModel = value; }
        }

        /// <summary>
        /// 辅助设备序列号
        /// </summary>
        private string auxequipSerialnum = string.Empty;

        /// <summary>
        /// 辅助设备序列号
        /// </summary>
        public string AuxequipSerialnum
        {
            get { return auxequipSerialnum; }
            set { auxequipSerialnum = value; }
        }

        /// <summary>
        /// 环境温度
        /// </summary>
        private double dAmbientTemperature;

        /// <summary>
        /// 环境温度
        /// </summary>
        public double AmbientTemperature
        {
            get { return dAmbientTemperature; }
            set { dAmbientTemperature = value; }
        }

        /// <summary>
        /// 环境温度
        /// </summary>
        private int nAmbientTemperatureUnits;

        /// <summary>
        /// 环境温度
        /// </summary>
        public int AmbientTemperatureUnits
        {
            get { return nAmbientTemperatureUnits; }
            set { nAmbientTemperatureUnits = value; }
        }

        /// <summary>
        /// 测试日期
        /// </summary>
        private SystemTime testDate;

        /// <summary>
        /// 测试日期
        /// </summary>
        public SystemTime TestDate
        {
            // Assigning null makes the next read create a new all-zero SystemTime.
            set { testDate = value; }
            get
            {
                if (testDate == null)
                {
                    testDate = new SystemTime();
                }
                return testDate;
            }
        }
    }
}
