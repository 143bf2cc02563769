namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// These are auto-properties. The ints default to 0 and every array defaults to null, with no
    /// length fixed by this class.
    /// </summary>
    public class Hartdata
    {
        /// <summary>
        /// 块标识
        /// </summary>
        public int BlockId { get; set; }

        /// <summary>
        /// 通用修订
        /// </summary>
        public int URev { get; set; }

        /// <summary>
        /// 多点的访问
        /// </summary>
        public int PollAddr { get; set; }

        /// <summary>
        /// hart的唯一标识核好
        /// </summary>
        public int[] acUid { get; set; }

        /// <summary>
        /// 设备标签
        /// </summary>
        public int[] acTag { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public int[] acDescriptor { get; set; }

        /// <summary>
        /// 一般日期
        /// </summary>
        public int[] acDate { get; set; }

        /// <summary>
        /// hart一般的消息
        /// </summary>
        public int[] acMessage { get; set; }
    }
}
