/*
 * Task query conditions; the constructor keeps the creation-method switch and its flag value, and
 * both can be set afterwards.
 */
using System.Collections.Generic;

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// 任务查询条件
    /// </summary>
    public class DIQueryInstumentConditions
    {
        public DIQueryInstumentConditions(List<InstrumentCategory> categories, string deviceName, string sn, string location, string notes,
            int state, bool enable, TaskCreationFlags flag)
        {
            Enable = enable;
            Flag = flag;
        }

        /// <summary>
        /// 是否按创建方式查询
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// Creation-method value that goes with Enable.
        /// </summary>
        public TaskCreationFlags Flag { get; set; }
    }
}
