/*
 * Offers to download an installer from a base URL into the common application data directory and
 * shows the download progress. When the download completes, the file's signature is checked before
 * it is launched. The dialog then closes, sets a non-public flag on a particular open form by
 * reflection, and exits the application. Any failure is logged, shown to the user and re-enables
 * the download button so it can be retried. Closing the dialog cancels and disposes any pending
 * download.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using BitFactory.Logging;
using Automator.Properties;
using Automator.Utility;

namespace Automator.Dialogs
{
    public class AutoUpdateDialog : Form
    {
        /// <summary>
        /// Holds at most one download at a time; it is replaced on each click and cancelled on
        /// close.
        /// </summary>
        private WebClient _webClient;

        private IContainer components = null;
        private Button _buttonDownload;
        private Button _buttonLater;
        private ProgressBar _progressBar;
        private Label _labelInfo;

        private CompositeLogger Logger
        {
            get;
        }

        private string BaseUrl { get; }

        private string InstallerDirectory
        {
            get { return IniSettingsUtility.CommonAppDataPath; }
        }

        private string InstallerName
        {
            get { return "Pelnero Smart Image Setup.exe"; }
        }

        private string InstallerPath
        {
            // The same path serves as the download target and the file that is verified and
            // launched.
            get { return Path.Combine(InstallerDirectory, InstallerName); }
        }

        public AutoUpdateDialog(CompositeLogger logger, string baseUrl)
        {
            InitializeComponent();

            Logger = logger;
            BaseUrl = baseUrl;
        }

        private void AutoUpdateDialog_FormClosing(object sender,
            FormClosingEventArgs e)
        {
            // Null when Download was never clicked, so there is nothing to cancel.
            if (_webClient == null)
            {
                return;
            }

            _webClient.CancelAsync();
            _webClient.Dispose();
        }

        private void _buttonDownload_Click(object sender, EventArgs e)
        {
            // Disabled to stop overlapping downloads; every failure path turns it back on.
            _buttonDownload.Enabled = false;
            _progressBar.Value = 0;

            // A retry after a failure cancels and discards the previous client before a new one is
            // created.
            if (_webClient != null)
            {
                _webClient.CancelAsync();
                _webClient.Dispose();
            }

            _webClient = new WebClient();
            _webClient.DownloadProgressChanged += _webClient_DownloadProgressChanged;
            _webClient.DownloadFileCompleted += _webClient_DownloadFileCompleted;

            try
            {
                Directory.CreateDirectory(InstallerDirectory);
                // The address is BaseUrl, a "/" and the installer file name. Errors that occur
                // during the transfer are reported to the completed handler, not to this catch
                // block.
                _webClient.DownloadFileAsync(new Uri(BaseUrl + "/" + InstallerName), InstallerPath);
            }
            catch (Exception ex)
            {
                // Only synchronous failures reach this block, such as directory creation or an
                // invalid Uri.
                Logger.LogError("Unable to download the installer from url:" + BaseUrl
                    + " to location: " + InstallerPath);
                Logger.LogError(ex);
                System.Windows.Forms.MessageBox.Show(Resources.StringUpdateDownloadError, Resources.StringError);
                _buttonDownload.Enabled = true;
            }
        }

        private void _buttonLater_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void _webClient_DownloadProgressChanged(object sender,
            DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which matches the progress bar's default
            // range.
            _progressBar.Value = e.ProgressPercentage;
        }

        private void _webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Cancellation comes from CancelAsync on close or on a new click, so only the progress
            // bar is reset.
            if (e.Cancelled)
            {
                _progressBar.Value = 0;
                return;
            }

            if (e.Error != null)
            {
                Logger.LogError("Unable to download the installer from url:" + BaseUrl +
                                " to location: " + InstallerPath);
                Logger.LogError(e.Error);
                System.Windows.Forms.MessageBox.Show(Resources.StringUpdateDownloadError, Resources.StringError);
                _buttonDownload.Enabled = true;

                return;
            }

            Logger.LogInfo("Pelnero Smart Image Setup downloaded. Launching the process.");

            try
            {
                // A file that fails the signature check throws into the catch block, so it is
                // never launched and the button is re-enabled.
                if (!CertValidator.CertificateChecker.EnsureFileIsProperlySigned(InstallerPath, false))
                    throw new Exception("The installer is not properly signed: " + InstallerPath);

                // The installer is started first, then the dialog closes, then the application
                // exits.
                Process.Start(InstallerPath);
                Close();
                SkipVerifyAndCloseChart();
            }
            catch (Exception ex)
            {
                Logger.LogError("Unable to run the update from location:" + InstallerPath);
                Logger.LogError(ex);
                System.Windows.Forms.MessageBox.Show(Resources.StringUpdateDownloadError, Resources.StringError);
                _buttonDownload.Enabled = true;
            }
        }

        /// <summary>
        /// Finds the first open form with the given full type name, sets its non-public instance
        /// field to true by reflection, and then exits the application. Reflection failures are
        /// only logged as a warning.
        /// </summary>
        private void SkipVerifyAndCloseChart()
        {
            try
            {
                var openForms = Application.OpenForms;

                foreach (Form form in openForms)
                {
                    var formType = form.GetType();

                    if (formType.FullName != "Rallato.Chart.ChartForm")
                    {
                        continue;
                    }

                    var skipVerifyFieldInfo = formType.GetField("m_SkipCloseVerify",
                        System.Reflection.BindingFlags.NonPublic
                        | System.Reflection.BindingFlags.Instance);

                    if (skipVerifyFieldInfo == null)
                    {
                        // A missing field is treated as a failure and handled by the catch block
                        // below.
                        throw new NullReferenceException("m_SkipCloseVerify field was null.");
                    }

                    skipVerifyFieldInfo.SetValue(form, true);

                    break;
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Could not set the skip verify value. Message: " + ex.Message);
            }

            // Placed outside the try block so the application exits even when the field could not
            // be set.
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AutoUpdateDialog));
            this._buttonDownload = new Button();
            this._buttonLater = new Button();
            this._progressBar = new ProgressBar();
            this._labelInfo = new Label();
            this.SuspendLayout();
            //
            // _buttonDownload
            //
            this._buttonDownload.Location = new Point(138, 197);
            this._buttonDownload.Name = "_buttonDownload";
            this._buttonDownload.Size = new Size(120, 23);
            this._buttonDownload.TabIndex = 0;
            this._buttonDownload.Text = "Download And Install";
            this._buttonDownload.UseVisualStyleBackColor = true;
            this._buttonDownload.Click += this._buttonDownload_Click;
            //
            // _buttonLater
            //
            this._buttonLater.DialogResult = DialogResult.Cancel;
            this._buttonLater.Location = new Point(12, 197);
            this._buttonLater.Name = "_buttonLater";
            this._buttonLater.Size = new Size(120, 23);
            this._buttonLater.TabIndex = 1;
            this._buttonLater.Text = "Remind Me Later";
            this._buttonLater.UseVisualStyleBackColor = true;
            this._buttonLater.Click += this._buttonLater_Click;
            //
            // _progressBar
            //
            this._progressBar.Location = new Point(12, 163);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new Size(246, 23);
            this._progressBar.TabIndex = 2;
            //
            // _labelInfo
            //
            this._labelInfo.Location = new Point(12, 9);
            this._labelInfo.Name = "_labelInfo";
            this._labelInfo.Size = new Size(246, 151);
            this._labelInfo.TabIndex = 3;
            this._labelInfo.Text = resources.GetString("_labelInfo.Text");
            //
            // AutoUpdateDialog
            //
            this.AcceptButton = this._buttonDownload;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._buttonLater;
            this.ClientSize = new Size(271, 233);
            this.Controls.Add(this._labelInfo);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._buttonLater);
            this.Controls.Add(this._buttonDownload);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoUpdateDialog";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Smart Image Auto Update";
            this.TopMost = true;
            this.FormClosing += this.AutoUpdateDialog_FormClosing;
            this.ResumeLayout(false);
        }
    }
}
