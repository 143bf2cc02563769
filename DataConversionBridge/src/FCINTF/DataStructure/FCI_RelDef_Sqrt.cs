/*
 * Square-root relation parameters: a single float break point, zero by default and never
 * range-checked.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 开方关系
    /// </summary>
    public class FCI_RelDef_Sqrt
    {
        private Single rBreakPoint;

        /// <summary>
        /// 断点
        /// </summary>
        public Single BreakPoint
        {
            get { return rBreakPoint; }
            set { rBreakPoint = value; }
        }

    }
}
