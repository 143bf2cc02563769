/*
 * Generic wrapper around a list of result points of any point type.
 */
using System.Collections.Generic;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 一组结果点
    /// </summary>
    public class DITResultPointList<T>
    {
        public List<T> ResultPoints { get; set; }
    }
}
