namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 自动关联类
    /// </summary>
    public class ResultProportional
    {
        /// <summary>
        /// 输入
        /// </summary>
        private double dInputLowerRangeValue;

        /// <summary>
        /// 输入
        /// </summary>
        public double InputLowerRangeValue
        {
            // Input and output ranges are double, unlike the single-precision block definitions.
            // No check keeps the lower value below the upper.
            get { return dInputLowerRangeValue; }
            set { dInputLowerRangeValue = value; }
        }

        /// <summary>
        /// 输入
        /// </summary>
        private double dInputUpperRangeValue;

        /// <summary>
        /// 输入
        /// </summary>
        public double InputUpperRangeValue
        {
            get { return dInputUpperRangeValue; }
            set { dInputUpperRangeValue = value; }
        }

        /// <summary>
        /// 输入
        /// </summary>
        private int nInputRangeUnits;

        /// <summary>
        /// 输入
        /// </summary>
        public int InputRangeUnits
        {
            // Unit codes are raw ints here rather than UnitCodes, so moving a value between the
            // two needs an explicit cast.
            get { return nInputRangeUnits; }
            set { nInputRangeUnits = value; }
        }

        /// <summary>
        /// 输出
        /// </summary>
        private double dOutputLowerRangeValue;

        /// <summary>
        /// 输出
        /// </summary>
        public double OutputLowerRangeValue
        {
            get { return dOutputLowerRangeValue; }
            set { dOutputLowerRangeValue = value; }
        }

        /// <summary>
        /// 输出
        /// </summary>
        private double dOutputUpperRangeValue;

        /// <summary>
        /// 输出
        /// </summary>
        public double OutputUpperRangeValue
        {
            get { return dOutputUpperRangeValue; }
            set { dOutputUpperRangeValue = value; }
        }

        /// <summary>
        /// 输出
        /// </summary>
        private int nOutputRangeUnits;

        /// <summary>
        /// 输出
        /// </summary>
        public int OutputRangeUnits
        {
            get { return nOutputRangeUnits; }
            set { nOutputRangeUnits = value; }
        }

        /// <summary>
        /// 关系
        /// </summary>
        private FCIRelationType nRelationship;

        /// <summary>
        /// 关系
        /// </summary>
        public FCIRelationType Relationship
        {
            // Relationship defaults to the FCIRelationType member numbered zero.
            get { return nRelationship; }
            set { nRelationship = value; }
        }

        /// <summary>
        /// 点数
        /// </summary>
        private int nNumberOfTestPoints;

        /// <summary>
        /// 点数
        /// </summary>
        public int NumberOfTestPoints
        {
            // NumberOfTestPoints is not tied to the arrays. A value above 21 exceeds the default
            // arrays, and a lower value leaves trailing slots at 0.
            get { return nNumberOfTestPoints; }
            set { nNumberOfTestPoints = value; }
        }

        /// <summary>
        /// 输入标准
        /// </summary>
        private double[] adInput = new double[21];

        /// <summary>
        /// 输入标准
        /// </summary>
        public double[] AdInput
        {
            // AdInput starts as 21 zeros. Unused slots cannot be told apart from a real 0 reading,
            // unlike the nullable array in FCI_Test_Proportional.
            get { return adInput; }
            // Assigning replaces the array outright and accepts null or any length. Only the
            // initial default guarantees 21 entries.
            set { adInput = value; }
        }

        /// <summary>
        /// 输出标准
        /// </summary>
        private double[] adOutput = new double[21];

        /// <summary>
        /// 输出标准
        /// </summary>
        public double[] AdOutput
        {
            // AdOutput starts as 21 zeros and is not linked to AdInput, so the two can differ in
            // length after assignment.
            get { return adOutput; }
            set { adOutput = value; }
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
            // The auxiliary equipment strings start empty rather than null.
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
            // AmbientTemperature is stored without reference to its units field. Converting it is
            // left to the caller.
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
            // AmbientTemperatureUnits is a raw int code and defaults to 0.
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
            // The setter accepts null. The getter then supplies a SystemTime with all fields 0 on
            // the next read.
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
