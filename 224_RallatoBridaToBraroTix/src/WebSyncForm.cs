/*
 * Runs one web synchronization pass in a fixed-size dialog and shows each stage's status as it
 * goes. The Load handler checks for stored credentials, loads three animated globe images from
 * embedded resources and starts a worker thread that runs StartProcessing. That thread verifies
 * the account and then runs the upload and download steps in a fixed order. Each step either skips
 * itself through SkipStep or shows an in-progress icon, calls a helper class, sets a succeeded or
 * failed icon, logs messages and advances the progress bar. Every UI change made from the worker
 * goes through a method that re-invokes itself on the UI thread. Results are written to settings,
 * and StopProcessing decides whether the dialog closes, shows its messages or stays open with a
 * Close button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using POAssist = Rallato.POAssist;
using Common = Rallato.Common;
using GenErrorLog = Rallato.TcDiagnostics.GenericErrorLog;

using RegFuncs = Rallato.Shared.Nondb.RegFuncs;

using UploadCheckConnection = Rallato.BridaTo.BraroTix.UploadFuncs.CheckConnection;
using UploadCorr = Rallato.BridaTo.BraroTix.UploadFuncs.CorrUpload;
using UploadPatient = Rallato.BridaTo.BraroTix.UploadFuncs.PatientUpload;
using UploadClaim = Rallato.BridaTo.BraroTix.UploadFuncs.ClaimUpload;
using UploadReferral = Rallato.BridaTo.BraroTix.UploadFuncs.ReferralUpload;
using UploadPatQuest = Rallato.BridaTo.BraroTix.UploadFuncs.PatQuestUpload;
using DownloadPatQuest = Rallato.BridaTo.BraroTix.UploadFuncs.PatQuestDownload;

using DownloadThread = Rallato.BridaTo.BraroTix.WebDownload.DownloadThread ;
using DownloadCompleteHandler = Rallato.BridaTo.BraroTix.WebDownload.DownloadCompleteHandler ;
using DownloadProgressHandler = Rallato.BridaTo.BraroTix.WebDownload.DownloadProgressHandler ;
using DownloadApptConfirm = Rallato.BridaTo.BraroTix.UploadFuncs.ApptConfirmDownload;

namespace Rallato.BridaTo.BraroTix
{
    /// <summary>
    /// State shared between the UI thread and the worker lives in fields. m_showBMP picks which
    /// globe Paint draws, m_settings holds the step choices and m_downloadComplete is the
    /// completion flag for the update download.
    /// </summary>
    public class WebSyncForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each value is cast to int to index m_imgIcons, so the order must match the four images
        /// in that list: 0 succeeded, 1 in progress, 2 failed, 3 skipped.
        /// </summary>
        private enum EPStateIconIndex { Succeeded, InProgress, Failed, Skipped };
        /// <summary>
        /// AddMessage turns each value into a text prefix for the log line. None and any unlisted
        /// value get a single space instead of a label.
        /// </summary>
        public enum EMessageType : byte { None, Error, Message, Warning, Action, Failed, Success, Skip };

        /// <summary>
        /// Animate starts the globe animation matching the value and stops the other two. None
        /// stops all three.
        /// </summary>
        private enum EAnimationSequence { None, Connect, Download, Upload };

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label m_lblUploadPatsProgress;
        private System.Windows.Forms.Label m_lblImportProgress;
        private System.Windows.Forms.Label m_lblUpdateProgress;
        /// <summary>
        /// Every step that finishes or is skipped calls PerformStep on this bar, which adds Step
        /// (1) toward Maximum (100) as set in InitializeComponent.
        /// </summary>
        private Rallato.CustomControl.ProgressBar.ProgressBarEx m_pbWebSync;
        private System.Windows.Forms.Button m_btnAbort;
        private System.Windows.Forms.PictureBox m_pbConnect;
        /// <summary>
        /// This label, _lblUploadClaimsProgress and _pbClaimTrack are hidden in InitalizeMe outside
        /// the Ireland business region, where UploadClaims is never run.
        /// </summary>
        private System.Windows.Forms.Label _claimTrackingLabel;
        private System.Windows.Forms.Label _lblUploadClaimsProgress;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label m_lblUploadReferralProgress;
        private System.Windows.Forms.Button m_btnMessages;
        private System.Windows.Forms.PictureBox m_pbPatInfo;
        private System.Windows.Forms.PictureBox _pbClaimTrack;
        private System.Windows.Forms.PictureBox m_pbRefInfo;
        private System.Windows.Forms.PictureBox m_pbPatImport;
        private System.Windows.Forms.PictureBox m_pbDownload;
        /// <summary>
        /// Holds the step-state icons. SetProcessStateImage reads them by EPStateIconIndex
        /// position.
        /// </summary>
        private System.Windows.Forms.ImageList m_imgIcons;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts hidden in the designer. BtnMessages_Click and HandleError show it and grow the
        /// form to l_VisibleSize.
        /// </summary>
        private System.Windows.Forms.Panel m_pnlMessages;
        private System.Windows.Forms.Button m_btnEmail;
        private System.Windows.Forms.Button m_btnCopyClipboard;
        private System.Windows.Forms.TextBox m_txtMessages;
        private System.Windows.Forms.ImageList m_imgGlobe;
        /// <summary>
        /// Starts from the CloseSync setting in WebSync_Load, and its state is saved back to
        /// CloseSync in StopProcessing.
        /// </summary>
        private System.Windows.Forms.CheckBox m_cbCloseDialog;

        /// <summary>
        /// Runs StartProcessing. BtnAbort_Click aborts it.
        /// </summary>
        private Thread m_thread;
        /// <summary>
        /// Written by DownloadCompleteCallback on the download thread. DownloadUpdates loops on the
        /// worker thread until it becomes true.
        /// </summary>
        private bool m_downloadComplete = false;
        /// <summary>
        /// Stays null unless DownloadUpdates starts an update download from WebSync, which is why
        /// the abort handler checks it before aborting.
        /// </summary>
        private Thread m_threadDownload;
        /// <summary>
        /// Selects the drawing in WebSyncForm_Paint: 0 draws nothing, 1 the connect globe, 2 the
        /// download globe, 3 the upload globe. Each step sets it right after calling Animate.
        /// </summary>
        private int m_showBMP = 0;
        /// <summary>
        /// The three bitmaps stay null when no manifest resource name matches in WebSync_Load.
        /// Paint then skips drawing that globe.
        /// </summary>
        private Bitmap m_connBMP;
        private Bitmap m_downloadBMP;
        private Bitmap m_uploadBMP;
        /// <summary>
        /// True for the isAuto constructor. It suppresses the settings dialog, always closes the
        /// form at the end and is passed to the correspondence upload.
        /// </summary>
        private bool m_runMissedWebSyncs;
        /// <summary>
        /// Divisors DownloadProgressCallback uses to show byte counts in MB or KB.
        /// </summary>
        private const int l_MegaByte = 1024 * 1024;
        private const int l_KiloByte = 1024;
        /// <summary>
        /// Form height used while the messages panel is shown. l_HiddenSize is the height used
        /// while it is hidden.
        /// </summary>
        private const int l_VisibleSize = 522 ;
        private System.Windows.Forms.PictureBox m_pbCorrInfo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label m_lblUploadCorrProgress;
        private System.Windows.Forms.PictureBox m_pbApptConfirm;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.PictureBox m_pbDownPQ;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox m_pbUpPQ;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// Starts true to match the panel being hidden in the designer. The messages button toggles
        /// it.
        /// </summary>
        private bool m_hidden = true;
        /// <summary>
        /// Full path of the saved installer, built by DownloadCompleteCallback from the database
        /// path and the downloaded version.
        /// </summary>
        private string m_fileLocation = string.Empty;
        /// <summary>
        /// Holds the defaults WebSyncSettings constructs. StartProcessing overwrites them from the
        /// settings dialog only on a manual run that is not cancelled.
        /// </summary>
        private WebSyncSettings m_settings = new WebSyncSettings();
        private const int l_HiddenSize = 315 ;
        /// <summary>
        /// Settings section that receives the LastDone time and the Success flag, 1 or 0.
        /// </summary>
        private const string SETTINGSSECTION = "Ident\\WebSync";

        /// <summary>
        /// Constructor body shared by both constructors. The designer controls must exist before
        /// the region check below hides any of them.
        /// </summary>
        private void InitalizeMe(bool runMissedSyncs)
        {
            //
            // Required for Win Form Designer support
            //
            InitializeComponent();
            // User-painted, double-buffered drawing keeps the globe repaints triggered by
            // OnFrameChange from flickering.
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);

            // Claim tracking is offered only in the Ireland region. StartProcessing applies the
            // same check before copying the setting and before calling UploadClaims.
            if (Common.BussinessRegionGetter.BusinessRuleRegion != Common.EBusinessRuleRegion.Ireland)
            {
                _claimTrackingLabel.Visible = false;
                _lblUploadClaimsProgress.Visible = false;
                _pbClaimTrack.Visible = false;
            }

            // Read by the worker thread once WebSync_Load starts it.
            m_runMissedWebSyncs = runMissedSyncs;
        }

        /// <summary>
        /// Manual run: the worker shows the settings dialog and closing follows the checkbox.
        /// </summary>
        public WebSyncForm()
        {
            InitalizeMe(false);
        }

        /// <summary>
        /// An isAuto value of true runs without the settings dialog and always closes when
        /// finished.
        /// </summary>
        public WebSyncForm(bool isAuto)
        {
            InitalizeMe(isAuto);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container, and with it the image lists created on it, only on
            // an explicit dispose.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSyncForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_pbWebSync = new Rallato.CustomControl.ProgressBar.ProgressBarEx();
            this.m_lblUploadPatsProgress = new System.Windows.Forms.Label();
            this.m_lblImportProgress = new System.Windows.Forms.Label();
            this.m_lblUpdateProgress = new System.Windows.Forms.Label();
            this.m_btnAbort = new System.Windows.Forms.Button();
            this.m_pbConnect = new System.Windows.Forms.PictureBox();
            this._claimTrackingLabel = new System.Windows.Forms.Label();
            this._lblUploadClaimsProgress = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.m_lblUploadReferralProgress = new System.Windows.Forms.Label();
            this.m_btnMessages = new System.Windows.Forms.Button();
            this.m_pbPatInfo = new System.Windows.Forms.PictureBox();
            this._pbClaimTrack = new System.Windows.Forms.PictureBox();
            this.m_pbRefInfo = new System.Windows.Forms.PictureBox();
            this.m_pbPatImport = new System.Windows.Forms.PictureBox();
            this.m_pbDownload = new System.Windows.Forms.PictureBox();
            this.m_imgIcons = new System.Windows.Forms.ImageList(this.components);
            this.m_pnlMessages = new System.Windows.Forms.Panel();
            this.m_btnEmail = new System.Windows.Forms.Button();
            this.m_btnCopyClipboard = new System.Windows.Forms.Button();
            this.m_txtMessages = new System.Windows.Forms.TextBox();
            this.m_imgGlobe = new System.Windows.Forms.ImageList(this.components);
            this.m_cbCloseDialog = new System.Windows.Forms.CheckBox();
            this.m_pbCorrInfo = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.m_lblUploadCorrProgress = new System.Windows.Forms.Label();
            this.m_pbApptConfirm = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_pbDownPQ = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.m_pbUpPQ = new System.Windows.Forms.PictureBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPatInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbClaimTrack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbRefInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPatImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDownload)).BeginInit();
            this.m_pnlMessages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCorrInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbApptConfirm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDownPQ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbUpPQ)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(192, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Verifying Account Access";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(192, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(168, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Uploading patient information";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(192, 171);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(168, 23);
            this.label3.TabIndex = 3;
            this.label3.Text = "Downloading patient imports";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(192, 215);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(168, 23);
            this.label4.TabIndex = 4;
            this.label4.Text = "Downloading BridaTo Updates";
            // 
            // m_pbWebSync
            // 
            this.m_pbWebSync.BackgroundBitmap = null;
            this.m_pbWebSync.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(237)))), ((int)(((byte)(223)))));
            this.m_pbWebSync.Border3D = System.Windows.Forms.Border3DStyle.Flat;
            this.m_pbWebSync.BorderColor = System.Drawing.SystemColors.Highlight;
            this.m_pbWebSync.Enable3DBorder = false;
            this.m_pbWebSync.ForegroundBitmap = null;
            this.m_pbWebSync.ForegroundColor = System.Drawing.SystemColors.Highlight;
            this.m_pbWebSync.GradientEndColor = System.Drawing.Color.Empty;
            this.m_pbWebSync.GradientMiddleColor = System.Drawing.Color.Empty;
            this.m_pbWebSync.GradientStartColor = System.Drawing.Color.Empty;
            this.m_pbWebSync.Location = new System.Drawing.Point(0, 0);
            this.m_pbWebSync.Maximum = 100;
            this.m_pbWebSync.Minimum = 0;
            this.m_pbWebSync.Name = "m_pbWebSync";
            this.m_pbWebSync.Orientation = Rallato.CustomControl.ProgressBar.Orientation.Horizontal;
            this.m_pbWebSync.ProgressText = "";
            this.m_pbWebSync.ProgressTextColor = System.Drawing.Color.Empty;
            this.m_pbWebSync.ProgressTextHiglightColor = System.Drawing.Color.Empty;
            this.m_pbWebSync.ShowProgressText = false;
            this.m_pbWebSync.Size = new System.Drawing.Size(0, 0);
            this.m_pbWebSync.Smooth = false;
            this.m_pbWebSync.Step = 1;
            this.m_pbWebSync.TabIndex = 32;
            this.m_pbWebSync.Value = 0;
            this.m_pbWebSync.WaitingGradientSize = 30;
            this.m_pbWebSync.WaitingSpeed = 25;
            this.m_pbWebSync.WaitingStep = 5;
            // 
            // m_lblUploadPatsProgress
            // 
            this.m_lblUploadPatsProgress.Location = new System.Drawing.Point(376, 28);
            this.m_lblUploadPatsProgress.Name = "m_lblUploadPatsProgress";
            this.m_lblUploadPatsProgress.Size = new System.Drawing.Size(88, 23);
            this.m_lblUploadPatsProgress.TabIndex = 6;
            // 
            // m_lblImportProgress
            // 
            this.m_lblImportProgress.Location = new System.Drawing.Point(376, 171);
            this.m_lblImportProgress.Name = "m_lblImportProgress";
            this.m_lblImportProgress.Size = new System.Drawing.Size(88, 23);
            this.m_lblImportProgress.TabIndex = 7;
            // 
            // m_lblUpdateProgress
            // 
            this.m_lblUpdateProgress.Location = new System.Drawing.Point(376, 215);
            this.m_lblUpdateProgress.Name = "m_lblUpdateProgress";
            this.m_lblUpdateProgress.Size = new System.Drawing.Size(120, 23);
            this.m_lblUpdateProgress.TabIndex = 8;
            // 
            // m_btnAbort
            // 
            this.m_btnAbort.Location = new System.Drawing.Point(403, 251);
            this.m_btnAbort.Name = "m_btnAbort";
            this.m_btnAbort.Size = new System.Drawing.Size(75, 23);
            this.m_btnAbort.TabIndex = 10;
            this.m_btnAbort.Text = "Abort";
            this.m_btnAbort.Click += new System.EventHandler(this.BtnAbort_Click);
            // 
            // m_pbConnect
            // 
            this.m_pbConnect.Location = new System.Drawing.Point(168, 16);
            this.m_pbConnect.Name = "m_pbConnect";
            this.m_pbConnect.Size = new System.Drawing.Size(16, 16);
            this.m_pbConnect.TabIndex = 11;
            this.m_pbConnect.TabStop = false;
            // 
            // _claimTrackingLabel
            // 
            this._claimTrackingLabel.Location = new System.Drawing.Point(192, 149);
            this._claimTrackingLabel.Name = "_claimTrackingLabel";
            this._claimTrackingLabel.Size = new System.Drawing.Size(184, 23);
            this._claimTrackingLabel.TabIndex = 12;
            this._claimTrackingLabel.Text = "Uploading insurance claim tracking";
            // 
            // _lblUploadClaimsProgress
            // 
            this._lblUploadClaimsProgress.Location = new System.Drawing.Point(376, 149);
            this._lblUploadClaimsProgress.Name = "m_lblUploadClaimsProgress";
            this._lblUploadClaimsProgress.Size = new System.Drawing.Size(88, 23);
            this._lblUploadClaimsProgress.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(192, 105);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(168, 23);
            this.label7.TabIndex = 14;
            this.label7.Text = "Uploading referral information";
            // 
            // m_lblUploadReferralProgress
            // 
            this.m_lblUploadReferralProgress.Location = new System.Drawing.Point(376, 95);
            this.m_lblUploadReferralProgress.Name = "m_lblUploadReferralProgress";
            this.m_lblUploadReferralProgress.Size = new System.Drawing.Size(88, 23);
            this.m_lblUploadReferralProgress.TabIndex = 15;
            // 
            // m_btnMessages
            // 
            this.m_btnMessages.Location = new System.Drawing.Point(17, 251);
            this.m_btnMessages.Name = "m_btnMessages";
            this.m_btnMessages.Size = new System.Drawing.Size(112, 23);
            this.m_btnMessages.TabIndex = 16;
            this.m_btnMessages.Text = "Show &Messages >>";
            this.m_btnMessages.Click += new System.EventHandler(this.BtnMessages_Click);
            // 
            // m_pbPatInfo
            // 
            this.m_pbPatInfo.Location = new System.Drawing.Point(168, 38);
            this.m_pbPatInfo.Name = "m_pbPatInfo";
            this.m_pbPatInfo.Size = new System.Drawing.Size(16, 16);
            this.m_pbPatInfo.TabIndex = 20;
            this.m_pbPatInfo.TabStop = false;
            // 
            // _pbClaimTrack
            // 
            this._pbClaimTrack.Location = new System.Drawing.Point(168, 149);
            this._pbClaimTrack.Name = "m_pbClaimTrack";
            this._pbClaimTrack.Size = new System.Drawing.Size(16, 16);
            this._pbClaimTrack.TabIndex = 21;
            this._pbClaimTrack.TabStop = false;
            // 
            // m_pbRefInfo
            // 
            this.m_pbRefInfo.Location = new System.Drawing.Point(168, 105);
            this.m_pbRefInfo.Name = "m_pbRefInfo";
            this.m_pbRefInfo.Size = new System.Drawing.Size(16, 16);
            this.m_pbRefInfo.TabIndex = 22;
            this.m_pbRefInfo.TabStop = false;
            // 
            // m_pbPatImport
            // 
            this.m_pbPatImport.Location = new System.Drawing.Point(168, 171);
            this.m_pbPatImport.Name = "m_pbPatImport";
            this.m_pbPatImport.Size = new System.Drawing.Size(16, 16);
            this.m_pbPatImport.TabIndex = 23;
            this.m_pbPatImport.TabStop = false;
            // 
            // m_pbDownload
            // 
            this.m_pbDownload.Location = new System.Drawing.Point(168, 215);
            this.m_pbDownload.Name = "m_pbDownload";
            this.m_pbDownload.Size = new System.Drawing.Size(16, 16);
            this.m_pbDownload.TabIndex = 24;
            this.m_pbDownload.TabStop = false;
            // 
            // m_imgIcons
            // 
            this.m_imgIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imgIcons.ImageStream")));
            this.m_imgIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imgIcons.Images.SetKeyName(0, "");
            this.m_imgIcons.Images.SetKeyName(1, "");
            this.m_imgIcons.Images.SetKeyName(2, "");
            this.m_imgIcons.Images.SetKeyName(3, "");
            // 
            // m_pnlMessages
            // 
            this.m_pnlMessages.Controls.Add(this.m_btnEmail);
            this.m_pnlMessages.Controls.Add(this.m_btnCopyClipboard);
            this.m_pnlMessages.Controls.Add(this.m_txtMessages);
            this.m_pnlMessages.Location = new System.Drawing.Point(6, 280);
            this.m_pnlMessages.Name = "m_pnlMessages";
            this.m_pnlMessages.Size = new System.Drawing.Size(480, 208);
            this.m_pnlMessages.TabIndex = 26;
            this.m_pnlMessages.Visible = false;
            // 
            // m_btnEmail
            // 
            this.m_btnEmail.Location = new System.Drawing.Point(397, 179);
            this.m_btnEmail.Name = "m_btnEmail";
            this.m_btnEmail.Size = new System.Drawing.Size(75, 23);
            this.m_btnEmail.TabIndex = 22;
            this.m_btnEmail.Text = "&Email";
            this.m_btnEmail.Click += new System.EventHandler(this.Email_Click);
            // 
            // m_btnCopyClipboard
            // 
            this.m_btnCopyClipboard.Location = new System.Drawing.Point(274, 179);
            this.m_btnCopyClipboard.Name = "m_btnCopyClipboard";
            this.m_btnCopyClipboard.Size = new System.Drawing.Size(104, 23);
            this.m_btnCopyClipboard.TabIndex = 21;
            this.m_btnCopyClipboard.Text = "Co&py to Clipboard";
            this.m_btnCopyClipboard.Click += new System.EventHandler(this.BtnCopyClipboard_Click);
            // 
            // m_txtMessages
            // 
            this.m_txtMessages.Location = new System.Drawing.Point(11, 9);
            this.m_txtMessages.Multiline = true;
            this.m_txtMessages.Name = "m_txtMessages";
            this.m_txtMessages.ReadOnly = true;
            this.m_txtMessages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_txtMessages.Size = new System.Drawing.Size(461, 160);
            this.m_txtMessages.TabIndex = 20;
            // 
            // m_imgGlobe
            // 
            this.m_imgGlobe.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imgGlobe.ImageStream")));
            this.m_imgGlobe.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(3)))), ((int)(((byte)(172)))));
            this.m_imgGlobe.Images.SetKeyName(0, "");
            this.m_imgGlobe.Images.SetKeyName(1, "");
            this.m_imgGlobe.Images.SetKeyName(2, "");
            // 
            // m_cbCloseDialog
            // 
            this.m_cbCloseDialog.Checked = true;
            this.m_cbCloseDialog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbCloseDialog.Location = new System.Drawing.Point(160, 252);
            this.m_cbCloseDialog.Name = "m_cbCloseDialog";
            this.m_cbCloseDialog.Size = new System.Drawing.Size(224, 24);
            this.m_cbCloseDialog.TabIndex = 27;
            this.m_cbCloseDialog.Text = "Close dialog when progress is complete";
            // 
            // m_pbCorrInfo
            // 
            this.m_pbCorrInfo.Location = new System.Drawing.Point(168, 127);
            this.m_pbCorrInfo.Name = "m_pbCorrInfo";
            this.m_pbCorrInfo.Size = new System.Drawing.Size(16, 16);
            this.m_pbCorrInfo.TabIndex = 34;
            this.m_pbCorrInfo.TabStop = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(192, 127);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(272, 23);
            this.label8.TabIndex = 36;
            this.label8.Text = "Uploading correspondence";
            // 
            // m_lblUploadCorrProgress
            // 
            this.m_lblUploadCorrProgress.Location = new System.Drawing.Point(448, 127);
            this.m_lblUploadCorrProgress.Name = "m_lblUploadCorrProgress";
            this.m_lblUploadCorrProgress.Size = new System.Drawing.Size(16, 23);
            this.m_lblUploadCorrProgress.TabIndex = 38;
            // 
            // m_pbApptConfirm
            // 
            this.m_pbApptConfirm.Location = new System.Drawing.Point(168, 193);
            this.m_pbApptConfirm.Name = "m_pbApptConfirm";
            this.m_pbApptConfirm.Size = new System.Drawing.Size(16, 16);
            this.m_pbApptConfirm.TabIndex = 39;
            this.m_pbApptConfirm.TabStop = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(192, 193);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(206, 23);
            this.label9.TabIndex = 40;
            this.label9.Text = "Downloading appointment confirmations";
            // 
            // m_pbDownPQ
            // 
            this.m_pbDownPQ.Location = new System.Drawing.Point(168, 61);
            this.m_pbDownPQ.Name = "m_pbDownPQ";
            this.m_pbDownPQ.Size = new System.Drawing.Size(16, 16);
            this.m_pbDownPQ.TabIndex = 43;
            this.m_pbDownPQ.TabStop = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(395, 51);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 23);
            this.label10.TabIndex = 42;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(192, 61);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(206, 23);
            this.label11.TabIndex = 41;
            this.label11.Text = "Downloading Questionnaire Responses";
            // 
            // m_pbUpPQ
            // 
            this.m_pbUpPQ.Location = new System.Drawing.Point(168, 83);
            this.m_pbUpPQ.Name = "m_pbUpPQ";
            this.m_pbUpPQ.Size = new System.Drawing.Size(16, 16);
            this.m_pbUpPQ.TabIndex = 46;
            this.m_pbUpPQ.TabStop = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(376, 73);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 23);
            this.label12.TabIndex = 45;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(192, 83);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(168, 23);
            this.label13.TabIndex = 44;
            this.label13.Text = "Uploading Questionnaires";
            // 
            // WebSyncForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(498, 285);
            this.Controls.Add(this.m_pbUpPQ);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.m_pbDownPQ);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.m_pbApptConfirm);
            this.Controls.Add(this.m_lblUploadCorrProgress);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.m_pbCorrInfo);
            this.Controls.Add(this.m_cbCloseDialog);
            this.Controls.Add(this.m_pnlMessages);
            this.Controls.Add(this.m_pbDownload);
            this.Controls.Add(this.m_pbPatImport);
            this.Controls.Add(this.m_pbRefInfo);
            this.Controls.Add(this._pbClaimTrack);
            this.Controls.Add(this.m_pbPatInfo);
            this.Controls.Add(this.m_btnMessages);
            this.Controls.Add(this.m_lblUploadReferralProgress);
            this.Controls.Add(this.label7);
            this.Controls.Add(this._lblUploadClaimsProgress);
            this.Controls.Add(this._claimTrackingLabel);
            this.Controls.Add(this.m_pbConnect);
            this.Controls.Add(this.m_btnAbort);
            this.Controls.Add(this.m_lblUpdateProgress);
            this.Controls.Add(this.m_lblImportProgress);
            this.Controls.Add(this.m_lblUploadPatsProgress);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebSyncForm";
            this.Text = "WebSync -  In  Progress";
            this.Load += new System.EventHandler(this.WebSync_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WebSyncForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPatInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbClaimTrack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbRefInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPatImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDownload)).EndInit();
            this.m_pnlMessages.ResumeLayout(false);
            this.m_pnlMessages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCorrInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbApptConfirm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDownPQ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbUpPQ)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Main Thread
        /// <summary>
        /// Runs on the UI thread when the form loads. It checks credentials, reads settings, loads
        /// the animations and only then starts the worker.
        /// </summary>
        private void WebSync_Load(object sender, System.EventArgs e)
        {
            //Check if the user setup the form
            String username;
            String password;
            // Without stored credentials the form closes here and the worker thread is never
            // created.
            if(!UserFuncs.GetUserInfo( out username, out password ) )
            {
                MessageBox.Show("You must setup a username and password before you can WebSync."
                    , "WebSync", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                CloseForm();
                return;
            }
            // Only the exact string "true" enables data sync, so a missing value or any other text
            // leaves it off. When it is on, the correspondence row is relabelled and
            // StartProcessing forces correspondence uploads off.
            m_isDataSyncEnabled = RegFuncs.GetInfString("WebSync", "DataSyncEnabled", "false") == "true";
            if (m_isDataSyncEnabled)
            {
                label8.Text = "Uploading eligibilities";
            }
            // Defaults to true, so the dialog closes on completion unless the user has unchecked
            // the box before.
            m_cbCloseDialog.Checked = RegFuncs.GetAppSettingsBool("Ident", "CloseSync", true);
            System.IO.Stream myStream = null;
            // The assembly's manifest resources are scanned by substring match. If more than one
            // name matches a pattern, the last one wins.
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string[] resourceNames = myAssembly.GetManifestResourceNames();

            foreach (string resourceName in resourceNames)
            {
                if (resourceName.IndexOf("globeconnectiing.GIF") > -1)
                {
                    myStream = myAssembly.GetManifestResourceStream(resourceName);
                    m_connBMP = System.Drawing.Image.FromStream(myStream) as Bitmap;
                }
                if (resourceName.IndexOf("globedownloading.GIF") > -1)
                {
                    myStream = myAssembly.GetManifestResourceStream(resourceName);
                    m_downloadBMP = System.Drawing.Image.FromStream(myStream) as Bitmap;
                }
                if (resourceName.IndexOf("globeupload.GIF") > -1)
                {
                    myStream = myAssembly.GetManifestResourceStream(resourceName);
                    m_uploadBMP = System.Drawing.Image.FromStream(myStream) as Bitmap;
                }
            }

            // The worker starts only after the bitmaps are assigned, so Animate and Paint see
            // their final values.
            m_thread = new Thread(new ThreadStart(StartProcessing));

            // Start the worker thread.
            m_thread.Start();
        }

        /// <summary>
        /// ImageAnimator calls this when a globe advances a frame. Invalidating the form makes
        /// WebSyncForm_Paint draw the new frame.
        /// </summary>
        private void OnFrameChange(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Runs on the worker thread from start to finish. UI updates go through the Invoke-based
        /// helpers, and the settings dialog and message boxes are shown from this thread.
        /// </summary>
        private void StartProcessing()
        {
            // The whole pass runs inside a GenErrorLog scope that is disposed when the pass ends,
            // including early exits by exception.
            using (new GenErrorLog("BridaToSyc"))
            {
                bool errorsEncountered = false;
                IdentServices.IdentServices identService = new Rallato.BridaTo.BraroTix.IdentServices.IdentServices();

                String username;
                String password;
                // Manual runs ask which steps to run. Cancelling the dialog leaves m_settings at
                // its constructed values, and the pass continues with them.
                if (!m_runMissedWebSyncs)
                {
                    WebSyncSettingsForm form = new WebSyncSettingsForm();
                    if (form.ShowDialog() != DialogResult.Cancel)
                    {
                        // Reset first, so that with data sync enabled correspondence uploading
                        // stays off whatever the dialog says.
                        m_settings.UploadCorrespondences = false ;
                        if (!m_isDataSyncEnabled)
                        {
                            m_settings.UploadCorrespondences = form.m_settings.UploadCorrespondences;
                        }
                        m_settings.UploadPatients = form.m_settings.UploadPatients;
                        m_settings.UploadQuestionnaires = form.m_settings.UploadQuestionnaires;
                        m_settings.UploadReferrals = form.m_settings.UploadReferrals;
                        if (Common.BussinessRegionGetter.BusinessRuleRegion == Common.EBusinessRuleRegion.Ireland)
                        {
                            m_settings.UploadClaimTracking = form.m_settings.UploadClaimTracking;
                        }
                        m_settings.DownloadPatientChanges = form.m_settings.DownloadPatientChanges;
                        m_settings.DownloadApptConfirm = form.m_settings.DownloadApptConfirm;
                        m_settings.DownloadToolbarUpdates = form.m_settings.DownloadToolbarUpdates;
                        m_settings.LauncheCentral = form.m_settings.LauncheCentral;
                    }
                }

                //for normal sequence we show all of the progress
                if (ConnectIdent(identService, out username, out password))
                {
                    // Timestamp plus machine name, recorded as LastRun before the steps run and
                    // again with the same value after they finish.
                    string dt = DateTime.Now.ToString("MM/dd/yyyy h:mm:ss tt") + " " + System.Windows.Forms.SystemInformation.ComputerName;
                    RegFuncs.WriteInfString("WebSync", "LastRun", dt);

                    WebSyncLogging.LogSettings("");

                    // Steps run in this fixed order, and a failure does not stop later steps. In
                    // the code shown, only the patient, questionnaire, referral, correspondence
                    // and claim steps can return false; the appointment, patient download, update
                    // and disconnect steps return true.
                    if (!UploadPats())
                    {
                        errorsEncountered = true;
                    }
                    if (!DownloadQuestionnaires(identService, username, password))
                    {
                        errorsEncountered = true;
                    }
                    if( !UploadQuestionnaires(identService, username, password ) )
                    {
                        errorsEncountered = true;
                    }
                    if (!UploadReferrals())
                    {
                        errorsEncountered = true;
                    }
                    if (!UploadCorr(m_runMissedWebSyncs))
                    {
                        errorsEncountered = true;
                    }
                    if (Common.BussinessRegionGetter.BusinessRuleRegion == Common.EBusinessRuleRegion.Ireland)
                    {
                        if (!UploadClaims())
                        {
                            errorsEncountered = true;
                        }
                    }
                    if (!DownloadPats(identService, username, password))
                    {
                        errorsEncountered = true;
                    }
                    if (!DownloadApptConfirm(identService, username, password))
                    {
                        errorsEncountered = true;
                    }
                    if (!DownloadUpdates(true))
                    {
                        errorsEncountered = true;
                    }
                    if (!DisconnectIdent())
                    {
                        errorsEncountered = true;
                    }

                    RegFuncs.WriteInfString("WebSync", "LastRun", dt);

                    // The Success flag records whether any step reported failure: 1 for a clean
                    // pass, 0 otherwise.
                    if (!errorsEncountered)
                    {
                        RegFuncs.WriteAppSettings(SETTINGSSECTION, "Success", 1);
                    }
                    else
                    {
                        RegFuncs.WriteAppSettings(SETTINGSSECTION, "Success", 0);
                    }
                }
                else
                {
                    // Connection failures record LastDone here. ConnectIdent has already written
                    // the Success value for that case.
                    RegFuncs.WriteAppSettings(SETTINGSSECTION, "LastDone", DateTime.Now.ToString());
                }

                // Stops all globe animations before the completion handling.
                Animate(EAnimationSequence.None);
                RegFuncs.WriteAppSettings(SETTINGSSECTION, "LastDone", DateTime.Now.ToString());
                // Called on the worker thread. The form changes it triggers are marshalled through
                // CloseForm, ButtonRename and HandleError.
                StopProcessing(errorsEncountered);
            }
        }

        private void UpdateLastDoneRegistryValue() 
        {
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "LastDone", DateTime.Now.ToString());
            RegFuncs.WriteAppSettings(SETTINGSSECTION, "Success", 1);
        }

        /// <summary>
        /// With errors, the user picks Yes to keep the form open with the messages shown and the
        /// button turned into Close. That path saves CloseSync and returns. Without errors,
        /// CloseSync is saved and the form closes when the box is checked or the run was automatic;
        /// otherwise it stays open for review.
        /// </summary>
        private void StopProcessing(bool a_ErrorsEncountered)
        {
            if (a_ErrorsEncountered)
            {
                DialogResult result = MessageBox.Show("One or more errors were encountered during the WebSync process.\r\n" +
                    "If you would like to return to WebSync and review the messages click Yes,\r\n" +
                    "otherwise click No.", "WebSync - Errors Encountered",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    HandleError();
                    RegFuncs.WriteAppSettings("Ident", "CloseSync", m_cbCloseDialog.Checked);
                    return;
                }
                else
                {
                    CloseForm();
                }
            }
            RegFuncs.WriteAppSettings("Ident", "CloseSync", m_cbCloseDialog.Checked);
            // Automatic runs close regardless of the checkbox.
            if (m_cbCloseDialog.Checked || m_runMissedWebSyncs)
            {
                CloseForm();
            }
            else
            {
                ButtonRename();
            }
        }

        public delegate void CloseFormDelegate();
        /// <summary>
        /// Invoke runs the call synchronously on the UI thread, where InvokeRequired is false, so
        /// the recursive call reaches Close and the worker waits until it has returned.
        /// </summary>
        public void CloseForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CloseFormDelegate(CloseForm));
                return;
            }

            this.Close();
        }

        public delegate void ButtonRenameDelegate();
        /// <summary>
        /// Changes the button text to Close, which BtnAbort_Click checks to close the form without
        /// the abort prompt.
        /// </summary>
        public void ButtonRename()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ButtonRenameDelegate(ButtonRename));
                return;
            }

            this.Text = "WebSync - Complete";
            m_btnAbort.Text = "Close";
        }

        public delegate void HandleErrorDelegate();
        /// <summary>
        /// Does the same as the show branch of BtnMessages_Click, and also marks the title complete
        /// and turns the abort button into Close.
        /// </summary>
        public void HandleError()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new HandleErrorDelegate(HandleError));
                return;
            }

            this.Text = "WebSync - Complete";
            m_pnlMessages.Visible = true ;
            this.Height = l_VisibleSize ;
            m_btnMessages.Text = "Hide &Messages <<" ;
            m_hidden = false ;
            m_btnAbort.Text = "Close";
        }

        /// <summary>
        /// Verifies the account through UploadCheckConnection and returns true only for
        /// AccountValid. The progress bar steps whatever the outcome, and the username and password
        /// come back through the out parameters.
        /// </summary>
        private bool ConnectIdent(IdentServices.IdentServices a_identService, out string a_username, out string a_password)
        {
            EVerifyAccountStatus etype;
            bool retVal = false;

            Animate(EAnimationSequence.Connect);
            m_showBMP = 1;
            SetProcessStateImage(m_pbConnect, EPStateIconIndex.InProgress);
            AddMessage("Verifying account access", EMessageType.Action);
            UploadCheckConnection connection = new UploadCheckConnection();
            // Fills the out credentials whatever the returned status.
            etype = connection.ValidUser(a_identService, out a_username, out a_password);
            switch (etype)
            {
                case EVerifyAccountStatus.AccountValid:
                    retVal = true;
                    SetProcessStateImage(m_pbConnect, EPStateIconIndex.Succeeded);
                    AddMessage("Account verified", EMessageType.Success);
                    break;
                // Reports invalid credentials and opens the setup wizard modally from the worker
                // thread. The step is still marked failed and the pass skips all other steps.
                case EVerifyAccountStatus.PracticeSetupNeeded:
                    MessageBox.Show("The User ID or Password you entered is invalid.\r\n"
                        + "Please check this information in the BridaTo Practice Setup.",
                        "WebSync - Invalid User ID or Password", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    SetupWizard.SetupWizardMain frm = new SetupWizard.SetupWizardMain();
                    frm.ShowDialog();

                    SetProcessStateImage(m_pbConnect, EPStateIconIndex.Failed);
                    AddMessage("Web practice not set up.", EMessageType.Failed);
                    AddMessage("Unable to find Username and/or Password", EMessageType.Message);
                    break;
                // Undefined, ConnectionProblem and any status without its own case share this
                // branch, including BadPasswordOrUserId. That status records LastDone and Success
                // 1 before showing the login error. Any other status records Success 0 and logs
                // the retry text.
                case EVerifyAccountStatus.Undefined:
                case EVerifyAccountStatus.ConnectionProblem:
                default:
                    SetProcessStateImage(m_pbConnect, EPStateIconIndex.Failed);
                    AddMessage("Could not Connect to ident server", EMessageType.Failed);
                    AddMessage(connection.ErrorString, EMessageType.Message);
                    if (etype == EVerifyAccountStatus.BadPasswordOrUserId)
                    {
                        UpdateLastDoneRegistryValue();
                        MessageBox.Show("The User ID or Password you entered is invalid.\nPlease check this information in the BridaTo Practice Setup.",
                            "WebSync - Invalid Log In", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        RegFuncs.WriteAppSettings(SETTINGSSECTION, "Success", 0);
                        WebSyncLogging.LogWebSync("WebSync was unable to connect to the Internet. Retrying in 4-6 minutes.", true);
                    }
                    break;
            }

            m_pbWebSync.PerformStep();
            return retVal;
        }

        /// <summary>
        /// Skipped when the questionnaire setting is off. Otherwise it loads the wizard settings,
        /// converts the appointment window to dates and uploads. It returns false on missing
        /// settings or on upload failure.
        /// </summary>
        private bool UploadQuestionnaires(IdentServices.IdentServices a_identService, string l_username, string l_password)
        {
            if (!SkipStep(m_settings.UploadQuestionnaires, m_pbUpPQ, "Questionnaire Upload"))
            {
                Animate(EAnimationSequence.Upload);
                m_showBMP = 3;
                SetProcessStateImage(m_pbUpPQ, EPStateIconIndex.InProgress);

                AddMessage("Uploading questionnaires", EMessageType.Action);

                SetupWizard.WizardSettings wSettings = new Rallato.BridaTo.BraroTix.SetupWizard.WizardSettings();
                wSettings.LoadSettings();
                // A zero in either appointment bound is treated as unconfigured. The early return
                // also bypasses the progress step at the end.
                if (wSettings.PatQuestUploadSettings.apptFrom == 0 || wSettings.PatQuestUploadSettings.apptTo == 0)
                {
                    SetProcessStateImage(m_pbUpPQ, EPStateIconIndex.Failed);
                    AddMessage("Questionnaire settings are missing", EMessageType.Failed);
                    AddMessage("Use the WebSync Wizard to enter", EMessageType.Message);
                    return false;
                }

                // Each bound is a count plus a unit turned into a date relative to now. For
                // example, 2 with Week(s) gives today plus 14 days.
                string ApptFrom = ConvertToDate(wSettings.PatQuestUploadSettings.apptFrom, wSettings.PatQuestUploadSettings.apptFromUnits);
                string ApptTo = ConvertToDate(wSettings.PatQuestUploadSettings.apptTo, wSettings.PatQuestUploadSettings.apptToUnits);

                // The first two arguments are the literal "<ALL>". The remaining arguments are
                // passed straight from the wizard's questionnaire settings.
                UploadPatQuest QuestUpld = new UploadPatQuest("<ALL>",
                    "<ALL>",
                    ApptFrom,
                    ApptTo,
                    wSettings.PatQuestUploadSettings.primaryProv,
                    wSettings.PatQuestUploadSettings.apptProv,
                    wSettings.PatQuestUploadSettings.billingTypes,
                    wSettings.PatQuestUploadSettings.newQuestForms,
                    wSettings.PatQuestUploadSettings.existQuestForms,
                    wSettings.PatQuestUploadSettings.uploadPrevResp,
                    wSettings.PatQuestUploadSettings.existQuestMsg,
                    wSettings.PatQuestUploadSettings.newQuestMsg);

                if (QuestUpld.UploadQuests(a_identService, l_username, l_password))
                {
                    SetProcessStateImage(m_pbUpPQ, EPStateIconIndex.Succeeded);
                    AddMessage("Uploaded questionnaires", EMessageType.Success);
                    AddMessage(QuestUpld.NumberQuestUploads.ToString() + " questionnaire(s) uploaded",
                        EMessageType.Message);
                }
                else
                {
                    SetProcessStateImage(m_pbUpPQ, EPStateIconIndex.Failed);
                    AddMessage("Errors during questionnaire upload", EMessageType.Failed);
                    AddMessage(QuestUpld.ErrorString, EMessageType.Error);
                    return false;
                }
            }

            m_pbWebSync.PerformStep();
            return true;
        }

        /// <summary>
        /// Matches the unit text exactly. Today ignores value. Day(s), Week(s) (value times 7),
        /// Month(s) and Year(s) add value to the current time, so negative values move back. The
        /// result is a short date string in the current culture, and an unrecognized unit returns
        /// an empty string. Example: value 3 with Month(s) gives today's date three months ahead.
        /// </summary>
        public string ConvertToDate(int value, string units)
        {
            string date = String.Empty;
            if (units == "Today")
            {
                date = System.DateTime.Now.ToShortDateString();
            }
            else if (units == "Day(s)")
            {
                System.DateTime tempDate = System.DateTime.Now;
                tempDate = tempDate.AddDays(value);
                date = tempDate.ToShortDateString();
            }
            else if (units == "Week(s)")
            {
                System.DateTime tempDate = System.DateTime.Now;
                tempDate = tempDate.AddDays(value * 7);
                date = tempDate.ToShortDateString();
            }
            else if (units == "Month(s)")
            {
                System.DateTime tempDate = System.DateTime.Now;
                tempDate = tempDate.AddMonths(value);
                date = tempDate.ToShortDateString();
            }
            else if (units == "Year(s)")
            {
                System.DateTime tempDate = System.DateTime.Now;
                tempDate = tempDate.AddYears(value);
                date = tempDate.ToShortDateString();
            }
            return date;
        }

        /// <summary>
        /// Gated by the same UploadQuestionnaires flag as the upload step and runs before it in
        /// StartProcessing. A skip logs an extra message and counts as success, while a download
        /// failure returns false.
        /// </summary>
        private bool DownloadQuestionnaires(IdentServices.IdentServices a_identService, string l_username, string l_password)
        {
            bool retVal = false;
            if (!SkipStep(m_settings.UploadQuestionnaires, m_pbDownPQ, "Questionnaire Download"))
            {
                // Uses the upload globe (m_showBMP 3) even though this step downloads.
                Animate(EAnimationSequence.Upload);
                m_showBMP = 3;
                SetProcessStateImage(m_pbDownPQ, EPStateIconIndex.InProgress);

                AddMessage("Downloading Questionnaires", EMessageType.Action);

                DownloadPatQuest QuestDwnld = new DownloadPatQuest();
                if (QuestDwnld.DownloadQuests(a_identService, l_username, l_password))
                {
                    SetProcessStateImage(m_pbDownPQ, EPStateIconIndex.Succeeded);
                    AddMessage("Downloaded Questionnaires", EMessageType.Success);
                    AddMessage(QuestDwnld.NumberQuestsDownloaded.ToString() + " questionnaire(s) downloaded", 
                        EMessageType.Message);
                    AddMessage("Use the Questionnaire module to Manage New Responses", EMessageType.Action);
                    retVal = true;
                }
                else
                {
                    SetProcessStateImage(m_pbDownPQ, EPStateIconIndex.Failed);
                    AddMessage("Errors during questionnaire download", EMessageType.Failed);
                    AddMessage(QuestDwnld.ErrorString, EMessageType.Error);
                }
            }
            else
            {
                AddMessage("Download Questionnaires was skipped by user", EMessageType.Message);
                retVal = true;
            }

            m_pbWebSync.PerformStep();
            return retVal;
        }

        #endregion

        #region Worker Threads ( Interface with the web)
        /// <summary>
        /// Reports progress as "n of total" on the patient label through
        /// PatientUploadProgressCallback. A failure returns false before PerformStep, so the bar
        /// does not advance for that step.
        /// </summary>
        private bool UploadPats()
        {
            if (!SkipStep(m_settings.UploadPatients, m_pbPatInfo, "Patient Uploads"))
            {
                Animate(EAnimationSequence.Upload);
                m_showBMP = 3;
                SetProcessStateImage(m_pbPatInfo, EPStateIconIndex.InProgress);

                AddMessage("Uploading patient information", EMessageType.Action);

                UploadPatient up = new UploadPatient();
                up.ProgressCallback += new UploadFuncs.PatUploadProgressHandler(this.PatientUploadProgressCallback);
                if (up.Upload())
                {
                    SetProcessStateImage(m_pbPatInfo, EPStateIconIndex.Succeeded);
                    AddMessage("Uploaded patient information", EMessageType.Success);
                }
                else
                {   //  Errors
                    SetProcessStateImage(m_pbPatInfo, EPStateIconIndex.Failed);
                    AddMessage("Errors during Patient Upload", EMessageType.Failed);
                    AddMessage(up.ErrorString, EMessageType.Message);
                    return false;
                }
                AddMessage(up.NumberPatientsUploaded.ToString() + " patient(s) uploaded", EMessageType.Message);
            }
            
            m_pbWebSync.PerformStep();
            return true;
        }

        /// <summary>
        /// Called only in the Ireland region. It uses the same pattern as UploadPats: a progress
        /// callback, the icon and messages, and a false return on failure that skips the progress
        /// step.
        /// </summary>
        private bool UploadClaims()
        {
            if (!SkipStep(m_settings.UploadClaimTracking, _pbClaimTrack, "Claims Tracking Upload"))
            {
                Animate(EAnimationSequence.Upload);
                m_showBMP = 3;
                SetProcessStateImage(_pbClaimTrack, EPStateIconIndex.InProgress);

                AddMessage("Uploading insurance claim tracking", EMessageType.Action);

                UploadClaim uploader = new UploadClaim();
                uploader.ProgressCallback += ClaimUploadProgressCallback;
                if (uploader.Upload())
                {
                    SetProcessStateImage(_pbClaimTrack, EPStateIconIndex.Succeeded);
                    AddMessage("Uploaded insurance claim tracking", EMessageType.Success);                    
                }
                else
                {
                    SetProcessStateImage(_pbClaimTrack, EPStateIconIndex.Failed);
                    AddMessage("Errors during insurance claim tracking upload", EMessageType.Failed);
                    AddMessage(uploader.ErrorString, EMessageType.Error);
                    return false;
                }
                AddMessage(uploader.NumberClaimsUploaded.ToString() + " claim(s) uploaded", EMessageType.Message);
            }

            m_pbWebSync.PerformStep();
            return true;
        }

        /// <summary>
        /// Never skipped, because SkipStep receives true. When correspondence uploading is off, the
        /// row is relabelled and the upload is told so through its second argument, together with
        /// the missed-run flag and the LauncheCentral setting.
        /// </summary>
        private bool UploadCorr(bool runMissedWebSyncs)
        {
            if (!m_settings.UploadCorrespondences)
            {
                SetUploadStatus(label8, "Uploading Appointment Manager/Mobile Data");
            }
            if (!SkipStep(true, m_pbCorrInfo, "Correspondence Upload"))
            {
                Animate(EAnimationSequence.Upload);
                m_showBMP = 3;
                SetProcessStateImage(m_pbCorrInfo, EPStateIconIndex.InProgress);

                AddMessage("Uploading correspondence", EMessageType.Action);
                UploadCorr upl = new UploadCorr();
                if (upl.Upload(runMissedWebSyncs, !m_settings.UploadCorrespondences, m_settings.LauncheCentral))
                {
                    SetProcessStateImage(m_pbCorrInfo, EPStateIconIndex.Succeeded);
                    AddMessage("Uploaded correspondence", EMessageType.Success);
                }
                else
                {
                    SetProcessStateImage(m_pbCorrInfo, EPStateIconIndex.Failed);
                    AddMessage("Errors during correspondence upload", EMessageType.Failed);
                    AddMessage(upl.ErrorString, EMessageType.Error);
                    return false;
                }
                // Reports the two counts the upload exposes: email and postcard items, and text
                // and mobile messages.
                AddMessage(upl.NumberEmailCorrs.ToString() + " email/postcard(s) uploaded", EMessageType.Message);
                AddMessage(upl.NumberTMCorrs.ToString() + " text/mobile message(s) uploaded", EMessageType.Message);
            }

            m_pbWebSync.PerformStep();
            return true;
        }

        /// <summary>
        /// Same pattern as UploadPats. The progress callback writes "n of total" to the referral
        /// label.
        /// </summary>
        private bool UploadReferrals()
        {
			if (!SkipStep(m_settings.UploadReferrals, m_pbRefInfo, "Referral Upload"))
			{
				Animate(EAnimationSequence.Upload);
				m_showBMP = 3;
                SetProcessStateImage(m_pbRefInfo, EPStateIconIndex.InProgress);

                AddMessage("Uploading referral information", EMessageType.Action);
                UploadReferral upl = new UploadReferral();
                upl.ProgressCallback += new UploadReferral.RefUploadProgressHandler(this.ReferralUploadProgressCallback);
                if (upl.Upload())
                {
                    SetProcessStateImage(m_pbRefInfo, EPStateIconIndex.Succeeded);
                    AddMessage("Uploaded referral information", EMessageType.Success);
                }
                else
                {
                    SetProcessStateImage(m_pbRefInfo, EPStateIconIndex.Failed);
                    AddMessage("Errors during referral upload", EMessageType.Failed);
                    AddMessage(upl.ErrorString, EMessageType.Error);
                    return false;
                }
                AddMessage(upl.NumberReferralsUploaded.ToString() + " referral(s) uploaded", EMessageType.Message);
            }

            m_pbWebSync.PerformStep();
            return true;
        }

        /// <summary>
        /// A failure here only sets the Failed icon and logs ErrorString. The method returns true,
        /// so it never marks the pass as errored.
        /// </summary>
        private bool DownloadApptConfirm(IdentServices.IdentServices a_identService, string a_username, string a_password)
        {
            if (!SkipStep(m_settings.DownloadApptConfirm, m_pbApptConfirm, "Appointment Confirmation Download"))
            {
                Animate(EAnimationSequence.Download);
                m_showBMP = 2;
                SetProcessStateImage(m_pbApptConfirm, EPStateIconIndex.InProgress);

                AddMessage("Downloading appointment confirmation information", EMessageType.Action);
                DownloadApptConfirm dAppConfirm = new DownloadApptConfirm();
                if (!dAppConfirm.DownloadApptConfirm(a_identService, a_username, a_password))
                {
                    AddMessage("Error occurred downloading appointment confirmations", EMessageType.Error);
                    AddMessage(dAppConfirm.ErrorString, EMessageType.Error);
                    SetProcessStateImage(m_pbApptConfirm, EPStateIconIndex.Failed);
                }
                else
                {
                    AddMessage("Appointment Confirmations received", EMessageType.Success);
                    AddMessage(dAppConfirm.NumberApptConfDownloaded.ToString() + " appointment confirmation(s) downloaded", 
                        EMessageType.Message);
                    SetProcessStateImage(m_pbApptConfirm, EPStateIconIndex.Succeeded);
                }
            }

            m_pbWebSync.PerformStep();
            return true;
        }

        /// <summary>
        /// Runs up to three downloads on one PatientDownload object: account requests, patient
        /// information and, in the Ireland region only, online payments. ErrorString is read after
        /// each failing call. Failures are logged but the method always returns true.
        /// </summary>
        private bool DownloadPats(IdentServices.IdentServices a_identService, string a_username, string a_password)
        {
            if (!SkipStep(m_settings.DownloadPatientChanges, m_pbPatImport, "Patient Changes Download"))
            {
                Animate(EAnimationSequence.Download);
                m_showBMP = 2;
                SetProcessStateImage(m_pbPatImport, EPStateIconIndex.InProgress);

                AddMessage("Downloading patient account requests", EMessageType.Action);

                UploadFuncs.PatientDownload downPats = new Rallato.BridaTo.BraroTix.UploadFuncs.PatientDownload();
                if (!downPats.DownloadPatientRequests(a_identService, a_username, a_password))
                {
                    AddMessage("Error occurred during Downloading of Patient Account Requests", EMessageType.Error);
                    AddMessage(downPats.ErrorString, EMessageType.Error);
                    SetProcessStateImage(m_pbPatImport, EPStateIconIndex.Failed);
                }
                else
                {
                    AddMessage("Downloaded patient account requests", EMessageType.Success);
                    AddMessage(downPats.NumberAccountRequests.ToString() + " patient account request(s) downloaded", 
                        EMessageType.Message);
                }

                AddMessage("Downloading patient information requests", EMessageType.Action);
                if (!downPats.DownloadPatientImports(a_identService, a_username, a_password))
                {
                    AddMessage("Error occurred during Downloading of Updated Patients", EMessageType.Error);
                    AddMessage(downPats.ErrorString, EMessageType.Error);
                    SetProcessStateImage(m_pbPatImport, EPStateIconIndex.Failed);
                }
                else
                {
                    AddMessage("Downloaded patient information requests", EMessageType.Success);
                    AddMessage(downPats.NumberPatientInfo.ToString() + " patient account information request(s)",
                        EMessageType.Message);
                }

                if (Common.BussinessRegionGetter.BusinessRuleRegion == Common.EBusinessRuleRegion.Ireland)
                {
                    AddMessage("Downloading online payments", EMessageType.Action);
                    if(!downPats.DownloadPayments(a_identService, a_username, a_password))
                    {
                        AddMessage("Error occurred during Downloading of Payments", EMessageType.Error);
                        AddMessage(downPats.ErrorString, EMessageType.Error);
                        SetProcessStateImage(m_pbPatImport, EPStateIconIndex.Failed);
                    }
                    else
                    {
                        AddMessage("Downloaded online payments", EMessageType.Success);
                       AddMessage("Downloaded " + downPats.NumberPayments.ToString()
                                   + " online payment(s)", EMessageType.Message);
                    }
                }

                SetProcessStateImage(m_pbPatImport, EPStateIconIndex.Succeeded);
            }
            m_pbWebSync.PerformStep();
            return true;
        }

        /// <summary>
        /// Public so it can run outside WebSync with false. In that case no icons, messages or
        /// progress steps are shown, the manual DownloadingForm handles the download, and the
        /// return value says whether an update was available. With true, it always returns true.
        /// </summary>
        public bool DownloadUpdates(bool a_launchedByWebSync)
        {
            bool retVal = true;
			// The short-circuit means SkipStep, with its skip message and icon, runs only for
			// WebSync launches. Manual calls ignore the toolbar-update setting.
			if (!a_launchedByWebSync || !SkipStep(m_settings.DownloadToolbarUpdates, m_pbDownload, "Toolbar Update Download"))
			{
				if (a_launchedByWebSync)
				{
					Animate(EAnimationSequence.Download);
					m_showBMP = 2;
                    SetProcessStateImage(m_pbDownload, EPStateIconIndex.InProgress);

                    AddMessage("Receiving update list", EMessageType.Action);
                }

                ToolbarUpdateForm dxUpdate = new Rallato.BridaTo.BraroTix.ToolbarUpdateForm();
                // Holds whether an update is available, and decides whether the update dialog is
                // shown at all.
                retVal = dxUpdate.IsUpdateAvailable();

				if (a_launchedByWebSync)
				{
					AddMessage("Update list received", EMessageType.Success);
				}

                if (retVal)
                {
                    // Modal. The user's choice is read back through dxUpdate.Download.
                    dxUpdate.ShowDialog();
                    //Download
                    if (dxUpdate.Download)
                    {
						if (a_launchedByWebSync)
						{
							AddMessage("Beginning update receive", EMessageType.Action);
							AddMessage("Receiving Update", EMessageType.Action);
						}

                        // Built from the update dialog's URL and version. It is started only in
                        // the WebSync branch; the manual branch builds its own DownloadingForm
                        // instead.
                        DownloadThread updDownLoad = new 
                            DownloadThread(dxUpdate.GenerateDownloadUrl(), dxUpdate.AvailableVersion);
                        // Only show the manual download progress dialog if WebSync isn't launching this
                        // download.
                        if (!a_launchedByWebSync)
                        {
                            DownloadingForm dxDwnLd = new
                                DownloadingForm(dxUpdate.GenerateDownloadUrl(), dxUpdate.AvailableVersion);
                            dxDwnLd.ShowDialog();
                        }
                        else
                        {
                            updDownLoad.CompleteCallback += new DownloadCompleteHandler(this.DownloadCompleteCallback);
                            updDownLoad.ProgressCallback += new DownloadProgressHandler(this.DownloadProgressCallback);

                            // The download runs on its own thread and reports through
                            // DownloadProgressCallback and DownloadCompleteCallback.
                            m_threadDownload = new Thread(new ThreadStart(updDownLoad.DownloadWebUpdate));
                            //Start the worker thread.
                            m_threadDownload.Start();

                            // Holds the worker thread here until DownloadCompleteCallback sets
                            // m_downloadComplete, which happens after the installer write has been
                            // attempted, whether or not it succeeded.
                            do
                            {
                                //Wait
                            }
                            while (!m_downloadComplete);
                            AddMessage("Update Received, version " + dxUpdate.AvailableVersion, EMessageType.Success);
                        }
                    }
                }

                if (a_launchedByWebSync)
                {
                    // An empty ErrorString on the update dialog is treated as success for the
                    // icon.
                    if (dxUpdate.ErrorString == "")
                    {
                        SetProcessStateImage(m_pbDownload, EPStateIconIndex.Succeeded);
                    }
                    else
                    {
                        SetProcessStateImage(m_pbDownload, EPStateIconIndex.Failed);
                        AddMessage(dxUpdate.ErrorString, EMessageType.Error);
                    }
                    m_pbWebSync.PerformStep();
                }
			}

			if (a_launchedByWebSync)
			{
				return true;
			}

			return retVal;
        }

        /// <summary>
        /// Removes subdirectories of the "Toolbar Log" folder under the database path whose
        /// creation time is older than keepLogDays, then shows the final connect animation and the
        /// completion message. For example, with keepLogDays 30, folders created more than 30 days
        /// ago are deleted recursively.
        /// </summary>
        private bool DisconnectIdent()
        {
            SetupWizard.WizardSettings wSettings = new Rallato.BridaTo.BraroTix.SetupWizard.WizardSettings();
            wSettings.LoadSettings();

            DateTime purgeDate = DateTime.Now.AddDays(0 - wSettings.keepLogDays);
            string logDir = RegFuncs.GetDatabasePath() + "Toolbar Log\\";
            string[] dirs = System.IO.Directory.GetDirectories(logDir);
            foreach (string hold in dirs)
            {
                DateTime dirCreated = System.IO.File.GetCreationTime(hold);
                if (dirCreated < purgeDate)
                {
                    try
                    {
                        // A folder that cannot be deleted is logged, and the loop moves on to the
                        // rest.
                        System.IO.Directory.Delete(hold, true);
                    }
                    catch (System.Exception ex)
                    {
                        WebSyncLogging.LogWebSync("Logging directory cleanup incomplete - " + ex.Message, false);
                    }
                }
            }
            Animate(EAnimationSequence.Connect);
            m_showBMP = 1;
            m_pbWebSync.PerformStep();
            AddMessage("WebSync complete", EMessageType.Message);
            return true;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// When the text is Close, the run is finished and the form just closes. Otherwise the user
        /// confirms, with No as the default, and the worker thread and any update download thread
        /// are aborted before closing. Exceptions are logged and shown.
        /// </summary>
        private void BtnAbort_Click(object sender, EventArgs e)
        {
            if (this.m_btnAbort.Text != "Close")
            {
                if (MessageBox.Show("Are you sure you want to abort the WebSync process", "Abort WebSync",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    WebSyncLogging.LogWebSync("WebSync has been aborted", false);
                    try
                    {
                        //Abort the threads
                        m_thread.Abort();
                        if (m_threadDownload != null)
                        {
                            m_threadDownload.Abort();
                        }
                        CloseForm();
                    }
                    catch (Exception ex)
                    {
                        WebSyncLogging.LogWebSync(ex.Message, false);
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            else
            {
                CloseForm();
            }
        }
        /// <summary>
        /// Toggles the messages panel and resizes the form between the two height constants.
        /// m_hidden and the button text track the current state.
        /// </summary>
        private void BtnMessages_Click(object sender, EventArgs e)
        {
            if (m_hidden)
            {
                m_pnlMessages.Visible = true;
                this.Height = l_VisibleSize;
                m_btnMessages.Text = "Hide &Messages <<";
                m_hidden = false;
            }
            else
            {
                m_pnlMessages.Visible = false;
                this.Height = l_HiddenSize;
                m_btnMessages.Text = "Show &Messages >>";
                m_hidden = true;
            }
        }
        private void BtnCopyClipboard_Click(object sender, EventArgs e)
        {
            // Passing true keeps the copied text on the clipboard after the application exits.
            Clipboard.SetDataObject(m_txtMessages.Text, true);
        }
        /// <summary>
        /// Opens the default mail client through a mailto URI. The subject carries the practice
        /// title and the current time, and the body is the message log with CRLF pairs turned into
        /// %0D%0A so the line breaks survive in the URI.
        /// </summary>
        private void Email_Click(object sender, EventArgs e)
		{
			string email = "@support.example";
			string subject = "WebSync message information for " + POAssist.RallatoSysCache.Practice.Title + ", " + DateTime.Now.ToString();
            string body = m_txtMessages.Text;
            body = body.Replace("\r\n", "%0D%0A");
			System.Diagnostics.Process email_proc = System.Diagnostics.Process.Start("mailto:" + email + "?subject=" + subject + "&body=" + body);
		}
        #endregion
        #region Progress Callbacks ( Update the form with the worker thread info)
        /// <summary>
        /// Picks a unit separately for each number: MB at or above 1,048,576 bytes, otherwise KB,
        /// with "N" formatting to two decimals. Example: 1,572,864 of 3,145,728 shows "1.50 MB of
        /// 3.00 MB", and 512,000 shows "500.00 KB". A total of -1 means the size is unknown.
        /// </summary>
        private void DownloadProgressCallback(int a_bytesSoFar, int a_totalBytes)
        {
            string bytesSoFarStr = string.Empty;
            string totalBytesStr = string.Empty;
            if (a_totalBytes != -1)
            {
                if (a_totalBytes >= l_MegaByte)
                {
                    totalBytesStr = ((float)(a_totalBytes / (float)l_MegaByte)).ToString("N") + " MB";
                }
                else
                {
                    totalBytesStr = ((float)(a_totalBytes / (float)l_KiloByte)).ToString("N") + " KB";
                }
                if (a_bytesSoFar >= l_MegaByte)
                {
                    bytesSoFarStr = ((float)(a_bytesSoFar / (float)l_MegaByte)).ToString("N") + " MB";
                }
                else
                {
                    bytesSoFarStr = ((float)(a_bytesSoFar / (float)l_KiloByte)).ToString("N") + " KB";
                }
                //Update the status
                SetUploadStatus(m_lblUpdateProgress, bytesSoFarStr + " of " + totalBytesStr);
            }
            else
            {
                //Progress not reported for some odd reason.... this should NEVER happen
                SetUploadStatus(m_lblUpdateProgress, "Total File Size Not Known");
            }
        }

        /// <summary>
        /// Runs on the download thread. It writes the installer bytes to the Update folder under
        /// the database path as bridato_&lt;version&gt;.exe. If the folder is missing it is created
        /// and marked hidden; if it exists, the installer for the version already downloaded is
        /// deleted first. Write errors are logged and shown.
        /// </summary>
        private void DownloadCompleteCallback(byte[] a_dataDownloaded, string a_version)
        {
            try
            {
                //Get a download path
                string downloadPath =
                    string.Format("{0}Update", RegFuncs.GetDatabasePath());
                m_fileLocation = string.Format("{0}\\bridato_{1}.exe", downloadPath, a_version);
                //If we had to re-create the directory it is also hidden
                if (!System.IO.Directory.Exists(downloadPath))
                {
                    System.IO.Directory.CreateDirectory(downloadPath);
                    System.IO.File.SetAttributes(downloadPath, System.IO.FileAttributes.Hidden);
                }
                else
                {
                    // Clean up earlier downloads.
                    ulong currentVersion = BridaToLegacyLink.GetLatestCurrentlyDownloadedVersion();
                    // Zero means there is no earlier download to delete. A failed delete is
                    // ignored because a missing file is expected.
                    if (currentVersion != 0)
                    {
                        // If this one doesn't exist, I don't care.  Just trying to clean up
                        // the unused installers.
                        try
                        {
                            System.IO.File.Delete(string.Format("{0}\\bridato_{1}.exe", downloadPath, currentVersion));
                        }
                        catch
                        {
                            // We don't need to do anything
                        }
                    }
                }
                //Write out the data to the path
                System.IO.FileStream fs = new System.IO.FileStream(m_fileLocation,
                    System.IO.FileMode.Create);
                System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
                bw.Write(a_dataDownloaded);
                bw.Close();
                fs.Close();
            }
            catch
            {
                WebSyncLogging.LogWebSync("The update couldn't be saved.", false);
                MessageBox.Show("The update couldn't be saved.", "Error");
            }
            // Set after the try block, so the waiting loop in DownloadUpdates is released whether
            // or not the file was saved. The message box below is shown from the download thread.
            m_downloadComplete = true ;

            MessageBox.Show(String.Format("You will be prompted to apply the download next time bridato is started."
                +"\n\nPlease close the WebSync window to continue by clicking the X in the\n"
                +"               upper right-hand corner of the window.")
                , "Download Complete");
        }

        /// <summary>
        /// Writes "n of total" to the patient label, for example "3 of 10", by way of
        /// SetUploadStatus because the upload reports from the worker thread.
        /// </summary>
        private void PatientUploadProgressCallback(int a_patsSoFar, int a_totalPats)
        {
            SetUploadStatus(m_lblUploadPatsProgress, a_patsSoFar.ToString() + " of " + a_totalPats.ToString());
        }

        /// <summary>
        /// Same "n of total" format for the claim label.
        /// </summary>
        private void ClaimUploadProgressCallback(int a_claimsSoFar, int a_totalClaims)
        {
            SetUploadStatus(_lblUploadClaimsProgress, a_claimsSoFar.ToString() + " of " + a_totalClaims.ToString());
        }
        /// <summary>
        /// Same "n of total" format for the correspondence label.
        /// </summary>
        private void CorrUploadProgressCallback(int a_corrsSoFar, int a_totalCorrs)
        {
            SetUploadStatus(m_lblUploadCorrProgress, a_corrsSoFar.ToString() + " of " + a_totalCorrs.ToString());
        }

        /// <summary>
        /// Same "n of total" format for the referral label.
        /// </summary>
        private void ReferralUploadProgressCallback(int a_refsSoFar, int a_totalRefs)
        {
            SetUploadStatus(m_lblUploadReferralProgress, a_refsSoFar.ToString() + " of " + a_totalRefs.ToString());
        }

        public delegate void SetUploadStatusDelegate(Label cntrl, string msg);
        /// <summary>
        /// Marshals through the label's own Invoke when called off the UI thread. The recursive
        /// call then sets Text directly.
        /// </summary>
        public void SetUploadStatus(Label cntrl, string msg)
        {
            if (cntrl.InvokeRequired)
            {
                cntrl.Invoke(new SetUploadStatusDelegate(this.SetUploadStatus), new object[] { cntrl, msg });
                return;
            }
            cntrl.Text = msg;
        }
        #endregion

        /// <summary>
        /// Draws the globe chosen by m_showBMP at (16, 72). UpdateFrames advances the animated GIF
        /// to its current frame, and a single-frame copy is made. The colour of the copy's top-left
        /// pixel becomes transparent, and the copy is drawn and disposed. Nothing is drawn for 0 or
        /// for a bitmap that failed to load.
        /// </summary>
        private void WebSyncForm_Paint(object sender, PaintEventArgs e)
        {
            if (m_showBMP == 1)
            {
                //We're connecting
                if (m_connBMP != null)
                {
                    ImageAnimator.UpdateFrames(m_connBMP);
                    //Must make a copy to avoid odd animation
                    Bitmap bmp = new Bitmap(m_connBMP, m_connBMP.Width, m_connBMP.Height);
                    // The top-left pixel's colour is taken as the background and cleared so the
                    // form shows through.
                    bmp.MakeTransparent(bmp.GetPixel(0, 0));
                    e.Graphics.DrawImage(bmp, 16, 72);
                    bmp.Dispose();
                }
            }
            else if (m_showBMP == 2)
            {
                //Download
                if (m_downloadBMP != null)
                {
                    ImageAnimator.UpdateFrames(m_downloadBMP);
                    //Must make a copy to avoid odd animation
                    Bitmap bmp = new Bitmap(m_downloadBMP, m_downloadBMP.Width, m_downloadBMP.Height);
                    bmp.MakeTransparent(bmp.GetPixel(0, 0));
                    e.Graphics.DrawImage(bmp, 16, 72);
                    bmp.Dispose();
                }
            }
            else if (m_showBMP == 3)
            {
                //Upload
                if (m_uploadBMP != null)
                {
                    ImageAnimator.UpdateFrames(m_uploadBMP);
                    //Must make a copy to avoid odd animation
                    Bitmap bmp = new Bitmap(m_uploadBMP, m_uploadBMP.Width, m_uploadBMP.Height);
                    bmp.MakeTransparent(bmp.GetPixel(0, 0));
                    e.Graphics.DrawImage(bmp, 16, 72);
                    bmp.Dispose();
                }
            }

        }

        private delegate void SetProcessStateImageDelegate(PictureBox a_setme, EPStateIconIndex a_eValue);
        /// <summary>
        /// Marshals to the UI thread through the picture box. The enum value is used directly as
        /// the image list index.
        /// </summary>
        private void SetProcessStateImage(PictureBox a_setme, EPStateIconIndex a_eValue)
        {
            if (a_setme.InvokeRequired)
            {
                a_setme.Invoke(new SetProcessStateImageDelegate(this.SetProcessStateImage), new object[] { a_setme, a_eValue });
                return;
            }
            a_setme.Image = m_imgIcons.Images[(int)a_eValue];
        }

        #region Miscellaneous
        /// <summary>
        /// Builds one line from the current time in long time format ("T") and a label chosen by
        /// type, for example "&lt;time&gt; SUCCESS: Account verified". The line is written to the
        /// WebSync log and appended with CRLF to the messages box.
        /// </summary>
        public void AddMessage(string a_errorString, EMessageType a_etype)
        {
            DateTime dt = DateTime.Now;

            //set the message type
            string messageType = dt.ToString("T");
            switch (a_etype)
            {
                case EMessageType.Skip:
                    messageType += " SKIPPED: ";
                    break;
                case EMessageType.Error:
                    messageType += " ERROR : ";
                    break;
                case EMessageType.Message:
                    messageType += " MESSAGE: ";
                    break;
                case EMessageType.Warning:
                    messageType += " WARNING: ";
                    break;
                case EMessageType.Action:
                    messageType += " ACTION : ";
                    break;
                case EMessageType.Failed:
                    messageType += " FAILED : ";
                    break;
                case EMessageType.Success:
                    messageType += " SUCCESS: ";
                    break;
                // Default shares the None branch, so any unlisted value gets a single space.
                default:
                case EMessageType.None:
                    messageType += " ";
                    break;
            }

            string hold = messageType + a_errorString;
            WebSyncLogging.LogWebSync(hold, true);
            DisplayMsg(messageType + a_errorString + "\r\n");
        }

        public delegate void DisplayMsgDelegate(string msg);
        /// <summary>
        /// Marshals through the text box. Each call reassigns the whole Text with the new line
        /// appended.
        /// </summary>
        private void DisplayMsg(string msg)
        {
            if (m_txtMessages.InvokeRequired)
            {
                m_txtMessages.Invoke(new DisplayMsgDelegate(this.DisplayMsg), new object[] { msg });
                return;
            }
            m_txtMessages.Text += msg;
        }

        private delegate void AnimateDelegate(EAnimationSequence a_etype);
        /// <summary>
        /// Marshalled to the UI thread. Each call starts at most one bitmap's animation and stops
        /// the others, so only one globe is animating at a time. Callers set m_showBMP separately
        /// to choose which one is drawn.
        /// </summary>
        private void Animate(EAnimationSequence a_etype)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AnimateDelegate(this.Animate), new object[] { a_etype });
                return;
            }

            if (a_etype == EAnimationSequence.Connect)
            {
                ImageAnimator.Animate(m_connBMP, new EventHandler(this.OnFrameChange));
            }
            else
            {
                ImageAnimator.StopAnimate(m_connBMP, new EventHandler(this.OnFrameChange));
            }

            if (a_etype == EAnimationSequence.Download)
            {
                ImageAnimator.Animate(m_downloadBMP, new EventHandler(this.OnFrameChange));
            }
            else
            {
                ImageAnimator.StopAnimate(m_downloadBMP, new EventHandler(this.OnFrameChange));
            }

            if (a_etype == EAnimationSequence.Upload)
            {
                ImageAnimator.Animate(m_uploadBMP, new EventHandler(this.OnFrameChange));
            }
            else
            {
                ImageAnimator.StopAnimate(m_uploadBMP, new EventHandler(this.OnFrameChange));
            }
        }
        /// <summary>
        /// Determine if a step should be skipped and log appropriately.
        /// </summary>
        /// <param name="a_runStep">True if the step should be run</param>
        /// <param name="a_imageBox">The image box to change to a skip icon </param>
        /// <param name="a_messageToLog">THe message text for logging</param>
        /// <returns>True if the step should be skipped, false if not</returns>
        private bool SkipStep(bool a_runStep, PictureBox a_imageBox, string a_messageToLog)
        {
            bool retVal = false ;
            // Callers that get true still fall through to PerformStep, so a skipped step advances
            // the bar just as a completed one does.
            if (!a_runStep)
            {
                retVal = true ;
                AddMessage(a_messageToLog, EMessageType.Skip );
                SetProcessStateImage(a_imageBox, EPStateIconIndex.Skipped);
            }
            return retVal ;
        }
        #endregion

        /// <summary>
        /// Set in WebSync_Load before the worker starts. StartProcessing reads it to force
        /// correspondence uploads off.
        /// </summary>
        private bool m_isDataSyncEnabled;
    }
}
