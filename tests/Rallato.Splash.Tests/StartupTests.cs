using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Splash;
using Xunit;

namespace Rallato.Splash.Tests
{
    // One module a process (InstanceEnforcer keeps the first); runs against the native stand-in.
    public class StartupTests
    {
        [Fact]
        public void ModuleFormOpensAfterRightsCheckAndIsRefusedWithoutTheRight()
        {
            Form form = Startup.LaunchForm<Form>(EPelneroModule.Presenter, EPermission.ChartModule, new string[0]);
            Assert.NotNull(form);

            Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", ((int)EPermission.ChartModule).ToString());
            try { Assert.Null(Startup.LaunchForm<Form>(EPelneroModule.Presenter, EPermission.ChartModule, new string[0])); }
            finally { Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", null); }
            form.Dispose();
        }
    }
}
