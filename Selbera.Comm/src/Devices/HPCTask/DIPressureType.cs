/*
 * Four pressure types backed by int, numbered 0 to 3 in declaration order.
 */
namespace Selbera.Comm.Devices.HPCTask
{
    public enum DIPressureType : int
    {
        G = 0,
        A,
        D,
        S
    }
}
