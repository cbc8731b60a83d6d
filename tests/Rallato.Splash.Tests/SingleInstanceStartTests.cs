using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Security;
using Xunit;

namespace Rallato.Splash.Tests
{
    public class SingleInstanceStartTests
    {
        // InstanceEnforcer keeps the first module of a domain, so the single-instance module starts in a domain of its own.
        [Fact]
        public void FirstInstanceOfASingleInstanceModuleOpens()
        {
            AppDomain domain = AppDomain.CreateDomain("Chart", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(OpenChart);
                Assert.Equal(true, domain.GetData("opened"));
            }
            finally { AppDomain.Unload(domain); }
        }

        static void OpenChart()
        {
            Form form = Startup.LaunchForm<Form>(EPelneroModule.Chart, EPermission.ChartModule, new string[0]);
            AppDomain.CurrentDomain.SetData("opened", form != null);
            form?.Dispose();
        }
    }
}
