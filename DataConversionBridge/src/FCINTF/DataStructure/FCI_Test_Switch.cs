/*
 * Switch test settings: trip set point and tolerance, reset deadband and tolerance, a ramp time,
 * and a flag for whether reset is tested.
 */
using System;

namespace DataConversionBridge.FCINTF.DataStructure
{
    /// <summary>
    /// All members are plain pass-throughs with zero or false defaults.
    /// </summary>
    public class FCI_Test_Switch
    {
        /// <summary>
        /// The summary gives a range of 0 to 100, but the setter stores any float, so keeping
        /// within that range is up to the caller.
        /// </summary>
        private Single rTripSetPoint;

        /// <summary>
        /// 跳转设置 值为0 到100
        /// </summary>
        public Single TripSetPoint
        {
            get { return rTripSetPoint; }
            set { rTripSetPoint = value; }
        }

        private Single rTripTolerance;

        /// <summary>
        /// 跳转的公差
        /// </summary>
        public Single TripTolerance
        {
            get { return rTripTolerance; }
            set { rTripTolerance = value; }
        }

        private Single rResetDeadband;

        /// <summary>
        /// 重置的部分
        /// </summary>
        public Single ResetDeadband
        {
            get { return rResetDeadband; }
            set { rResetDeadband = value; }
        }

        private Single rDeadbandTolerance;

        /// <summary>
        /// 重置部分的公差
        /// </summary>
        public Single DeadbandTolerance
        {
            get { return rDeadbandTolerance; }
            set { rDeadbandTolerance = value; }
        }

        private Single rRampTime;

        /// <summary>
        /// 时间范围
        /// </summary>
        public Single RampTime
        {
            get { return rRampTime; }
            set { rRampTime = value; }
        }

        /// <summary>
        /// False by default, so reset is not tested unless a caller sets it.
        /// </summary>
        private bool bTestReset;
        /// <summary>
        /// 测试重置
        /// </summary>
        public bool TestReset
        {
            get { return bTestReset; }
            set { bTestReset = value; }
        }
    }
}
