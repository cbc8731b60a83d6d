using System.Linq;
using System.Windows.Forms;
using Rallato.InstallHelper.Classes;
using Rallato.InstallHelper.Classes.BL;
using Rallato.InstallHelper.Classes.UI;
using Xunit;

public class RequirementsDialogTests
{
    [Fact]
    public void DialogShowsTheMandatoryFailureInABoxWithoutAnInstallerWindow()
    {
        bool silent = StaticFuncs.IsSilentMode;
        StaticFuncs.IsSilentMode = false;
        string boxCaption = null;
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is SystemRequirements));
            if (box == null) return;
            boxCaption = box.Text;
            box.Close();
            timer.Stop();
        };
        timer.Start();
        try { new PelneroSystemRequirements("2;/;/;Requirements;Pelnero").ReadSystemMetrics(); }
        finally { timer.Dispose(); StaticFuncs.IsSilentMode = silent; }

        // Under Mono WMI reads nothing, so the mandatory OS row fails: its box is shown, then the dialog answers "back".
        Assert.Equal("Requirements", boxCaption);
        Assert.Equal("back", StaticFuncs.GetHklmInstallString("InstallHelperStringResult"));
    }
}
