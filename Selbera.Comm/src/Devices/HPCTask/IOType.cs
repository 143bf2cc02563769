/*
 * Interface kinds with spaced codes 0, 1, 10, 20, 30 and 40, marked ProtoContract for protobuf;
 * Temperature and Value carry no description key, so GetEnumDescription returns their names.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.HPCTask
{
    [ProtoContract]
    public enum IOType
    {
        //表示用户并没有添加IO接口，它不用来转义任何真实端口
        [EnumDescription("HPC_Task_IOType_None")]
        None = 0,
        //数字压力表、变送器、压力开关、数字I/P转换器
        [EnumDescription("HPC_Task_IOType_Electricity")]
        Electrical = 1,
        //量程压力表
        [EnumDescription("HPC_Task_IOType_Pressure")]
        Pressure = 0xa,
        //高精度温度计
        Temperature = 20,
        //电流表、阀位表、SHCAL仪表
        Value = 30,
        //无实际连接接口的仪表
        [EnumDescription("HPC_Task_IOType_VirtualModule")]
        VirtualModule = 40
    }
}
