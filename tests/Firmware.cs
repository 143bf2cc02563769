using System;
using System.Reflection;
using System.Windows.Forms;

namespace DataConversionBridge.Tests
{
    /// <summary>
    /// Runs a driver call while a calibrator stand-in reports another application firmware version
    /// </summary>
    internal static class Firmware
    {
        /// <summary>
        /// Swaps the application firmware version the calibrator type reports for the length of one
        /// call, then puts the shipped version back.
        /// </summary>
        public static string Run(Type calibrator, Selbera.Comm.Data.Common.iVersion version, Func<string> call)
        {
            FieldInfo firmware = calibrator.GetField("firmware", BindingFlags.NonPublic | BindingFlags.Static);
            // Kept so the shipped version can be put back. The field is static, so every later
            // test sees the swap until it is restored.
            object shipped = firmware.GetValue(null);
            firmware.SetValue(null, version);
            try
            {
                using (Dialogs.Answer<Form>(form => form.Close()))  // a warning that the firmware is too old
                {
                    return call();
                }
            }
            finally
            {
                // This runs in finally, so a throwing call still leaves the shipped version for
                // the tests that follow.
                firmware.SetValue(null, shipped);
            }
        }
    }
}
