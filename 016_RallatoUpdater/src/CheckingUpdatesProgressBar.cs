using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Rallato.Updater.Core.Proxy;
using Rallato.Updater.Enums;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    /// <summary>
    /// The "checking for updates" window: while it is open, the updater asks the update service for
    /// the updates (Feature CheckUpdateList) or for the user's eligibility (ValidateEligibility), and
    /// it closes when the answer is in. An error ends the check with DialogExit ABORT.
    /// </summary>
    public class CheckingUpdatesProgressBar : BaseProxyForm
    {
        private readonly BusinessLogic businessLogic;
        private readonly Label captionLabel;

        public CheckingUpdatesProgressBar(InstallationInfo info, BusinessLogic businessLogic)
        {
            InfoObj = info;
            FormID = EFormIDs.CheckingUpdateProgressbar;
            this.businessLogic = businessLogic;

            Text = info.IocContainer.ResolveProductSpecificSettings().ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(380, 90);
            captionLabel = new Label { Location = new Point(12, 12), Size = new Size(356, 20) };
            var progressBar = new ProgressBar { Location = new Point(12, 45), Size = new Size(356, 20), Style = ProgressBarStyle.Marquee };
            Controls.Add(captionLabel);
            Controls.Add(progressBar);
            Shown += (s, e) => new Thread(Check) { IsBackground = true }.Start();
        }

        private void Check()
        {
            try
            {
                if (InfoObj.Feature == UpdaterFeature.ValidateEligibility)
                {
                    SetCaption("Validating eligibility for updates...");
                    businessLogic.QueryUserEligibility();
                }
                else
                {
                    SetCaption("Checking for available updates...");
                    businessLogic.QueryUpdatesAvailable();
                }
            }
            catch (Exception ex)
            {
                InfoObj.IocContainer.ResolveDefaultLogger()?.LogThis("Checking for updates failed: " + ex.Message);
                InfoObj.DialogExit = DialogExitType.ABORT;
            }
            BeginInvoke((Action)Close);
        }

        private void SetCaption(string text)
        {
            BeginInvoke((Action)(() => captionLabel.Text = text));
        }
    }
}
