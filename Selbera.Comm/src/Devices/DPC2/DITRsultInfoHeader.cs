/*
 * Summary of a result: its id, whether it is as-found or as-left, and when it ran.
 */
using System;

namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 结果的概要
    /// </summary>
    public class DITRsultInfoHeader
    {
        public Guid ID { get; set; }

        public ResultType ResultType { get; set; }

        public DateTime ExecuteDateTime { get; set; }
    }
}
