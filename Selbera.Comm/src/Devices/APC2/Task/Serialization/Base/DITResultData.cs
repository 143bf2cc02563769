using System.Collections.Generic;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 结果数据: 过程测试点、触点测试点
    /// </summary>
    public class DITResultData
    {
        public DITResultPointList<DITResultProcessPoint> ProcessPointList { get; set; }

        public List<DITResultPointList<DITResultContactPoint>> ContactPointLists { get; set; }
    }
}
