using System;
using System.Reflection;
using Rallato.Shared.Nondb;
using Xunit;

namespace RptAdvisor.Tests
{
    /// <summary>
    /// The data folder is the suite's own: General\CommonPath is the suite's folder, where 169's
    /// default benchmarks ship, whatever an earlier test left there (put back afterwards).
    /// </summary>
    public class RptAdvisorTests : IDisposable
    {
        private readonly string oldCommon = RegFuncs.GetAppSettingsString("General", "CommonPath", null);

        public RptAdvisorTests()
        {
            RegFuncs.WriteAppSettings("General", "CommonPath", AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            if (oldCommon == null) RegFuncs.DeleteRegistryObject("General", "CommonPath"); else RegFuncs.WriteAppSettings("General", "CommonPath", oldCommon);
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
