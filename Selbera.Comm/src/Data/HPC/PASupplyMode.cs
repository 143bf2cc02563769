/*
 * Supply mode codes; UnKnown is -1, outside the defined codes 1 and 2.
 */
using System;

namespace Selbera.Comm.Data.HPC
{
    [Serializable]
    public enum PASupplyMode
    {
        UnKnown = -1,
        PA = 1,    //原位调试
        Normal = 2,    //正常供电
    }
}
