namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 瞬时流量计
    /// </summary>
    public class DIInstantaneousFlowmeter : DIFlowInstrument
    {
    }
}
