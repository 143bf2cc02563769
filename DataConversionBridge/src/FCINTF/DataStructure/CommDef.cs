namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 通讯定义类
    /// </summary>
    public class CommDef
    {
        private CommType commType;

        /// <summary>
        /// 通讯类型
        /// </summary>
        public CommType CommType
        {
            get { return commType; }
            set { commType = value; }
        }

        private Hartdata hartData;

        /// <summary>
        /// HART数据
        /// </summary>
        public Hartdata HartData
        {
            set { hartData = value; }
            get
            {
                if (hartData == null)
                {
                    hartData = new Hartdata();
                }
                return hartData;
            }
        }
    }
}
