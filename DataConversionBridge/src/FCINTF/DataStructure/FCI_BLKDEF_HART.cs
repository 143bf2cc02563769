/*
 * HART block with upper and lower limits named USL and LSL instead of URV and LRV, plus a unit
 * code and a settling value. All of them are plain pass-throughs that start at zero.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// HART数据类型
    /// </summary>
    public class FCI_BLKDEF_HART
    {
        /// <summary>
        /// No check keeps USL above LSL.
        /// </summary>
        private Single rUSL;

        /// <summary>
        /// 标准上限
        /// </summary>
        public Single USL
        {
            get { return rUSL; }
            set { rUSL = value; }
        }

        private Single rLSL;

        /// <summary>
        /// 标准下限
        /// </summary>
        public Single LSL
        {
            get { return rLSL; }
            set { rLSL = value; }
        }

        private UnitCodes wUnits;
        /// <summary>
        /// 单位枚举
        /// </summary>
        public UnitCodes Units
        {
            get { return wUnits; }
            set { wUnits = value; }
        }

        /// <summary>
        /// Declared after Units here, unlike the order in the other blocks; the order has no
        /// effect.
        /// </summary>
        private Single rSettling;

        /// <summary>
        /// 上下变化的时间范围
        /// </summary>
        public Single Settling
        {
            get { return rSettling; }
            set { rSettling = value; }
        }
    }
}
