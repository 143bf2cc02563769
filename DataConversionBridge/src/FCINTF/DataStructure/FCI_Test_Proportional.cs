/*
 * Proportional test settings: ushort codes for power and calibrator inputs, a test point count,
 * three float limits and an array of test points. The codes and limits are plain pass-throughs
 * with no checks and are all zero on a new instance. The test point array is allocated lazily with
 * 21 nullable slots. An unfilled slot therefore reads as null rather than 0, so a point left unset
 * can be told apart from a point at zero.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// 比例数据
    /// </summary>
    public class FCI_Test_Proportional
    {
        private ushort wReserved;

        /// <summary>
        ///预留
        /// </summary>
        public ushort Reserved
        {
            get { return wReserved; }
            set { wReserved = value; }
        }

        private ushort wPowerSource;

        /// <summary>
        ///电源
        /// </summary>
        public ushort PowerSource
        {
            get { return wPowerSource; }
            set { wPowerSource = value; }
        }

        private ushort wCalSourceInput;

        /// <summary>
        ///输入电源
        /// </summary>
        public ushort CalSourceInput
        {
            get { return wCalSourceInput; }
            set { wCalSourceInput = value; }
        }

        private ushort wCalReadInput;

        /// <summary>
        /// Raw ushort code with no summary, stored as given.
        /// </summary>
        public ushort CalReadInput
        {
            get { return wCalReadInput; }
            set { wCalReadInput = value; }
        }

        private ushort wCalMeasureOutput;

        public ushort CalMeasureOutput
        {
            get { return wCalMeasureOutput; }
            set { wCalMeasureOutput = value; }
        }

        /// <summary>
        /// Kept separately from TestPoint; the default array has 21 slots, indices 0 to 20,
        /// whatever this count says.
        /// </summary>
        private ushort wNumTestPoints;
        /// <summary>
        ///  测试的数目
        /// </summary>
        public ushort NumTestPoints
        {
            get { return wNumTestPoints; }
            set { wNumTestPoints = value; }
        }

        private Single rTestPointTolerance;
        /// <summary>
        /// 点数测试的容差
        /// </summary>
        public Single TestPointTolerance
        {
            get { return rTestPointTolerance; }
            set { rTestPointTolerance = value; }
        }

        private Single rAdjustmentLimit;
        /// <summary>
        /// 误差的值
        /// </summary>
        public Single AdjustmentLimit
        {
            get { return rAdjustmentLimit; }
            set { rAdjustmentLimit = value; }
        }

        /// <summary>
        /// Has no summary; a float with no check against AdjustmentLimit or TestPointTolerance.
        /// </summary>
        private Single rMaxErrorLimit;

        public Single MaxErrorLimit
        {
            get { return rMaxErrorLimit; }
            set { rMaxErrorLimit = value; }
        }

        private Single?[] arTestPoint;
        public Single?[] TestPoint
        {
            get
            {
                if (arTestPoint == null)
                {
                    // All 21 slots are null on creation. Assigning null later makes the next read
                    // allocate a fresh 21-slot array.
                    arTestPoint = new Single?[21];
                }
                return arTestPoint;
            }
            set { arTestPoint = value; }
        }

    }
}
