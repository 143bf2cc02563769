/*
 * Bundles a tag's identity strings with five nested definition objects for communication, input,
 * output, relation and test, plus the Result status inherited from AbsClsResult. The five strings
 * start as string.Empty. Each nested object is created on the first read of its property and then
 * kept, so these getters never return null. Because reading allocates, a getter cannot show
 * whether a block was ever assigned, and assigning null just makes the next read build a fresh
 * default object.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// Declared public, while several sibling result types are internal.
    /// </summary>
    public class DownloadTag : AbsClsResult
    {
        /// <summary>
        /// 设备标签
        /// </summary>
        private string deviceTag = string.Empty;

        /// <summary>
        /// 设备标签
        /// </summary>
        public string DeviceTag
        {
            get
            {
                return deviceTag;
            }

            set
            {
                deviceTag = value;
            }
        }

        /// <summary>
        /// 设备序列号
        /// </summary>
        private string deviceSerialNum = string.Empty;

        /// <summary>
        /// 设备序列号
        /// </summary>
        public string DeviceSerialNum
        {
            get
            {
                return deviceSerialNum;
            }

            set
            {
                deviceSerialNum = value;
            }
        }

        /// <summary>
        /// 设置指令
        /// </summary>
        private string setupInstructions = string.Empty;

        /// <summary>
        /// 设置指令
        /// </summary>
        public string SetupInstructions
        {
            get
            {
                return setupInstructions;
            }

            // Accepts null, even though the field starts as string.Empty.
            set
            {
                setupInstructions = value;
            }
        }

        /// <summary>
        /// 清除指令指令
        /// </summary>
        private string cleanupInstructions = string.Empty;

        /// <summary>
        /// 清楚指令
        /// </summary>
        public string CleanupInstructions
        {
            get
            {
                return cleanupInstructions;
            }

            set
            {
                cleanupInstructions = value;
            }
        }

        /// <summary>
        /// tag存放位置
        /// </summary>
        private string locationInCalibrator = string.Empty;

        /// <summary>
        /// tag存放位置
        /// </summary>
        public string LocationInCalibrator
        {
            get
            {
                return locationInCalibrator;
            }

            set
            {
                locationInCalibrator = value;
            }
        }

        /// <summary>
        /// Stays null until CommDef is first read or assigned.
        /// </summary>
        private CommDef commDef;

        public CommDef CommDef
        {
            get
            {
                // On the first read a new CommDef is stored, and later reads return that same
                // instance, so edits made through the getter persist.
                if (commDef == null)
                {
                    commDef = new CommDef();
                }
                return commDef;
            }
            // Accepts null; the getter then replaces it with a new default object on the next
            // read.
            set { commDef = value; }
        }

        /// <summary>
        /// Uses the same lazy pattern as commDef, here for the input definition.
        /// </summary>
        private FCIDEVIN inputDef;
        /// <summary>
        /// 输入
        /// </summary>
        public FCIDEVIN InputDef
        {
            get
            {
                if (inputDef == null)
                {
                    inputDef = new FCIDEVIN();
                }
                return inputDef;
            }
            set { inputDef = value; }
        }

        /// <summary>
        /// Output block; its getter builds an FCIDEVOUT whose own sub-blocks are also created
        /// lazily.
        /// </summary>
        private FCIDEVOUT outputDef;
        /// <summary>
        /// 输出
        /// </summary>
        public FCIDEVOUT OutputDef
        {
            get
            {
                if (outputDef == null)
                {
                    outputDef = new FCIDEVOUT();
                }
                return outputDef;
            }
            set { outputDef = value; }
        }

        /// <summary>
        /// Relation block, created on first read of RelationDef.
        /// </summary>
        private FCIDevRelation relationDef;
        /// <summary>
        /// 关联
        /// </summary>
        public FCIDevRelation RelationDef
        {
            get
            {
                if (relationDef == null)
                {
                    relationDef = new FCIDevRelation();
                }
                return relationDef;
            }
            set { relationDef = value; }
        }

        /// <summary>
        /// Test block, created on first read of TestDef and reused afterwards.
        /// </summary>
        private FCITest testDef;
        /// <summary>
        /// 测试
        /// </summary>
        public FCITest TestDef
        {
            get
            {
                if (testDef == null)
                {
                    testDef = new FCITest();
                }
                return testDef;
            }
            set { testDef = value; }
        }
    }
}
