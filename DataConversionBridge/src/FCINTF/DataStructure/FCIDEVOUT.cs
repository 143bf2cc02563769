/*
 * Describes one output as a DevType selector plus a separate block for each kind of signal:
 * pressure, RTD, thermocouple, frequency, HART, switch and generic. Every block is built on first
 * read and then reused. As a result, all seven exist once touched, whatever DevType is set to.
 * Nothing here keeps DevType in step with the block that actually holds data, so callers choose
 * which block to read.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 输出定义类
    /// </summary>
    public class FCIDEVOUT
    {
        /// <summary>
        /// Enum field, so a new instance holds FCIBlockType value 0 until DevType is set.
        /// </summary>
        private FCIBlockType devType;
        private FCI_BLKDEF_PRESSURE pressureData;
        /// <summary>
        /// 压力类型
        /// </summary>
        public FCI_BLKDEF_PRESSURE PressureData
        {
            // The setter is declared before the getter here, which has no effect. Assigning null
            // resets the block to a fresh default on the next read.
            set { pressureData = value; }
            get
            {
                // The first read creates and stores the block, so later writes such as
                // PressureData.URV land on the same object.
                if (pressureData == null)
                {
                    pressureData = new FCI_BLKDEF_PRESSURE();
                }
                return pressureData;
            }
        }

        private FCI_BLKDEF_RTD tempMeasRtdData;
        /// <summary>
        /// RTD温度类型
        /// </summary>
        public FCI_BLKDEF_RTD TempMeasRtdData
        {
            set { tempMeasRtdData = value; }
            get
            {
                if (tempMeasRtdData == null)
                {
                    tempMeasRtdData = new FCI_BLKDEF_RTD();
                }
                return tempMeasRtdData;
            }
        }

        private FCI_BLKDEF_TC tempMeasTcData;
        /// <summary>
        /// 热电偶温度类型
        /// </summary>
        public FCI_BLKDEF_TC TempMeasTcData
        {
            set { tempMeasTcData = value; }
            get
            {
                if (tempMeasTcData == null)
                {
                    tempMeasTcData = new FCI_BLKDEF_TC();
                }
                return tempMeasTcData;
            }
        }

        private FCI_BLKDEF_FREQUENCY frequencyData;
        /// <summary>
        /// 频率数据类型
        /// </summary>
        public FCI_BLKDEF_FREQUENCY FrequencyData
        {
            set { frequencyData = value; }
            get
            {
                if (frequencyData == null)
                {
                    frequencyData = new FCI_BLKDEF_FREQUENCY();
                }
                return frequencyData;
            }
        }

        private FCI_BLKDEF_HART hartData;
        /// <summary>
        /// HART数据类型
        /// </summary>
        public FCI_BLKDEF_HART HartData
        {
            set { hartData = value; }
            get
            {
                if (hartData == null)
                {
                    hartData = new FCI_BLKDEF_HART();
                }
                return hartData;
            }
        }

        /// <summary>
        /// 块类型
        /// </summary>
        public FCIBlockType DevType
        {
            // Plain pass-through; changing it does not clear or create any block.
            get { return devType; }
            set { devType = value; }
        }

        /// <summary>
        /// Named with a leading underscore, unlike the other fields, but holds the switch block
        /// lazily like the rest.
        /// </summary>
        private FCI_BLKDEF_SWITCH _Switch;

        public FCI_BLKDEF_SWITCH Switch
        {
            get
            {
                if (_Switch == null)
                {
                    _Switch = new FCI_BLKDEF_SWITCH();
                }
                return _Switch;
            }
            set { _Switch = value; }
        }

        /// <summary>
        /// Generic block, created on the first read of GenericData like the others.
        /// </summary>
        private FCI_BLKDEF_GENERIC genericData;

        public FCI_BLKDEF_GENERIC GenericData
        {
            get
            {
                if (genericData == null)
                {
                    genericData = new FCI_BLKDEF_GENERIC();
                }
                return genericData;
            }
            set { genericData = value; }
        }

    }
}
