/*
 * Shared process test settings: repeat count, stroke direction, readings per point, dwell and
 * interval times in seconds, and the test points. Subclasses add gauge or transmitter options.
 */
using System.Collections.Generic;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 过程测试设置
    /// </summary>
    public class DITProcessTestSettings
    {
        public int Repeats { get; set; }

        public DIStroke ProcessMode { get; set; }

        public int ReadingTimes { get; set; }

        public int DwellTimeSeconds { get; set; }

        public int ReadingIntervalSeconds { get; set; }

        public List<DITPoint> TestPointList { get; set; }
    }
}
