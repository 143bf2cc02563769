/*
 * Abstract base for flow-meter tasks, adding a decimal count to the shared instrument fields.
 */
namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 流量仪表
    /// </summary>
    public abstract class DIFlowInstrument : DIInstrument
    {
        public int Decimals { get; set; }
    }
}
