/*
 * Process readings of a test, held as four separate float arrays for the up and down strokes, with
 * one decimal count for inputs and one for outputs; nothing ties the array lengths together.
 */
namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// 校验过程数据: 上行程和下行程的输入、输出值
    /// </summary>
    public class DITestProcessData
    {
        public float[] InputUpDatas { get; set; }

        public float[] OutputUpDatas { get; set; }

        public float[] InputDownDatas { get; set; }

        public float[] OutputDownDatas { get; set; }

        public int InputDecimals { get; set; }

        public int OutputDecimals { get; set; }
    }
}
