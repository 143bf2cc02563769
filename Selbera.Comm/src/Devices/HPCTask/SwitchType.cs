/*
 * Switch contact kinds for protobuf; Unknown, value 2, has no description key.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.HPCTask
{
    [ProtoContract]
    public enum SwitchType
    {
        [EnumDescription("HPC_SwitchType_NC")]
        NC = 0,
        [EnumDescription("HPC_SwitchType_NO")]
        NO = 1,
        Unknown = 2
    }
}
