using System.Collections.Generic;

namespace Selbera.Comm.Devices.APC2.Task.Serialization.Base
{
    /// <summary>
    /// 一组结果点
    /// </summary>
    public class DITResultPointList<T>
    {
        public List<T> ResultPoints { get; set; }
    }
}
