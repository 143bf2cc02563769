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
    }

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
}
