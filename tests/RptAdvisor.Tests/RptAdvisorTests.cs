using System;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace RptAdvisor.Tests
{
    /// <summary>
    /// The data folder is the suite's own: General\CommonPath is the suite's folder, where 169's
    /// default benchmarks ship, whatever an earlier test left there (put back afterwards).
    /// </summary>
    public class RptAdvisorTests : IDisposable
    {
        private const string General = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
        private readonly object oldCommon;

        public RptAdvisorTests()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(General))
            {
                oldCommon = key.GetValue("CommonPath");
                key.SetValue("CommonPath", AppDomain.CurrentDomain.BaseDirectory);
            }
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(General))
            {
                if (oldCommon == null) key.DeleteValue("CommonPath", false); else key.SetValue("CommonPath", oldCommon);
            }
        }

        /// <summary>
        /// Before the report runs, the runner looks for the benchmarks in the data folder: the
        /// practice's own or the defaults that ship with the Practice Advisor (169).
        /// </summary>
        [Fact]
        public void BenchmarksAreFoundInTheDataFolder()
        {
            using (var form = new RptAdvisorForm())
            {
                MethodInfo find = typeof(RptAdvisorForm).GetMethod("FindBenchmarkFiles", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.True((bool)find.Invoke(form, null));
            }
        }

        /// <summary>
        /// After Preview the runner takes its window out of the taskbar before the report runs. That
        /// keeps its window: a new one (Mono's way of changing the setting) raises Load again, which
        /// opens a second options dialog instead of making the report.
        /// </summary>
        [Fact]
        public void LeavingTheTaskbarKeepsTheRunnersWindow()
        {
            using (var form = new RptAdvisorForm())
            {
                System.IntPtr window = form.Handle;
                form.ShowInTaskbar = false;
                Assert.Equal(window, form.Handle);
            }
        }
    }
}
