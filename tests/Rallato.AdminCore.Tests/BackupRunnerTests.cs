using System;
using System.IO;
using System.Reflection;
using Rallato.AdminCore;
using Xunit;

namespace Rallato.AdminCore.Tests
{
    public class BackupRunnerTests
    {
        [Fact]
        public void BackupRunnerLooksForMkDbCopyBesideTheSuiteNotBesideTheHostProcess()
        {
            BackupRunnerSingleton.InitRunner(); // as the communication server does at its start
            string folder = (string)typeof(BackupRunnerSingleton).GetField("_assemblyPath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar), folder);
        }
    }
}
