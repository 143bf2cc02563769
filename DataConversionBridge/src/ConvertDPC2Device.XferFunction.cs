/*
 * Wraps a transfer function type in a new DIStandardXferFunction, the only kind the creators in
 * this class receive.
 */
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Data.Common;

namespace DataConversionBridge
{
    public partial class ConvertDPC2Device
    {
        // XferFunction
        private static DIXferFunction GetDIXferFunction(XferFunType xferFunType)
        {
            var xfer = new DIStandardXferFunction();
            xfer.FunType = xferFunType;

            return xfer;
        }
    }
}
