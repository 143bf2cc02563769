/*
 * Pass result codes: 0 not passed, 1 passed, 2 unknown.
 */
namespace Selbera.Comm.Devices.HPCTask
{
    public enum IsPassedType
    {
        NotPassed = 0,
        Passed = 1,
        Unknown = 2
    }
}
