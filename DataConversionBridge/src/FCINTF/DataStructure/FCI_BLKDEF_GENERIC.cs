/*
 * Minimal block with only a float range, a settling value and a unit code. These same four fields
 * recur in the pressure, RTD, thermocouple, frequency and difference-temperature blocks, but each
 * class declares them separately.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 通用类型
    /// </summary>
    public class FCI_BLKDEF_GENERIC
    {
        private Single rURV;
        /// <summary>
        ///  量程上限
        /// </summary>
        public Single URV
        {
            get { return rURV; }
            set { rURV = value; }
        }

        /// <summary>
        /// There is no check that LRV is below URV; both start at 0.
        /// </summary>
        private Single rLRV;
        /// <summary>
        ///    量程下限
        /// </summary>
        public Single LRV
        {
            get { return rLRV; }
            set { rLRV = value; }
        }

        private Single rSettling;

        /// <summary>
        /// 上下变化的时间范围
        /// </summary>
        public Single Settling
        {
            get { return rSettling; }
            set { rSettling = value; }
        }

        /// <summary>
        /// Defaults to UnitCodes value 0.
        /// </summary>
        private UnitCodes wUnits;

        /// <summary>
        /// 单位枚举
        /// </summary>
        public UnitCodes Units
        {
            get { return wUnits; }
            set { wUnits = value; }
        }
    }
}
