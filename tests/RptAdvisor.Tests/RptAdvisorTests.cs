using System.Reflection;
using Xunit;

namespace RptAdvisor.Tests
{
    public class RptAdvisorTests
    {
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
