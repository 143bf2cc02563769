/*
 * Minimal task summary that carries only the instrument's Guid.
 */
using System;

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// 任务仪表简要信息
    /// </summary>
    public class DIInstrumentBriefInfo
    {
        public Guid InstrumentID { get; set; }
    }
}
