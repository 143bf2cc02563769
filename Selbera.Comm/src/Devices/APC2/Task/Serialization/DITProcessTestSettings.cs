using System.Collections.Generic;
using Selbera.Comm.Devices.APC2.Task.Types;

namespace Selbera.Comm.Devices.APC2.Task.Serialization
{
    /// <summary>
    /// 过程测试设置的公共部分
    /// </summary>
    public abstract class DITProcessTestSettings
    {
        public int Repeats { get; set; }

        public int ReadingTimes { get; set; }

        public int DwellTimeSeconds { get; set; }

        public int ReadingIntervalSeconds { get; set; }

        public DIStroke ProcessMode { get; set; }

        public List<DITPoint> TestPointList { get; set; }
    }
}
