/*
 * Full test result that extends the header with the instrument Guid, operator, calibration points,
 * ambient temperature with a ushort unit id, and process data.
 */
using System;

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    /// 校验结果
    /// </summary>
    public class DITestResultInfo : DITestResultInfoHeader
    {
        public Guid InstrumentId { get; set; }

        public string Operator { get; set; }

        public float[] CalPoints { get; set; }

        public double Temperature { get; set; }

        public ushort TemperatureUnitId { get; set; }

        public DITestProcessData[] ProcessDatas { get; set; }
    }
}
