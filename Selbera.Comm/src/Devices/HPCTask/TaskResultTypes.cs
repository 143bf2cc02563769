/*
 * Result kinds with text keys; Unkown, -1, has no key and shows its name.
 */
namespace Selbera.Comm.Devices.HPCTask
{
    public enum TaskResultTypes
    {
        Unkown = -1,
        [EnumDescription("HPC_Task_AsFound")]
        AsFound = 0,
        [EnumDescription("HPC_Task_AsLeft")]
        AsLeft = 1
    }
}
