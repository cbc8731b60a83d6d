/*
 * Serves as a small launcher window that starts separate report executables and opens other
 * report, setup and help windows. The two report buttons and the load handler each build a Process
 * and check the executable's signature with CertificateChecker. Only when that check returns true
 * do they start it, hide this form and block until the child exits. If the form is constructed
 * with a first argument of "LaunchDailyHuddle", the load handler runs the daily huddle executable
 * immediately and then closes the form. Launch opens the form modally with "run", which the load
 * handler ignores, so the button menu is shown.
 */
using System;
using System.Windows.Forms;
using Rallato.Common;
using CertValidator;
using Rallato.Common.Helpers;

namespace RptPracticeDiagnostic
{
    public class PracticeDiagnosticForm : Form
    {
        #region Private Fields
        // Database and Files Columns
        private DatabaseData m_databaseData;
        private KPIOption m_databaseFilterOptions;
       
        /// <summary>
        /// Only the first element is ever inspected, in the Load handler.
        /// </summary>
        private string[] m_args;
        #endregion       
        #region Designer Generated Components
        private System.Windows.Forms.Button btnPracticeDiagnostics;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructor
		public PracticeDiagnosticForm(string[] args)
		{
            InitializeComponent();
            // Kept for PracticeDiagnosticForm_Load, which runs after construction when the form is
            // first shown.
            m_args = args;

            m_databaseData = null;            
            m_databaseFilterOptions = new KPIOption();
        }       
        #endregion


        #region Form Event Handling
        public static void Launch()
        {           
            // "run" does not equal "LaunchDailyHuddle", so the Load handler does nothing and the
            // user sees the buttons.
            PracticeDiagnosticForm thisForm = new PracticeDiagnosticForm(new string[] { "run" });
            // Blocks the caller until this form closes.
            thisForm.ShowDialog();            
        }
        #endregion

        #region Event Handling
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        private void btnPracticeDiagnostics_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "RptAdvisor.exe";
            process.StartInfo.Arguments = "run";
            try
            {
                // When the check returns false nothing starts and no message is shown; exceptions
                // from the check or from Start are reported in the catch below.
                if (CertificateChecker.EnsureFileIsProperlySigned(process.StartInfo.FileName, false))
                {
                    process.Start();
                    // Hidden only after a successful Start, so a failed launch leaves the form on
                    // screen.
                    Visible = false;
                    // Blocks the UI thread, so this form handles no messages until the child
                    // process exits.
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Restores the form whether the child ran, was refused by the signature check, or
                // threw.
                Visible = true;
            }
        }
        private void btnSettings_Click(object sender, System.EventArgs e)
        {
            SetupForm frmSetup = new SetupForm();
            frmSetup.ShowDialog();
        }
        private void btnDailyHuddle_Click(object sender, EventArgs e)
        {
            // Same sequence as the practice diagnostics handler, but for the daily huddle
            // executable.
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "RptDailyHuddle.exe";
            process.StartInfo.Arguments = "run";
            try
            {
                if (CertificateChecker.EnsureFileIsProperlySigned(process.StartInfo.FileName, false))
                {
                    process.Start();
                    this.Visible = false;
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Visible = true;
            }
        }

        /// <summary>
        /// The first read creates the instance and every later read returns that same object.
        /// </summary>
        public DatabaseData TheDatabaseData
        {
            get
            {
                if (m_databaseData == null)
                {
                    m_databaseData = new DatabaseData();
                }
                return m_databaseData;
            }
        }

        private void btnAdvisorHistory_Click(object sender, EventArgs e)
        {
            var advisorHistory = new RptPracticeDiagnostic.AdvisorHistoryReport();
            advisorHistory.ShowDialog();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ContextSensitiveHelpController.OpenHelp(HelpTopic.AdvisorTab);
        }

        private void PracticeDiagnosticForm_Load(object sender, EventArgs e)
        {
            if (m_args != null && m_args.Length > 0)
            {
                // Case-sensitive match, so a differently cased argument falls through and the
                // normal menu is shown.
                if (string.Compare(m_args[0], "LaunchDailyHuddle") == 0)
                {
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo.FileName = "RptDailyHuddle.exe";
                    process.StartInfo.Arguments = "run";
                    try
                    {
                        if (CertificateChecker.EnsureFileIsProperlySigned(process.StartInfo.FileName, false))
                        {
                            process.Start();
                            this.Visible = false;
                            process.WaitForExit();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    // Runs whether the child ran, was refused or threw; there is no finally
                    // restoring visibility because the form closes anyway.
                    Close();
                }
            }            
        }

        #endregion
        #region Designer Generated Code
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the finalizer
			// path; the base class is always called.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        private System.Windows.Forms.Button btnDailyHuddle;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnAdvisorHistory;
        private System.Windows.Forms.Button btnHelp;
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PracticeDiagnosticForm));
            this.btnPracticeDiagnostics = new System.Windows.Forms.Button();
            this.btnDailyHuddle = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnAdvisorHistory = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnPracticeDiagnostics
            // 
            this.btnPracticeDiagnostics.Location = new System.Drawing.Point(36, 48);
            this.btnPracticeDiagnostics.Name = "btnPracticeDiagnostics";
            this.btnPracticeDiagnostics.Size = new System.Drawing.Size(196, 28);
            this.btnPracticeDiagnostics.TabIndex = 0;
            this.btnPracticeDiagnostics.Text = "&Practice Advisor Report ";
            this.btnPracticeDiagnostics.UseVisualStyleBackColor = true;
            this.btnPracticeDiagnostics.Click += new System.EventHandler(this.btnPracticeDiagnostics_Click);
            // 
            // btnDailyHuddle
            // 
            this.btnDailyHuddle.Location = new System.Drawing.Point(36, 96);
            this.btnDailyHuddle.Name = "btnDailyHuddle";
            this.btnDailyHuddle.Size = new System.Drawing.Size(196, 28);
            this.btnDailyHuddle.TabIndex = 1;
            this.btnDailyHuddle.Text = "&Daily Huddle Report";
            this.btnDailyHuddle.UseVisualStyleBackColor = true;
            this.btnDailyHuddle.Click += new System.EventHandler(this.btnDailyHuddle_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Location = new System.Drawing.Point(36, 192);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(196, 28);
            this.btnSettings.TabIndex = 2;
            this.btnSettings.Text = "Practice &Advisor Setup";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(36, 240);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(196, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnAdvisorHistory
            // 
            this.btnAdvisorHistory.Location = new System.Drawing.Point(36, 144);
            this.btnAdvisorHistory.Name = "btnAdvisorHistory";
            this.btnAdvisorHistory.Size = new System.Drawing.Size(196, 28);
            this.btnAdvisorHistory.TabIndex = 4;
            this.btnAdvisorHistory.Text = "Report &History";
            this.btnAdvisorHistory.UseVisualStyleBackColor = true;
            this.btnAdvisorHistory.Click += new System.EventHandler(this.btnAdvisorHistory_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.BackgroundImage = global::RptPracticeDiagnostic.Properties.Resources.icon_help_with_circle;
            this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Location = new System.Drawing.Point(204, 9);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(30, 32);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // PracticeDiagnosticForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(270, 298);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnAdvisorHistory);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnDailyHuddle);
            this.Controls.Add(this.btnPracticeDiagnostics);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PracticeDiagnosticForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Practice Advisor";
            this.Load += new System.EventHandler(this.PracticeDiagnosticForm_Load);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
