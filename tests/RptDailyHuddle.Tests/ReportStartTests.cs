using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Rallato.Common.Security;
using Xunit;

namespace RptDailyHuddle.Tests
{
    public class ReportStartTests
    {
        /// <summary>A user without the right to open reports starts the report while another process holds the Practice Advisor's password mutex: the report does not open (native stand-in built; needs a display).</summary>
        [Fact]
        public void ReportWithoutRightStaysClosedWhilePasswordMutexIsHeld()
        {
            var held = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            var holder = new Thread(() =>
            {
                using (var mutex = new Mutex(false, "RptPracticeDiagnosticMutexPassword"))
                {
                    mutex.WaitOne();
                    held.Set();
                    release.Wait();
                    mutex.ReleaseMutex();
                }
            });
            holder.Start();
            held.Wait();
            bool opened = false;
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms.Count == 0) return;
                opened = true;
                Application.ExitThread();
            };
            timer.Start();
            Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", ((int)EPermission.ReportsOpen).ToString());
            try
            {
                typeof(RptDailyHuddleForm).Assembly.GetType("RptDailyHuddle.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "run" } });
                Assert.False(opened);
            }
            finally
            {
                Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", null);
                timer.Dispose();
                release.Set();
                holder.Join();
            }
        }
    }
}
