/*
 * Assigns explicit codes 0x0 to 0x5 to six process values, so reordering or inserting members
 * leaves each numeric code unchanged.
 */
using System;

namespace Selbera.Comm.Data.HPC
{
    [Serializable]
    public enum PAProcessItem
    {
        TRANS1_PRIMARY_VALUE = 0x0,    //一次变量
        TRANS1_SENSOR_VALUE = 0x1,    //传感器百分数
        TRANS1_SECONDARY_VALUE_1 = 0x2,    //二次变量1
        TRANS1_TRIMMED_VALUE = 0x3,    //微调点
        TRANS1_SECONDARY_VALUE_2 = 0x4,    //二次变量2
        TRANS1_STATIC_PRESS_VALUE = 0x5    //静压
    }
}
