namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 涡轮流量计
    /// </summary>
    public class DITurbineFlowmeter : DIFlowInstrument
    {
    }
}
