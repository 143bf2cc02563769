using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The drivers share singletons, the registry and the calibrator stand-ins' memory, and show modal dialogs
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataConversionBridge.Tests
{
    /// <summary>
    /// Answers the next modal dialog a driver shows, from a Windows Forms timer on the test's thread
    /// </summary>
    internal static class Dialogs
    {
        public static Timer Answer<T>(Action<T> answer) where T : Form
        {
            // Polls every 50 ms until the dialog exists; ticks before it opens do nothing.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form != null)
                {
                    // Disposed before answering, so no later tick answers a second dialog of the
                    // same type.
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
            return timer;
        }

        public static Control Field(Form form, string name)
        {
            // Searches nested controls. Single throws if the name is missing or appears twice.
            return form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            ((Button)Field(form, button)).PerformClick();
        }
    }
}
