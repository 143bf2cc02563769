/*
 * Plain data holder for a two-variable temperature block: two ushort variable indices, a float
 * range (URV, LRV), a settling value and a unit code, each behind a pass-through property. None of
 * the setters validate, so LRV may end up above URV. All values start at zero.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    ///不同类型的温度数据
    /// </summary>
    public class FCI_BLKDEF_DIFFTEMP
    {
        /// <summary>
        /// Stored as a raw ushort, with no check against any set of device variables.
        /// </summary>
        private ushort wDeviceVariable1;
        /// <summary>
        ///测量第一个的温度
        /// </summary>
        public ushort DeviceVariable1
        {
            get { return wDeviceVariable1; }
            set { wDeviceVariable1 = value; }
        }

        private ushort wDeviceVariable2;
        /// <summary>
        ///测量第二个的温度
        /// </summary>
        public ushort DeviceVariable2
        {
            get { return wDeviceVariable2; }
            set { wDeviceVariable2 = value; }
        }

        /// <summary>
        /// Single is System.Single, a 32-bit float, made available by the using directive.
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
        ///   上下变化的时间范围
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
        /// 量程单位枚举
        /// </summary>
        public UnitCodes Units
        {
            get { return wUnits; }
            set { wUnits = value; }
        }
    }
}
