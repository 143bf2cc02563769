/*
 * One recorded switch action: the contact state and the value at which it happened.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 开关触点动作时的值
    /// </summary>
    public class DITResultContactPoint
    {
        public DISwitchStatus SwStatus { get; set; }

        public double ActionValue { get; set; }
    }
}
