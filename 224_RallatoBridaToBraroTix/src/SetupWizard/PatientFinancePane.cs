/*
 * A wizard page that binds credit card payment types and credit adjustment types to two combo
 * boxes, fills them and the merchant number from m_wSettings.PatFinanceSettings, and writes the
 * user's edits back to that object each time the form is deactivated. The constructor binds the
 * combo boxes before setting defaults, because SelectedValue can only match items once a
 * DataSource is assigned. Back, Next and Cancel pass navigation to the parent wizard. Cancel sets
 * m_cancelled first, so the deactivate handler skips saving.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.CustomControl.PinkieControls;
using Rallato.Common.Helpers;
using Rallato.Persist;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	public class PatientFinancePane : RallatoForm
	{
		private readonly WizardSettings m_wSettings;
		private readonly SetupWizardMain m_parent;
		private bool m_cancelled;

		private IContainer components;
		private LinkLabel llHelp;
		private Label label4;
		private Label label2;
		private Label label6;
		private SearchableComboBox cmbCCCredit;
		private SearchableComboBox cmbCCPayment;
		private TextBox tbMerchantNo;
		private PictureBox pictureBox1;
		private ButtonXP bttnBack;
		private ButtonXP bttnNext;
		private ButtonXP bttnCancel;
		private RallatoGroupBox rallatoGroupBox1;
		private RallatoGroupBox rallatoGroupBox2;

		public PatientFinancePane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			InitializeComponent();
			m_parent = myParent;
			m_wSettings = settings;

			// set the window title
			m_parent.TitleModifier("WebSync Wizard - Patient Financing Setup");

			// populate the combo boxes
			PopulateComboBoxes();
			SetMerchantDefault();
			SetPaymentDefault();
			SetAdjustmentDefault();
		}

		private void SetMerchantDefault()
		{
			tbMerchantNo.Text = m_wSettings.PatFinanceSettings.merchantNo;
		}

		private void SetPaymentDefault()
		{
			// A stored id of 0 or less counts as unset, so the first item is selected instead. The
			// byte cast matches the boxed byte values the Deactivate handler unboxes.
			if (DefinitionIdIsValid(m_wSettings.PatFinanceSettings.cardPmt))
				cmbCCPayment.SelectedValue = (byte)m_wSettings.PatFinanceSettings.cardPmt;
			else if (cmbCCPayment.Items.Count > 0)
				cmbCCPayment.SelectedIndex = 0;
		}

		private void SetAdjustmentDefault()
		{
			if (DefinitionIdIsValid(m_wSettings.PatFinanceSettings.cardCredit))
				cmbCCCredit.SelectedValue = (byte)m_wSettings.PatFinanceSettings.cardCredit;
			else if (cmbCCCredit.Items.Count > 0)
				cmbCCCredit.SelectedIndex = 0;
		}

		/// <summary>
		/// Zero is what Deactivate stores when nothing was selected, so that case reads back here
		/// as unset.
		/// </summary>
		private bool DefinitionIdIsValid(int definitionId)
		{
			return definitionId > 0;
		}

		private void PopulateComboBoxes()
		{
			PopulatePaymentComboBox();
			PopulateAdjustmentComboBox();
		}

		private void PopulatePaymentComboBox()
		{
			cmbCCPayment.DisplayMember = "Description";
			cmbCCPayment.ValueMember = "Id";
			cmbCCPayment.DataSource = EntityCollection<PaymentTypeRecord>.LoadAll();
		}

		private void PopulateAdjustmentComboBox()
		{
			cmbCCCredit.DisplayMember = "Description";
			cmbCCCredit.ValueMember = "DefId";
			// Credit adjustments are sorted by description with AdjustmentsTypesComparer, and the
			// list is materialized before it is bound.
			cmbCCCredit.DataSource = DefAdjustmentRecord.LoadAllCreditAdjustments().OrderBy(r => r.Description, new AdjustmentsTypesComparer()).ToList();
		}


		private void bttnBack_Click(object sender, EventArgs e)
		{
			m_parent.BackHandler(Child.PatFin);

		}

		private void bttnNext_Click(object sender, EventArgs e)
		{
			m_parent.NextHandler(Child.PatFin);
		}

		private void bttnCancel_Click(object sender, EventArgs e)
		{
			// prevent the deactivation event from doing anything
			m_cancelled = true;

			// close the window
			m_parent.CancelHandler();
		}

		private void PatientFinancePane_Deactivate(object sender, EventArgs e)
		{
			if (!m_cancelled)
			{
				// save all the info

				m_wSettings.PatFinanceSettings.merchantNo = tbMerchantNo.Text;
				// The unboxing cast requires SelectedValue to be a boxed byte. A null selection,
				// as with an empty list, stores 0, and on the next visit SetPaymentDefault falls
				// back to the first item.
				m_wSettings.PatFinanceSettings.cardPmt = (byte)(cmbCCPayment.SelectedValue ?? (byte)0);
				m_wSettings.PatFinanceSettings.cardCredit = (byte)(cmbCCCredit.SelectedValue ?? (byte)0);
			}
		}

		private void llHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The help page is reached through the configured web server's login page, with the
			// target help topic passed in the query string.
			string server = "https://" + m_wSettings.webServer + "/outside_login.jsp";
			string bookmark = "goto=ecentral_help";
			bookmark += "&help_url=help/WebSync_Setup_Wizard/WebSync/";
			bookmark += "Patient_Financing.htm";

			BridaToLegacyLink.OpenWebPage(server, bookmark);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			llHelp = new LinkLabel();
			cmbCCCredit = new SearchableComboBox();
			cmbCCPayment = new SearchableComboBox();
			label4 = new Label();
			label2 = new Label();
			tbMerchantNo = new TextBox();
			label6 = new Label();
			pictureBox1 = new PictureBox();
			bttnBack = new ButtonXP();
			bttnNext = new ButtonXP();
			bttnCancel = new ButtonXP();
			rallatoGroupBox1 = new RallatoGroupBox();
			rallatoGroupBox2 = new RallatoGroupBox();
			((ISupportInitialize)pictureBox1).BeginInit();
			rallatoGroupBox1.SuspendLayout();
			rallatoGroupBox2.SuspendLayout();
			SuspendLayout();
			// 
			// llHelp
			// 
			llHelp.AutoSize = true;
			llHelp.BackColor = Color.Transparent;
			llHelp.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			llHelp.Image = Properties.Resources.icon_help_with_circle22;
			llHelp.Location = new Point(565, 13);
			llHelp.Name = "llHelp";
			llHelp.Size = new Size(30, 24);
			llHelp.TabIndex = 5;
			llHelp.TabStop = true;
			llHelp.Text = "    ";
			llHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(llHelp_LinkClicked);
			// 
			// cmbCCCredit
			// 
			cmbCCCredit.FormattingEnabled = true;
			cmbCCCredit.Location = new Point(148, 58);
			cmbCCCredit.Name = "cmbCCCredit";
			cmbCCCredit.Size = new Size(205, 21);
			cmbCCCredit.TabIndex = 6;
			// 
			// cmbCCPayment
			// 
			cmbCCPayment.FormattingEnabled = true;
			cmbCCPayment.Location = new Point(148, 30);
			cmbCCPayment.Name = "cmbCCPayment";
			cmbCCPayment.Size = new Size(205, 21);
			cmbCCPayment.TabIndex = 4;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new Point(49, 61);
			label4.Name = "label4";
			label4.Size = new Size(92, 13);
			label4.TabIndex = 2;
			label4.Text = "Credit Card Credit:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(35, 34);
			label2.Name = "label2";
			label2.Size = new Size(106, 13);
			label2.TabIndex = 0;
			label2.Text = "Credit Card Payment:";
			// 
			// tbMerchantNo
			// 
			tbMerchantNo.Location = new Point(108, 28);
			tbMerchantNo.MaxLength = 200;
			tbMerchantNo.Name = "tbMerchantNo";
			tbMerchantNo.Size = new Size(245, 20);
			tbMerchantNo.TabIndex = 2;
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new Point(6, 32);
			label6.Name = "label6";
			label6.Size = new Size(95, 13);
			label6.TabIndex = 1;
			label6.Text = "Merchant Number:";
			// 
			// pictureBox1
			// 
			pictureBox1.BackColor = Color.Transparent;
			pictureBox1.Image = Properties.Resources.patFinanceTitle;
			pictureBox1.Location = new Point(43, 13);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(225, 72);
			pictureBox1.TabIndex = 6;
			pictureBox1.TabStop = false;
			// 
			// bttnBack
			// 
			bttnBack.BackColor = Color.FromArgb(0, 217, 217, 217);
			bttnBack.DefaultScheme = true;
			bttnBack.DialogResult = DialogResult.Cancel;
			bttnBack.Hint = "";
			bttnBack.Location = new Point(332, 454);
			bttnBack.Name = "bttnBack";
			bttnBack.Scheme = ButtonXP.Schemes.Blue;
			bttnBack.Size = new Size(76, 23);
			bttnBack.TabIndex = 3;
			bttnBack.Text = "Back";
			bttnBack.TextAlignment = ButtonXP.Alignments.Center;
			bttnBack.Click += new EventHandler(bttnBack_Click);
			// 
			// bttnNext
			// 
			bttnNext.BackColor = Color.FromArgb(0, 217, 217, 217);
			bttnNext.DefaultScheme = true;
			bttnNext.DialogResult = DialogResult.Cancel;
			bttnNext.Hint = "";
			bttnNext.Location = new Point(414, 454);
			bttnNext.Name = "bttnNext";
			bttnNext.Scheme = ButtonXP.Schemes.Blue;
			bttnNext.Size = new Size(76, 23);
			bttnNext.TabIndex = 2;
			bttnNext.Text = "Next";
			bttnNext.TextAlignment = ButtonXP.Alignments.Center;
			bttnNext.Click += new EventHandler(bttnNext_Click);
			// 
			// bttnCancel
			// 
			bttnCancel.BackColor = Color.FromArgb(0, 217, 217, 217);
			bttnCancel.DefaultScheme = true;
			bttnCancel.DialogResult = DialogResult.Cancel;
			bttnCancel.Hint = "";
			bttnCancel.Location = new Point(514, 454);
			bttnCancel.Name = "bttnCancel";
			bttnCancel.Scheme = ButtonXP.Schemes.Blue;
			bttnCancel.Size = new Size(76, 23);
			bttnCancel.TabIndex = 4;
			bttnCancel.Text = "Cancel";
			bttnCancel.TextAlignment = ButtonXP.Alignments.Center;
			bttnCancel.Click += new EventHandler(bttnCancel_Click);
			// 
			// rallatoGroupBox1
			// 
			rallatoGroupBox1.BackColor = Color.Transparent;
			rallatoGroupBox1.Controls.Add(cmbCCPayment);
			rallatoGroupBox1.Controls.Add(cmbCCCredit);
			rallatoGroupBox1.Controls.Add(label2);
			rallatoGroupBox1.Controls.Add(label4);
			rallatoGroupBox1.GradientColor1 = Color.FromArgb(209, 209, 209);
			rallatoGroupBox1.GradientColor2 = Color.White;
			rallatoGroupBox1.GroupBoxStyle = ERallatoBackgroundStyle.Gradient;
			rallatoGroupBox1.LinearGradientMode = LinearGradientMode.Vertical;
			rallatoGroupBox1.Location = new Point(127, 113);
			rallatoGroupBox1.Name = "rallatoGroupBox1";
			rallatoGroupBox1.Size = new Size(367, 94);
			rallatoGroupBox1.TabIndex = 0;
			rallatoGroupBox1.TabStop = false;
			rallatoGroupBox1.Text = "Payment/Adjustment Types for Online Payments";
			rallatoGroupBox1.TextOrientation = ETextOrientation.Left;
			rallatoGroupBox1.TitleBarColor = SystemColors.ControlDark;
			rallatoGroupBox1.UseBackgroundGradientInTitle = false;
			// 
			// rallatoGroupBox2
			// 
			rallatoGroupBox2.BackColor = Color.Transparent;
			rallatoGroupBox2.Controls.Add(tbMerchantNo);
			rallatoGroupBox2.Controls.Add(label6);
			rallatoGroupBox2.GradientColor1 = Color.FromArgb(209, 209, 209);
			rallatoGroupBox2.GradientColor2 = Color.White;
			rallatoGroupBox2.GroupBoxStyle = ERallatoBackgroundStyle.Gradient;
			rallatoGroupBox2.LinearGradientMode = LinearGradientMode.Vertical;
			rallatoGroupBox2.Location = new Point(127, 224);
			rallatoGroupBox2.Name = "rallatoGroupBox2";
			rallatoGroupBox2.Size = new Size(367, 59);
			rallatoGroupBox2.TabIndex = 1;
			rallatoGroupBox2.TabStop = false;
			rallatoGroupBox2.Text = "Patient Financing";
			rallatoGroupBox2.TextOrientation = ETextOrientation.Left;
			rallatoGroupBox2.TitleBarColor = SystemColors.ControlDark;
			rallatoGroupBox2.UseBackgroundGradientInTitle = false;
			// 
			// PatientFinancePane
			// 
			AcceptButton = bttnNext;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(217, 217, 217);
			BackgroundImage = Properties.Resources.WizBkgWtrMrk;
			CancelButton = bttnCancel;
			ClientSize = new Size(620, 487);
			Controls.Add(rallatoGroupBox2);
			Controls.Add(rallatoGroupBox1);
			Controls.Add(bttnBack);
			Controls.Add(bttnNext);
			Controls.Add(bttnCancel);
			Controls.Add(pictureBox1);
			Controls.Add(llHelp);
			FormBorderStyle = FormBorderStyle.None;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PatientFinancePane";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "PatientFinancePane";
			Deactivate += new EventHandler(PatientFinancePane_Deactivate);
			((ISupportInitialize)pictureBox1).EndInit();
			rallatoGroupBox1.ResumeLayout(false);
			rallatoGroupBox1.PerformLayout();
			rallatoGroupBox2.ResumeLayout(false);
			rallatoGroupBox2.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
