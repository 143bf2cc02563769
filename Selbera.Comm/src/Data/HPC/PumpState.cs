/*
 * Pump state codes; here Start is 0 and Unknown is 2, not -1.
 */
using System;

namespace Selbera.Comm.Data.HPC
{
    [Serializable]
    public enum PumpState
    {
        Start = 0,
        Stop = 1,
        Unknown = 2,
    }
}
