/*
 * Power state codes: 0 normal, 1 abnormal, -1 unknown.
 */
using System;

namespace Selbera.Comm.Data.HPC
{
    [Serializable]
    public enum PowerState
    {
        UnKnown = -1,
        Normal = 0,
        Abnormal = 1,
    }
}
