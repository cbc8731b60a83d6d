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
    }
}
