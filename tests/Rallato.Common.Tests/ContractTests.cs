using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Description;
using Rallato.Common.Tracker;
using Xunit;

namespace Rallato.Common.Tests
{
    public class ContractTests
    {
        [Fact]
        public void UnsignedFileIsRefused()
        {
            var checker = typeof(ITrackerService).Assembly.GetType("CertValidator.CertificateChecker");
            var ensure = checker.GetMethod("EnsureFileIsProperlySigned", BindingFlags.Static | BindingFlags.NonPublic,
                null, new[] { typeof(string), typeof(bool), typeof(string).MakeByRefType() }, null);
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "MZ not signed");
            var args = new object[] { file, false, null };
            Assert.False((bool)ensure.Invoke(null, args));
            args[0] = Path.Combine(Path.GetTempPath(), "missing-plugin.dll");
            Assert.False((bool)ensure.Invoke(null, args));
            File.Delete(file);
        }

        [Fact]
        public void TrackerServiceContractExposesItsOperations()
        {
            var contract = ContractDescription.GetContract(typeof(ITrackerService));
            Assert.Equal(new[] { "IsAlive", "Start", "Stop", "TrackEvent" }, contract.Operations.Select(o => o.Name).OrderBy(n => n));
        }
    }
}
