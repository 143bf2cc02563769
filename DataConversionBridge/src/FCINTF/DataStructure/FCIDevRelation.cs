/*
 * Pairs a relation type with square-root and table parameter blocks. Each block is created on
 * first read and reused, so both exist once read, whichever RelType is set.
 */
namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 关联的数据体
    /// </summary>
    public class FCIDevRelation
    {
        /// <summary>
        /// Starts at FCIRelationType value 0.
        /// </summary>
        private FCIRelationType relType;

        /// <summary>
        ///   并前面的数据说明之间是何种关系
        /// </summary>
        public FCIRelationType RelType
        {
            get { return relType; }
            set { relType = value; }
        }


        private FCI_RelDef_Sqrt sqrt;

        public FCI_RelDef_Sqrt SqrtData
        {
            get
            {
                if (sqrt == null)
                {
                    sqrt = new FCI_RelDef_Sqrt();
                }
                return sqrt;
            }
            set { sqrt = value; }
        }


        private FCI_RelDef_Table table;

        /// <summary>
        /// Reading TableData allocates a table whose Input and Output arrays are themselves created
        /// lazily.
        /// </summary>
        public FCI_RelDef_Table TableData
        {
            get
            {
                if (table == null)
                {
                    table = new FCI_RelDef_Table();
                }
                return table;
            }
            set { table = value; }
        }
    }
}
