using System;

namespace Selbera.Comm.Data.HPC
{
    /// <summary>
    /// 无线网络扣入
    /// </summary>
    [Serializable]
    public enum WIFIConnector
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknow,

        /// <summary>
        /// Values are implicit (Unknow 0, OPEN 1, WPA 2, WPA2 3); add new members only at the end.
        /// </summary>
        OPEN,

        WPA,

        WPA2
    }
}
