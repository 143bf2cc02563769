/*
 * Holds a test type plus a proportional block and a switch block. Each block is created on first
 * read and reused, so both can exist even though TestType selects only one.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    ///测试的数据结构体
    /// </summary>
    public class FCITest
    {
        private FCITestType testType;

        /// <summary>
        ///   Proportional发送连接，接受测量  Switch发送测量，接受开关
        /// </summary>
        public FCITestType TestType
        {
            // Plain enum storage that defaults to FCITestType value 0.
            get { return testType; }
            set { testType = value; }
        }

        private FCI_Test_Proportional test;

        /// <summary>
        /// 比例数据
        /// </summary>
        public FCI_Test_Proportional Test
        {
            // Builds an FCI_Test_Proportional lazily; its TestPoint array is in turn allocated on
            // its own first read.
            get
            {
                if (test == null)
                {
                    test = new FCI_Test_Proportional();
                }
                return test;
            }
            set { test = value; }
        }

        private FCI_Test_Switch switchTest;

        /// <summary>
        /// 开关数据
        /// </summary>
        public FCI_Test_Switch SwitchTest
        {
            // Builds the switch test block on first read, with all of its values zero or false.
            get
            {
                if (switchTest == null)
                {
                    switchTest = new FCI_Test_Switch();
                }
                return switchTest;
            }
            set { switchTest = value; }
        }
    }
}
