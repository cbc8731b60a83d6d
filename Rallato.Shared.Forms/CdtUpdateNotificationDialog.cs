using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Tells the workstation that the year's procedure code update is installed (the option CdtUtil
    /// ProcCodeVersion), unless this computer is one of those listed in CdtUtil
    /// DoNotNotifyAboutCdtUpdateOnMachines; "Do not show this again on this computer" adds it there.
    /// </summary>
    public class CdtUpdateNotificationDialog : Form
    {
        private readonly CheckBox checkDoNotShow = new CheckBox { Name = "checkDoNotShow", Text = "Do not show this again on this computer", AutoSize = true, Location = new Point(12, 84) };

        private CdtUpdateNotificationDialog(string year)
        {
            string label = RegionSpecificStringGetter.GetADACDTLabel();
            Text = label + " Update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 150);
            var message = new Label
            {
                Location = new Point(12, 12), Size = new Size(396, 64),
                Text = "The " + label + " " + year + " procedure codes are installed. Multi-codes and appointment reasons that use removed codes can be updated in the Office Manager's procedure code update."
            };
            var ok = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 116) };
            Controls.AddRange(new Control[] { message, checkDoNotShow, ok });
            AcceptButton = ok;
        }

        public static void Launch()
        {
            IOptionsProviderService options = OptionsProvider.Default;
            string machines = options.GetOptionValue(OptionKey.DoNotNotifyAboutCdtUpdateOnMachines, string.Empty);
            if (machines.Split(',').Any(m => string.Equals(m.Trim(), Environment.MachineName, StringComparison.OrdinalIgnoreCase)))
                return;
            string year = options.GetOptionValue(OptionKey.ProcCodeVersion, string.Empty);
            using (var form = new CdtUpdateNotificationDialog(year.Length > 4 ? year.Substring(0, 4) : year))
            {
                form.ShowDialog();
                if (form.checkDoNotShow.Checked)
                    options.SetOptionValue(OptionKey.DoNotNotifyAboutCdtUpdateOnMachines, machines.Length == 0 ? Environment.MachineName : machines + "," + Environment.MachineName);
            }
        }
    }
}
