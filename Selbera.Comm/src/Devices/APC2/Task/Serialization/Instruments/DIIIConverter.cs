namespace Selbera.Comm.Devices.APC2.Task.Serialization.Instruments
{
    /// <summary>
    /// 电流转换器(I/I)
    /// </summary>
    public class DIIIConverter : DIInstrument
    {
    }
}
