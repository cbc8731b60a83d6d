/*
 * Edits the insurance claim tracking settings held in m_wSettings.InsTrackSettings as one page of
 * the setup wizard. The constructor copies those settings into the controls. On Deactivate, unless
 * Cancel was pressed, the control values are written back and the parent's noErrorFlag is set from
 * VerifyData. Back and Next run VerifyData first and call the parent's BackHandler or NextHandler
 * with Child.InsTrack only when both ranges pass. Picker buttons fill the range boxes from popup
 * dialogs, and the help link opens a page on the configured web server.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Rallato.BridaTo.BraroTix.Properties;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>
	/// Provides means of defining parameters for insurance claim tracking
	/// report that will be uploaded to the WebSync server.
	/// </summary>
	public class InsClaimTrackingPane : Rallato.Controls.RallatoForm
	{
		#region Constructor

		/// <summary>
		/// Loads every control from the stored settings, then sets the parent's title and sets
		/// noErrorFlag to true until the first Deactivate check.
		/// </summary>
		public InsClaimTrackingPane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			InitializeComponent();

			m_parent = myParent;
			m_wSettings = settings;

			tbInsCarrierFrom.Text = m_wSettings.InsTrackSettings.insCarrierFrom;
			tbInsCarrierTo.Text = m_wSettings.InsTrackSettings.insCarrierTo;
			tbProvFrom.Text = m_wSettings.InsTrackSettings.provFrom;
			tbProvTo.Text = m_wSettings.InsTrackSettings.provTo;
			// Radio buttons in one group box uncheck each other, so if several stored flags are
			// true, the last true one assigned wins.
			rbOverZero.Checked = m_wSettings.InsTrackSettings.overZero;
			rbOver30.Checked = m_wSettings.InsTrackSettings.over30;
			rbOver60.Checked = m_wSettings.InsTrackSettings.over60;
			rbOver90.Checked = m_wSettings.InsTrackSettings.over90;
			cbIncPreEst.Checked = m_wSettings.InsTrackSettings.incPretreatEst;
			// Setting this true raises cbEndYears_CheckedChanged, which enables nudYears.
			cbEndYear.Checked = m_wSettings.InsTrackSettings.endYear;
			// NumericUpDown throws if the stored value lies outside its 0 to 365 range set in
			// InitializeComponent.
			nudYears.Value = m_wSettings.InsTrackSettings.years;

			m_parent.TitleModifier("WebSync Wizard - Insurance Claim Tracking Setup");
			m_parent.noErrorFlag = true;
		}//InsClaimTrackingPane()

		#endregion //Constructor

		#region bttnBack_Click

		/// <summary>
		/// When VerifyData fails, the warning is shown and the page stays open.
		/// </summary>
		private void bttnBack_Click(object sender, System.EventArgs e)
		{
			if (VerifyData())
			{
				m_parent.BackHandler(Child.InsTrack);
			}
		}//bttnBack_Click()

		#endregion //bttnBack_Click

		#region bttnNext_Click

		private void bttnNext_Click(object sender, EventArgs e)
		{
			if (VerifyData())
			{
				m_parent.NextHandler(Child.InsTrack);
			}
		}//bttnNext_Click() 

		#endregion //bttnNext_Click

		#region bttnCancel_Click

		private void bttnCancel_Click(object sender, System.EventArgs e)
		{
			// Set before CancelHandler so that any later Deactivate skips copying the controls
			// back into the settings.
			m_cancelled = true;
			m_parent.CancelHandler();
		}//bttnCancel_Click() 

		#endregion //bttnCancel_Click

		#region VerifyData

		/// <summary>
		/// A range fails only when From sorts after To under culture-sensitive String.Compare and
		/// neither end is "&lt;ALL&gt;". For example, From "B" and To "A" fails, while From
		/// "&lt;ALL&gt;" and To "A" passes. An empty From sorts first and passes, but From "X" with
		/// an empty To fails. Both ranges are checked, so two warnings can appear.
		/// </summary>
		private bool VerifyData()
		{
			bool continu = true;

			if (String.Compare(tbProvFrom.Text, tbProvTo.Text) > 0 &&
				(String.Compare(tbProvFrom.Text, "<ALL>") != 0 && String.Compare(tbProvTo.Text, "<ALL>") != 0))
			{
				MessageBox.Show("Invalid Provider Range", "WebSync Wizard",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				continu = false;
			}

			if (String.Compare(tbInsCarrierFrom.Text, tbInsCarrierTo.Text) > 0 &&
				(String.Compare(tbInsCarrierFrom.Text, "<ALL>") != 0 && String.Compare(tbInsCarrierTo.Text, "<ALL>") != 0))
			{
				MessageBox.Show("Invalid Insurance Range", "WebSync Wizard",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				continu = false;
			}

			return continu;
		}

		#endregion //VerifyData

		#region InsClaimTrackingPane_Deactivate

		/// <summary>
		/// The values are saved even when they fail validation. noErrorFlag records the result, and
		/// VerifyData shows its warnings again here.
		/// </summary>
		private void InsClaimTrackingPane_Deactivate(object sender, EventArgs e)
		{
			//if we're told to leave, record the settings
			if (!m_cancelled)
			{
				m_wSettings.InsTrackSettings.insCarrierFrom = tbInsCarrierFrom.Text;
				m_wSettings.InsTrackSettings.insCarrierTo = tbInsCarrierTo.Text;
				m_wSettings.InsTrackSettings.provFrom = tbProvFrom.Text;
				m_wSettings.InsTrackSettings.provTo = tbProvTo.Text;
				m_wSettings.InsTrackSettings.overZero = rbOverZero.Checked;
				m_wSettings.InsTrackSettings.over30 = rbOver30.Checked;
				m_wSettings.InsTrackSettings.over60 = rbOver60.Checked;
				m_wSettings.InsTrackSettings.over90 = rbOver90.Checked;
				m_wSettings.InsTrackSettings.incPretreatEst = cbIncPreEst.Checked;
				m_wSettings.InsTrackSettings.endYear = cbEndYear.Checked;
				// The value is whole because DecimalPlaces is left at its default of zero.
				m_wSettings.InsTrackSettings.years = Convert.ToInt32(nudYears.Value);

				//verify data integrity
				m_parent.noErrorFlag = VerifyData();
			}//if
		}//InsClaimTrackingPane_Deactivate() 

		#endregion InsClaimTrackingPane_Deactivate

		#region llHelp_LinkClicked

		private void llHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string webserv = "https://" + m_wSettings.webServer;
			string url = webserv + "/outside_login.jsp";
			string encodedUrl = "goto=ecentral_help";
			encodedUrl += "&help_url=help/WebSync_Setup_Wizard/WebSync/";
			encodedUrl += "Insurance_Claim_Tracking.htm";
			BridaToLegacyLink.OpenWebPage(url, encodedUrl);
		}//llHelp_LinkClicked()

		#endregion //llHelp_LinkClicked

		#region bttnProvFrom_Click
		
		private void bttnProvFrom_Click(object sender, EventArgs e)
		{
			string pName = GetProvider.Launch();
			// A null, empty or whitespace result from the picker leaves the current text
			// unchanged.
			if (!String.IsNullOrWhiteSpace(pName))
			{
				tbProvFrom.Text = pName;
			}
		}//bttnProvFrom_Click()
		
		#endregion //bttnProvFrom_Click

		#region bttnProvTo_Click

		private void bttnProvTo_Click(object sender, EventArgs e)
		{
			string pName = GetProvider.Launch();
			if (!String.IsNullOrWhiteSpace(pName))
			{
				tbProvTo.Text = pName;
			}
		}//bttnProvTo_Click()

		#endregion //bttnProvTo_Click

		#region bttnInsCarrierFrom_Click

		private void bttnInsCarrierFrom_Click(object sender, EventArgs e)
		{
			// Copies insCarrier into the From box after the modal dialog closes, without the blank
			// check the provider pickers use.
			GetInsCarrier gicPopUp = new GetInsCarrier();
			gicPopUp.ShowDialog();
			tbInsCarrierFrom.Text = gicPopUp.insCarrier;
		}//bttnInsCarrierFrom_Click

		#endregion //bttnInsCarrierFrom_Click

		#region bttnInsCarrier_Click

		private void bttnInsCarrierTo_Click(object sender, EventArgs e)
		{
			GetInsCarrier gicPopUp = new GetInsCarrier();
			gicPopUp.ShowDialog();
			tbInsCarrierTo.Text = gicPopUp.insCarrier;
		}//bttnInsCarrierTo_Click

		#endregion //bttnInsCarrier_Click

		#region cbEndYears_CheckedChanged

		private void cbEndYears_CheckedChanged(object sender, EventArgs e)
		{
			// The year count is editable only while the past-years limit is checked.
			if (cbEndYear.Checked)
			{
				nudYears.Enabled = true;
			}
			else
			{
				nudYears.Enabled = false;
			}
		}

		#endregion //cbEndYears_CheckedChanged

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion //Dispose

		#region InitializeComponent

		/// <summary>
		/// Builds the layout and wires events. nudYears allows 0 to 365 and starts at 1. Next is
		/// the AcceptButton and Cancel the CancelButton, so Enter and Esc trigger their handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbProvTo = new System.Windows.Forms.TextBox();
			this.tbProvFrom = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbInsCarrierTo = new System.Windows.Forms.TextBox();
			this.tbInsCarrierFrom = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.rbOver90 = new System.Windows.Forms.RadioButton();
			this.rbOver30 = new System.Windows.Forms.RadioButton();
			this.rbOver60 = new System.Windows.Forms.RadioButton();
			this.rbOverZero = new System.Windows.Forms.RadioButton();
			this.cbIncPreEst = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.llHelp = new System.Windows.Forms.LinkLabel();
			this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
			this.bttnProvTo = new Rallato.Controls.Core.Buttons.CheveronButton();
			this.bttnProvFrom = new Rallato.Controls.Core.Buttons.CheveronButton();
			this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
			this.rallatoGroupBox3 = new Rallato.Controls.RallatoGroupBox();
			this.bttnInsCarrierTo = new Rallato.Controls.Core.Buttons.CheveronButton();
			this.bttnInsCarrierFrom = new Rallato.Controls.Core.Buttons.CheveronButton();
			this.rallatoGroupBox4 = new Rallato.Controls.RallatoGroupBox();
			this.nudYears = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.cbEndYear = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.rallatoGroupBox1.SuspendLayout();
			this.rallatoGroupBox2.SuspendLayout();
			this.rallatoGroupBox3.SuspendLayout();
			this.rallatoGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudYears)).BeginInit();
			this.SuspendLayout();
			// 
			// tbProvTo
			// 
			this.tbProvTo.Location = new System.Drawing.Point(58, 53);
			this.tbProvTo.Name = "tbProvTo";
			this.tbProvTo.Size = new System.Drawing.Size(69, 20);
			this.tbProvTo.TabIndex = 2;
			// 
			// tbProvFrom
			// 
			this.tbProvFrom.Location = new System.Drawing.Point(58, 30);
			this.tbProvFrom.Name = "tbProvFrom";
			this.tbProvFrom.Size = new System.Drawing.Size(69, 20);
			this.tbProvFrom.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(26, 53);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(23, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "To:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(18, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "From:";
			// 
			// tbInsCarrierTo
			// 
			this.tbInsCarrierTo.Location = new System.Drawing.Point(45, 51);
			this.tbInsCarrierTo.Name = "tbInsCarrierTo";
			this.tbInsCarrierTo.Size = new System.Drawing.Size(186, 20);
			this.tbInsCarrierTo.TabIndex = 2;
			// 
			// tbInsCarrierFrom
			// 
			this.tbInsCarrierFrom.Location = new System.Drawing.Point(45, 28);
			this.tbInsCarrierFrom.Name = "tbInsCarrierFrom";
			this.tbInsCarrierFrom.Size = new System.Drawing.Size(186, 20);
			this.tbInsCarrierFrom.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(14, 51);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(23, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "To:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 28);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(33, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "From:";
			// 
			// rbOver90
			// 
			this.rbOver90.AutoSize = true;
			this.rbOver90.Location = new System.Drawing.Point(86, 52);
			this.rbOver90.Name = "rbOver90";
			this.rbOver90.Size = new System.Drawing.Size(63, 17);
			this.rbOver90.TabIndex = 3;
			this.rbOver90.TabStop = true;
			this.rbOver90.Text = "Over 90";
			this.rbOver90.UseVisualStyleBackColor = true;
			// 
			// rbOver30
			// 
			this.rbOver30.AutoSize = true;
			this.rbOver30.Location = new System.Drawing.Point(86, 31);
			this.rbOver30.Name = "rbOver30";
			this.rbOver30.Size = new System.Drawing.Size(63, 17);
			this.rbOver30.TabIndex = 1;
			this.rbOver30.TabStop = true;
			this.rbOver30.Text = "Over 30";
			this.rbOver30.UseVisualStyleBackColor = true;
			// 
			// rbOver60
			// 
			this.rbOver60.AutoSize = true;
			this.rbOver60.Location = new System.Drawing.Point(17, 52);
			this.rbOver60.Name = "rbOver60";
			this.rbOver60.Size = new System.Drawing.Size(63, 17);
			this.rbOver60.TabIndex = 2;
			this.rbOver60.TabStop = true;
			this.rbOver60.Text = "Over 60";
			this.rbOver60.UseVisualStyleBackColor = true;
			// 
			// rbOverZero
			// 
			this.rbOverZero.AutoSize = true;
			this.rbOverZero.Location = new System.Drawing.Point(17, 31);
			this.rbOverZero.Name = "rbOverZero";
			this.rbOverZero.Size = new System.Drawing.Size(57, 17);
			this.rbOverZero.TabIndex = 0;
			this.rbOverZero.TabStop = true;
			this.rbOverZero.Text = "Over 0";
			this.rbOverZero.UseVisualStyleBackColor = true;
			// 
			// cbIncPreEst
			// 
			this.cbIncPreEst.AutoSize = true;
			this.cbIncPreEst.BackColor = System.Drawing.Color.Transparent;
			this.cbIncPreEst.Location = new System.Drawing.Point(151, 396);
			this.cbIncPreEst.Name = "cbIncPreAuth";
			this.cbIncPreEst.Size = new System.Drawing.Size(172, 17);
			this.cbIncPreEst.TabIndex = 3;
			this.cbIncPreEst.Text = "Include Preauthorization Estimates";
			this.cbIncPreEst.UseVisualStyleBackColor = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.claimTrkngTitle;
			this.pictureBox1.Location = new System.Drawing.Point(44, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(285, 78);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// llHelp
			// 
			this.llHelp.AutoSize = true;
			this.llHelp.BackColor = System.Drawing.Color.Transparent;
			this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.llHelp.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.icon_help_with_circle22;
			this.llHelp.Location = new System.Drawing.Point(565, 13);
			this.llHelp.Name = "llHelp";
			this.llHelp.Size = new System.Drawing.Size(30, 24);
			this.llHelp.TabIndex = 7;
			this.llHelp.TabStop = true;
			this.llHelp.Text = "    ";
			this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
			// 
			// bttnBack
			// 
			this.bttnBack.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
			this.bttnBack.DefaultScheme = true;
			this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnBack.Hint = "";
			this.bttnBack.Location = new System.Drawing.Point(332, 454);
			this.bttnBack.Name = "bttnBack";
			this.bttnBack.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnBack.Size = new System.Drawing.Size(76, 23);
			this.bttnBack.TabIndex = 5;
			this.bttnBack.Text = "Back";
			this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
			// 
			// bttnNext
			// 
			this.bttnNext.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
			this.bttnNext.DefaultScheme = true;
			this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnNext.Hint = "";
			this.bttnNext.Location = new System.Drawing.Point(414, 454);
			this.bttnNext.Name = "bttnNext";
			this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnNext.Size = new System.Drawing.Size(76, 23);
			this.bttnNext.TabIndex = 4;
			this.bttnNext.Text = "Next";
			this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
			// 
			// bttnCancel
			// 
			this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(0, 217, 217, 217);
			this.bttnCancel.DefaultScheme = true;
			this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnCancel.Hint = "";
			this.bttnCancel.Location = new System.Drawing.Point(514, 454);
			this.bttnCancel.Name = "bttnCancel";
			this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnCancel.Size = new System.Drawing.Size(76, 23);
			this.bttnCancel.TabIndex = 6;
			this.bttnCancel.Text = "Cancel";
			this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
			// 
			// rallatoGroupBox1
			// 
			this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox1.Controls.Add(this.bttnProvTo);
			this.rallatoGroupBox1.Controls.Add(this.bttnProvFrom);
			this.rallatoGroupBox1.Controls.Add(this.tbProvFrom);
			this.rallatoGroupBox1.Controls.Add(this.label2);
			this.rallatoGroupBox1.Controls.Add(this.tbProvTo);
			this.rallatoGroupBox1.Controls.Add(this.label3);
			this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientInverted;
			this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox1.Location = new System.Drawing.Point(151, 116);
			this.rallatoGroupBox1.Name = "rallatoGroupBox1";
			this.rallatoGroupBox1.Size = new System.Drawing.Size(175, 86);
			this.rallatoGroupBox1.TabIndex = 0;
			this.rallatoGroupBox1.TabStop = false;
			this.rallatoGroupBox1.Text = "Select Claim Billing Provider";
			this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Left;
			this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
			// 
			// bttnProvTo
			// 
			this.bttnProvTo.Location = new System.Drawing.Point(128, 51);
			this.bttnProvTo.MaximumSize = new System.Drawing.Size(64, 64);
			this.bttnProvTo.MinimumSize = new System.Drawing.Size(15, 15);
			this.bttnProvTo.Name = "bttnProvTo";
			this.bttnProvTo.Size = new System.Drawing.Size(24, 24);
			this.bttnProvTo.TabIndex = 3;
			this.bttnProvTo.Text = ">";
			this.bttnProvTo.Click += new System.EventHandler(this.bttnProvTo_Click);
			// 
			// bttnProvFrom
			// 
			this.bttnProvFrom.Location = new System.Drawing.Point(129, 27);
			this.bttnProvFrom.MaximumSize = new System.Drawing.Size(64, 64);
			this.bttnProvFrom.MinimumSize = new System.Drawing.Size(15, 15);
			this.bttnProvFrom.Name = "bttnProvFrom";
			this.bttnProvFrom.Size = new System.Drawing.Size(24, 24);
			this.bttnProvFrom.TabIndex = 1;
			this.bttnProvFrom.Text = ">";
			this.bttnProvFrom.Click += new System.EventHandler(this.bttnProvFrom_Click);
			// 
			// rallatoGroupBox2
			// 
			this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox2.Controls.Add(this.rbOver90);
			this.rallatoGroupBox2.Controls.Add(this.rbOver30);
			this.rallatoGroupBox2.Controls.Add(this.rbOverZero);
			this.rallatoGroupBox2.Controls.Add(this.rbOver60);
			this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientInverted;
			this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox2.Location = new System.Drawing.Point(351, 116);
			this.rallatoGroupBox2.Name = "rallatoGroupBox2";
			this.rallatoGroupBox2.Size = new System.Drawing.Size(175, 86);
			this.rallatoGroupBox2.TabIndex = 1;
			this.rallatoGroupBox2.TabStop = false;
			this.rallatoGroupBox2.Text = "Minimum Days Past Due";
			this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Left;
			this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
			// 
			// rallatoGroupBox3
			// 
			this.rallatoGroupBox3.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox3.Controls.Add(this.bttnInsCarrierTo);
			this.rallatoGroupBox3.Controls.Add(this.bttnInsCarrierFrom);
			this.rallatoGroupBox3.Controls.Add(this.tbInsCarrierFrom);
			this.rallatoGroupBox3.Controls.Add(this.label5);
			this.rallatoGroupBox3.Controls.Add(this.tbInsCarrierTo);
			this.rallatoGroupBox3.Controls.Add(this.label4);
			this.rallatoGroupBox3.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox3.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox3.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientInverted;
			this.rallatoGroupBox3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox3.Location = new System.Drawing.Point(151, 295);
			this.rallatoGroupBox3.Name = "rallatoGroupBox3";
			this.rallatoGroupBox3.Size = new System.Drawing.Size(268, 81);
			this.rallatoGroupBox3.TabIndex = 2;
			this.rallatoGroupBox3.TabStop = false;
			this.rallatoGroupBox3.Text = "Select Insurance Carrier(s)";
			this.rallatoGroupBox3.TextOrientation = Rallato.Controls.ETextOrientation.Left;
			this.rallatoGroupBox3.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox3.UseBackgroundGradientInTitle = false;
			// 
			// bttnInsCarrierTo
			// 
			this.bttnInsCarrierTo.Location = new System.Drawing.Point(232, 49);
			this.bttnInsCarrierTo.MaximumSize = new System.Drawing.Size(64, 64);
			this.bttnInsCarrierTo.MinimumSize = new System.Drawing.Size(15, 15);
			this.bttnInsCarrierTo.Name = "bttnInsCarrierTo";
			this.bttnInsCarrierTo.Size = new System.Drawing.Size(24, 24);
			this.bttnInsCarrierTo.TabIndex = 3;
			this.bttnInsCarrierTo.Text = ">";
			this.bttnInsCarrierTo.Click += new System.EventHandler(this.bttnInsCarrierTo_Click);
			// 
			// bttnInsCarrierFrom
			// 
			this.bttnInsCarrierFrom.Location = new System.Drawing.Point(232, 25);
			this.bttnInsCarrierFrom.MaximumSize = new System.Drawing.Size(64, 64);
			this.bttnInsCarrierFrom.MinimumSize = new System.Drawing.Size(15, 15);
			this.bttnInsCarrierFrom.Name = "bttnInsCarrierFrom";
			this.bttnInsCarrierFrom.Size = new System.Drawing.Size(24, 24);
			this.bttnInsCarrierFrom.TabIndex = 1;
			this.bttnInsCarrierFrom.Text = ">";
			this.bttnInsCarrierFrom.Click += new System.EventHandler(this.bttnInsCarrierFrom_Click);
			// 
			// rallatoGroupBox4
			// 
			this.rallatoGroupBox4.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox4.Controls.Add(this.nudYears);
			this.rallatoGroupBox4.Controls.Add(this.label1);
			this.rallatoGroupBox4.Controls.Add(this.cbEndYear);
			this.rallatoGroupBox4.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox4.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox4.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientInverted;
			this.rallatoGroupBox4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox4.Location = new System.Drawing.Point(151, 221);
			this.rallatoGroupBox4.Name = "rallatoGroupBox4";
			this.rallatoGroupBox4.Size = new System.Drawing.Size(268, 54);
			this.rallatoGroupBox4.TabIndex = 8;
			this.rallatoGroupBox4.TabStop = false;
			this.rallatoGroupBox4.Text = "Select Claim Tracking End Date";
			this.rallatoGroupBox4.TextOrientation = Rallato.Controls.ETextOrientation.Left;
			this.rallatoGroupBox4.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox4.UseBackgroundGradientInTitle = false;
			// 
			// nudYears
			// 
			this.nudYears.Location = new System.Drawing.Point(185, 25);
			this.nudYears.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
			this.nudYears.Name = "nudYears";
			this.nudYears.Size = new System.Drawing.Size(36, 20);
			this.nudYears.TabIndex = 3;
			this.nudYears.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(225, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Year(s)";
			// 
			// cbEndYear
			// 
			this.cbEndYear.AutoSize = true;
			this.cbEndYear.Location = new System.Drawing.Point(9, 26);
			this.cbEndYear.Name = "cbEndYears";
			this.cbEndYear.Size = new System.Drawing.Size(171, 17);
			this.cbEndYear.TabIndex = 2;
			this.cbEndYear.Text = "Include Only Claims From Past ";
			this.cbEndYear.UseVisualStyleBackColor = true;
			this.cbEndYear.CheckedChanged += new System.EventHandler(this.cbEndYears_CheckedChanged);
			// 
			// InsClaimTrackingPane
			// 
			this.AcceptButton = this.bttnNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.WizBkgWtrMrk;
			this.CancelButton = this.bttnCancel;
			this.ClientSize = new System.Drawing.Size(620, 487);
			this.Controls.Add(this.rallatoGroupBox4);
			this.Controls.Add(this.rallatoGroupBox3);
			this.Controls.Add(this.rallatoGroupBox2);
			this.Controls.Add(this.rallatoGroupBox1);
			this.Controls.Add(this.bttnBack);
			this.Controls.Add(this.bttnNext);
			this.Controls.Add(this.bttnCancel);
			this.Controls.Add(this.llHelp);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cbIncPreEst);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsClaimTrackingPane";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "InsClaimTrackingPane";
			this.Deactivate += new System.EventHandler(this.InsClaimTrackingPane_Deactivate);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.rallatoGroupBox1.ResumeLayout(false);
			this.rallatoGroupBox1.PerformLayout();
			this.rallatoGroupBox2.ResumeLayout(false);
			this.rallatoGroupBox2.PerformLayout();
			this.rallatoGroupBox3.ResumeLayout(false);
			this.rallatoGroupBox3.PerformLayout();
			this.rallatoGroupBox4.ResumeLayout(false);
			this.rallatoGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudYears)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion //InitializeComponent

		#region Private Members

		/// <summary>
		/// Wizard host that receives the title, the navigation calls and the noErrorFlag result.
		/// </summary>
		SetupWizardMain m_parent;
		/// <summary>
		/// Holds the settings read in the constructor and written back on Deactivate.
		/// </summary>
		WizardSettings m_wSettings;
		/// <summary>
		/// Only bttnCancel_Click sets this, and nothing resets it.
		/// </summary>
		bool m_cancelled = false;

		#endregion //Private Members

		#region Private Controls

		private IContainer components;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbProvTo;
		private System.Windows.Forms.TextBox tbProvFrom;
		private System.Windows.Forms.TextBox tbInsCarrierTo;
		private System.Windows.Forms.TextBox tbInsCarrierFrom;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton rbOverZero;
		private System.Windows.Forms.RadioButton rbOver90;
		private System.Windows.Forms.RadioButton rbOver30;
		private System.Windows.Forms.RadioButton rbOver60;
		private System.Windows.Forms.CheckBox cbIncPreEst;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel llHelp;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnBack;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox3;
		private Controls.Core.Buttons.CheveronButton bttnProvTo;
		private Controls.Core.Buttons.CheveronButton bttnProvFrom;
		private Controls.Core.Buttons.CheveronButton bttnInsCarrierTo;
		private Controls.Core.Buttons.CheveronButton bttnInsCarrierFrom;
		private Controls.RallatoGroupBox rallatoGroupBox4;
		private System.Windows.Forms.CheckBox cbEndYear;
		private System.Windows.Forms.NumericUpDown nudYears;
		private System.Windows.Forms.Label label1;

		#endregion //Private Controls
	}//InsClaimTrackingPane

}//ns
