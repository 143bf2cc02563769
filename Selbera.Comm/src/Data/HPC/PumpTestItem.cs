/*
 * Pump test directions backed by int: positive 0, negative 1, stop 2.
 */
using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 泵测试项
    /// </summary>
    [Serializable]
    public enum PumpTestItem : int
    {
        Positive = 0,
        Negative = 1,
        Stop = 2
    }
}
