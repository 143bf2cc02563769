/*
 * Result summary with the id, result type and run time; the full result class derives from it.
 */
using System;

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// 校验结果的头信息
    /// </summary>
    public class DITestResultInfoHeader
    {
        public Guid Id { get; set; }

        public TaskResultTypes ResultType { get; set; }

        public DateTime ExecuteDateTime { get; set; }
    }
}
