/*
 * Table relation holding a point count, an interpolation code and paired input and output float
 * arrays.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    ///   根据输入输出的点数，绘制表格关系
    /// </summary>
    public class FCI_RelDef_Table
    {
        /// <summary>
        /// Not tied to the array lengths: the default arrays have 30 slots, so only indices 0 to 29
        /// exist whatever this count says.
        /// </summary>
        private ushort wNumPoints;

        /// <summary>
        /// 输入输出的点数
        /// </summary>
        public ushort NumPoints
        {
            get { return wNumPoints; }
            set { wNumPoints = value; }
        }

        private ushort wInterpolate;

        /// <summary>
        /// 如何点之间的线性关系，线性插补
        /// </summary>
        public ushort Interpolate
        {
            get { return wInterpolate; }
            set { wInterpolate = value; }
        }

        /// <summary>
        /// Stays null until Input is first read or assigned.
        /// </summary>
        private Single[] rInput;

        /// <summary>
        /// 输入的点数
        /// </summary>
        public Single[] Input
        {
            get
            {
                // The first read allocates 30 zeros. An assigned array of any length replaces it,
                // and assigning null brings back a fresh 30-element array on the next read.
                if (rInput == null)
                {
                    rInput = new Single[30];
                }
                return rInput;
            }
            set { rInput = value; }
        }

        private Single[] rOutput;

        /// <summary>
        ///输出的点数
        /// </summary>
        public Single[] Output
        {
            get
            {
                if (rOutput == null)
                {
                    // Allocated separately from Input, so Input and Output can differ in length
                    // once either is replaced.
                    rOutput = new Single[30];
                }
                return rOutput;
            }
            set { rOutput = value; }
        }
    }
}
