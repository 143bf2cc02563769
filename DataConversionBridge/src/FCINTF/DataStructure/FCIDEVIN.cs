namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 输入定义类
    /// </summary>
    public class FCIDEVIN
    {
        private FCIBlockType devType;
        private FCI_BLKDEF_PRESSURE pressureData;
        /// <summary>
        /// 压力类型
        /// </summary>
        public FCI_BLKDEF_PRESSURE PressureData
        {
            set { pressureData = value; }
            get
            {
                if (pressureData == null)
                {
                    pressureData = new FCI_BLKDEF_PRESSURE();
                }
                return pressureData;
            }
        }

        private FCI_BLKDEF_RTD tempRtdData;
        /// <summary>
        /// RTD温度源类型
        /// </summary>
        public FCI_BLKDEF_RTD TempRtdData
        {
            set { tempRtdData = value; }
            get
            {
                if (tempRtdData == null)
                {
                    tempRtdData = new FCI_BLKDEF_RTD();
                }
                return tempRtdData;
            }
        }

        private FCI_BLKDEF_TC tempTcData;
        /// <summary>
        /// 热电偶温度源类型
        /// </summary>
        public FCI_BLKDEF_TC TempTcData
        {
            set { tempTcData = value; }
            get
            {
                if (tempTcData == null)
                {
                    tempTcData = new FCI_BLKDEF_TC();
                }
                return tempTcData;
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

        /// <summary>
        /// 块类型
        /// </summary>
        public FCIBlockType DevType
        {
            get { return devType; }
            set { devType = value; }
        }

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
