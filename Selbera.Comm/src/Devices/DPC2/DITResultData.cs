/*
 * Readings from one calibration: a single list of process points, plus contact-point lists for
 * switch tests.
 */
using System.Collections.Generic;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 结果数据: 过程测试点或开关的触点动作
    /// </summary>
    public class DITResultData
    {
        public DITResultPointList<DITResultProcessPoint> ProcessPointList { get; set; }

        /// <summary>
        /// 每个触点一组
        /// </summary>
        public List<DITResultPointList<DITResultContactPoint>> ContactPointLists { get; set; }
    }
}
