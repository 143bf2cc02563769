using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// RTD温度类型
    /// </summary>
    public class FCI_BLKDEF_RTD
    {
        /// <summary>
        /// ProbeType is a raw ushort rather than an enum, so any value from 0 to 65535 is accepted.
        /// This class maps no numbers to the probe names.
        /// </summary>
        private ushort wProbeType;

        /// <summary>
        ///    类型枚举值 PT 100, PT 50, PT 200, NI 100, CU 10, OTHER
        /// </summary>
        public ushort ProbeType
        {
            get { return wProbeType; }
            set { wProbeType = value; }
        }

        /// <summary>
        /// NumWires is also a raw ushort code with no range check against the listed wire options.
        /// </summary>
        private ushort wNumWires;

        /// <summary>
        ///   电线数量枚举值  TWO_WIRE THREE_WIRE FOUR_WIRE
        /// </summary>
        public ushort NumWires
        {
            get { return wNumWires; }
            set { wNumWires = value; }
        }

        /// <summary>
        /// RESERVED is carried with the other fields. Nothing in this class reads or sets it beyond
        /// the property.
        /// </summary>
        private ushort wRESERVED;
        /// <summary>
        ///       未使用,指示符，unused
        /// </summary>
        public ushort RESERVED
        {
            get { return wRESERVED; }
            set { wRESERVED = value; }
        }

        /// <summary>
        /// URV and LRV are not cross-checked, and both start at 0.
        /// </summary>
        private Single rURV;

        /// <summary>
        ///  量程上限
        /// </summary>
        public Single URV
        {
            get { return rURV; }
            set { rURV = value; }
        }

        private Single rLRV;
        /// <summary>
        ///  量程下限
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
        /// Units defaults to the UnitCodes member numbered zero.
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
