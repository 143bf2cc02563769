namespace Selbera.Comm.Devices.DPC2
{
    /// <summary>
    /// 温度指示仪
    /// </summary>
    public class DITemperatureIndicator : DITemperatureInstrument
    {
    }
}
