using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Rallato.Updater.Core.Proxy;
using Rallato.Updater.Enums;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    /// <summary>
    /// The update status window: while it is open the updater works through its list (the must-install
    /// updates in DoMustInstallOnly mode, else the action list or the verify-files list, by Feature),
    /// showing each package's status lines and the download and unpack progress. Close is enabled when
    /// the work is done.
    /// </summary>
    public class UpdateStatusDisplay : BaseProxyForm
    {
        private readonly BusinessLogic businessLogic;
        private readonly TextBox statusText;
        private readonly ProgressBar progressBar;
        private readonly Button closeButton;

        public UpdateStatusDisplay(InstallationInfo info, BusinessLogic businessLogic)
        {
            InfoObj = info;
            FormID = EFormIDs.UpdateStatusDisplay;
            this.businessLogic = businessLogic;

            Text = info.IocContainer.ResolveProductSpecificSettings().ProductName + " - Update Status";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 330);
            statusText = new TextBox { Location = new Point(12, 12), Size = new Size(496, 240), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            progressBar = new ProgressBar { Location = new Point(12, 262), Size = new Size(496, 20) };
            closeButton = new Button { Text = "Close", Location = new Point(433, 292), Size = new Size(75, 25), Enabled = false, DialogResult = DialogResult.OK };
            Controls.Add(statusText);
            Controls.Add(progressBar);
            Controls.Add(closeButton);
            AcceptButton = closeButton;
            Shown += (s, e) => new Thread(Process) { IsBackground = true }.Start();
        }

        private void Process()
        {
            businessLogic.FileStatusChangedEvent += OnFileStatusChanged;
            businessLogic.DownloadPercentDoneEvent += OnPercentDone;
            businessLogic.UnpackPercentDoneEvent += OnPercentDone;
            try
            {
                if (InfoObj.Mode == InstallationInfoMode.DoMustInstallOnly)
                {
                    businessLogic.LaunchUpdatesThatNeedToBeInstalledNow();
                }
                else if (InfoObj.Feature == UpdaterFeature.BuildVerifyFilesList)
                {
                    businessLogic.BuildAndProcessVerifyFilesList();
                }
                else
                {
                    businessLogic.ProcessActionList();
                }
            }
            catch (FileNotFoundException ex)
            {
                AddLine(ex.Message);
            }
            catch (Exception ex)
            {
                AddLine("The update process stopped: " + ex.Message);
                InfoObj.DialogExit = DialogExitType.FAIL;
            }
            finally
            {
                businessLogic.FileStatusChangedEvent -= OnFileStatusChanged;
                businessLogic.DownloadPercentDoneEvent -= OnPercentDone;
                businessLogic.UnpackPercentDoneEvent -= OnPercentDone;
            }
            AddLine(InfoObj.DialogExit == DialogExitType.SUCCESS ? "Done." : "Finished with errors; see the log.");
            BeginInvoke((Action)(() => { progressBar.Style = ProgressBarStyle.Blocks; progressBar.Value = 100; closeButton.Enabled = true; }));
            // An automatic run closes by itself.
            if (InfoObj.IsAutoMode)
            {
                BeginInvoke((Action)Close);
            }
        }

        private void OnFileStatusChanged(DownloadArgs da)
        {
            AddLine(da.Displayname + ": " + da.Displaystatus);
        }

        private void OnPercentDone(UpdateProgressPercentDoneEventArgs ea)
        {
            BeginInvoke((Action)(() =>
            {
                progressBar.Style = ea.ProgressUseMarqueeStyle ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                progressBar.Value = Math.Max(0, Math.Min(100, ea.PercentDone));
            }));
        }

        private void AddLine(string line)
        {
            BeginInvoke((Action)(() => statusText.AppendText(line + Environment.NewLine)));
        }
    }
}
