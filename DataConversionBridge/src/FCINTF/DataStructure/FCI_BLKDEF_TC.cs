using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 热电偶温度类型
    /// </summary>
    public class FCI_BLKDEF_TC
    {
        /// <summary>
        /// ProbeType is a raw ushort code, so any value from 0 to 65535 is accepted. The listed
        /// probe names have no numeric mapping here.
        /// </summary>
        private ushort wProbeType;

        /// <summary>
        ///类型枚举值 E B R S J T K N OTHER
        /// </summary>
        public ushort ProbeType
        {
            get { return wProbeType; }
            set { wProbeType = value; }
        }

        /// <summary>
        /// CJC is a raw ushort and defaults to 0. Nothing checks it against the listed modes.
        /// </summary>
        private ushort wCJC;
        /// <summary>
        ///   CJC类型枚举值 INTERNAL EXTERN MANUAL
        /// </summary>
        public ushort CJC
        {
            get { return wCJC; }
            set { wCJC = value; }
        }

        /// <summary>
        /// ProbeConnect is also an unchecked ushort code.
        /// </summary>
        private ushort wProbeConnect;

        /// <summary>
        ///   探针连接枚举值  DIFFERENTIAL   SINGLE_ENDED
        /// </summary>
        public ushort ProbeConnect
        {
            get { return wProbeConnect; }
            set { wProbeConnect = value; }
        }

        /// <summary>
        /// ManualCJC is kept whatever CJC holds. This class does not clear or ignore it when CJC
        /// changes.
        /// </summary>
        private Single rManualCJC;

        /// <summary>
        ///手动指定
        /// </summary>
        public Single ManualCJC
        {
            get { return rManualCJC; }
            set { rManualCJC = value; }
        }

        /// <summary>
        /// URV and LRV are not cross-checked, and both start at 0.
        /// </summary>
        private Single rURV;

        /// <summary>
        ///    量程上限
        /// </summary>
        public Single URV
        {
            get { return rURV; }
            set { rURV = value; }
        }

        private Single rLRV;
        /// <summary>
        ///   量程下限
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
