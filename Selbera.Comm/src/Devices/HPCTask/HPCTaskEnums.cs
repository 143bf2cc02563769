/*
 * Enums for an HPC task: transmitter kind, which process value to read, transfer-function shape,
 * how a task was created, and the calibration medium.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.HPCTask
{
    public enum TransmitterTypes
    {
        Analog = 0,
        HART = 10,
        PA = 20,
        FF = 30,
    }

    public enum TransmitterProcessTypes
    {
        [EnumDescription("HPC_HART_PV")]
        PV = 0,
        [EnumDescription("HPC_HART_Percent_Of_Range")]
        PERCENT = 10,
        [EnumDescription("HPC_HART_PVAO")]
        AO = 20,
        [EnumDescription("HPC_HART_Loop_Current")]
        CA = 30,
        //非HART变送器, 读取模拟输出
        ASCENDING = 40,
    }

    /// <summary>
    /// protobuf-net stores enum members by their numeric value, so renumbering any member breaks
    /// data already serialized.
    /// </summary>
    [ProtoContract]
    public enum XferFunTypes
    {
        [EnumDescription("HPC_Txfunc_Linear")]
        Linear = 0,
        [EnumDescription("HPC_Txfunc_SquareRoot")]
        SquareRoot = 1,
        [EnumDescription("HPC_Txfunc_Square")]
        Square = 2,
        Pow3SquareRoot = 4,
        Pow5SquareRoot = 5,
        Switch = 16,
        Formula = 32,
    }

    /// <summary>
    /// 任务的创建方式
    /// </summary>
    public enum TaskCreationFlags
    {
        //由AMS下载创建
        AMS_Create = 0x02,
    }

    /// <summary>
    /// 校验介质
    /// </summary>
    public enum ProcessMode
    {
        /// <summary>
        /// The only member, with implicit value 0.
        /// </summary>
        WET,
    }
}
