using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 传感器校准项
    /// </summary>
    [Serializable]
    public enum SensorCalibrationItem
    {
        /// <summary>
        /// 正压力传感器校准
        /// </summary>
        SupplySensorCali = 0x01,

        /// <summary>
        /// 负压力激励校准
        /// </summary>
        VacuumSensorCali = 0x02
    }
}
