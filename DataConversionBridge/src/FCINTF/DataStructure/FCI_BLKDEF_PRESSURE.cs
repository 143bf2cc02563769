/*
 * Pressure block that combines the common range, settling and unit fields with a pressure
 * measurement type enum. All properties store values as given. A new instance holds zero range
 * values and enum value 0 for both Units and PressureType.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 压强类型数据结构体
    /// </summary>
    public class FCI_BLKDEF_PRESSURE
    {
        /// <summary>
        /// URV and LRV are not checked against each other.
        /// </summary>
        private Single rURV;
        /// <summary>
        /// 量程上限 
        /// </summary>
        public Single URV
        {
            get { return rURV; }
            set { rURV = value; }
        }

        private Single rLRV;
        /// <summary>
        /// 量程下限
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
        /// Defaults to PressureMeasurementTypes value 0.
        /// </summary>
        private PressureMeasurementTypes wPressureType;

        /// <summary>
        /// 明确是何种显示类型枚举
        /// </summary>
        public PressureMeasurementTypes PressureType
        {
            get { return wPressureType; }
            set { wPressureType = value; }
        }


    }
}
