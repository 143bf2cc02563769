/*
 * Search states with explicit codes; Zero, value 2, follows Start and Stop.
 */
using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 手回零/气回零
    /// </summary>
    [Serializable]
    public enum SearchState
    {
        Start = 0,
        Stop = 1,
        Zero = 2
    }
}
