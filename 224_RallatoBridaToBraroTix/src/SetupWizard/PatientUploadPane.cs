/*
 * Presents one step of a setup wizard where the user chooses which patient data to upload: ledger
 * transactions, account and payment agreement details, treatment plan, appointments, a provider
 * range, billing types and a patient message. The constructor copies m_wSettings.PatUploadSettings
 * into the controls, and the Deactivate handler copies them back unless Cancel was pressed first.
 * Back and Next run VerifyData and then hand control to the owning SetupWizardMain with
 * Child.PatUp. Checkbox handlers enable dependent controls only while their parent option is
 * checked, and keep the All box in step with the billing type list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.PORep;
using Rallato.Persist;
using Rallato.Common;
using Rallato.BridaTo;
using Rallato.PORep.Misc;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
  /// <summary>
  /// Summary description for PatientUploadPane.
  /// </summary>
  public class PatientUploadPane : RallatoForm
  {
    private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
    private System.Windows.Forms.CheckBox _cbPayAgreeInfo;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.CheckBox cbAcctInfo;
    private System.Windows.Forms.CheckBox cbLedgerTrans;
    private System.Windows.Forms.CheckBox cbListIndBal;
    private System.Windows.Forms.NumericUpDown nubTransValue;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.ComboBox cbTransUnits;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
    private System.Windows.Forms.CheckBox cbUseFriendlyDesc;
    private System.Windows.Forms.CheckBox cbIncCaseNote;
    private System.Windows.Forms.CheckBox cbIncEstimates;
    private System.Windows.Forms.CheckBox cbTreatmentPlan;
    private Rallato.Controls.RallatoGroupBox rallatoGroupBox3;
    private System.Windows.Forms.CheckBox cbApptData;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.TextBox tbPatMessage;
    private System.Windows.Forms.CheckBox cbAll;
    private System.Windows.Forms.ListBox lbBillingTypes;
    private Rallato.Controls.RallatoGroupBox rallatoGroupBox4;
    private System.Windows.Forms.TextBox tbProvTo;
    private System.Windows.Forms.TextBox tbProvFrom;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label6;
    private Rallato.CustomControl.PinkieControls.ButtonXP bttnBack;
    private Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;
    private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
    private System.Windows.Forms.LinkLabel llHelp;
    private System.Windows.Forms.PictureBox pictureBox1;
    private Rallato.Controls.Core.Buttons.CheveronButton btnProvTo;
    private Rallato.Controls.Core.Buttons.CheveronButton btnProvFrom;
    private System.Windows.Forms.Label label1;

    /// <summary>
    /// Settings read in the constructor and written back in PatientUploadPane_Deactivate.
    /// </summary>
    private WizardSettings m_wSettings;
    /// <summary>
    /// Owning wizard; it receives the navigation calls and the noErrorFlag result.
    /// </summary>
    private SetupWizardMain m_parent;
    /// <summary>
    /// Set only by Cancel; while true, Deactivate saves nothing.
    /// </summary>
    private bool m_cancelled;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public PatientUploadPane(SetupWizardMain myParent,
                              ref WizardSettings settings)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      this.m_parent = myParent;
      this.m_wSettings = settings;

      // noErrorFlag starts true on entry; Deactivate later replaces it with the result of
      // VerifyData.
      m_parent.TitleModifier("WebSync Wizard - Patient Upload Setup");
      m_parent.noErrorFlag = true;

      cbLedgerTrans.Checked = m_wSettings.PatUploadSettings.ledgerTrans;
      // The CheckedChanged handlers are wired in InitializeComponent, so checking the box fires
      // cbLedgerTrans_CheckedChanged and enables the sub-controls. A false value raises no event
      // because the box starts unchecked, so the disabling has to be done here.
      if (!cbLedgerTrans.Checked)
      {
        nubTransValue.Enabled = false;
        cbTransUnits.Enabled = false;
        cbListIndBal.Enabled = false;
      }
      // The stored value must lie within the 1 to 30 range set on nubTransValue in
      // InitializeComponent, since NumericUpDown rejects values outside Minimum and Maximum.
      nubTransValue.Value =
        Convert.ToDecimal(m_wSettings.PatUploadSettings.transValue);
      cbTransUnits.Text = m_wSettings.PatUploadSettings.transUnits;
      cbListIndBal.Checked = m_wSettings.PatUploadSettings.listIndBal;
      cbAcctInfo.Checked = m_wSettings.PatUploadSettings.acctInfo;
      // CD-98380 HIPAA Changes
      SetPayAgreementCheck(m_wSettings.PatUploadSettings.payAgreeInfo);
      tbPatMessage.Text = m_wSettings.PatUploadSettings.patMessage;
      
      cbTreatmentPlan.Checked = m_wSettings.PatUploadSettings.treatmentPlan;
      // Same reasoning as the ledger block, applied to the three treatment plan options.
      if (!cbTreatmentPlan.Checked)
      {
        cbIncEstimates.Enabled = false;
        cbIncCaseNote.Enabled = false;
        cbUseFriendlyDesc.Enabled = false;
      }
      cbIncEstimates.Checked = m_wSettings.PatUploadSettings.incEstimates;
      cbIncCaseNote.Checked = m_wSettings.PatUploadSettings.incCaseNote;
      cbUseFriendlyDesc.Checked = m_wSettings.PatUploadSettings.useFriendlyDesc;

      cbApptData.Checked = m_wSettings.PatUploadSettings.apptData;

      tbProvFrom.Text = m_wSettings.PatUploadSettings.provFrom;
      tbProvTo.Text = m_wSettings.PatUploadSettings.provTo;

      // Each row shows "DefId. Description", but selections are saved by list position rather than
      // DefId, so saved positions match only while the records load in the same order.
      EntityCollection<DefBillingTypeRecord> billingTypes = EntityCollection<DefBillingTypeRecord>.LoadAll();
      foreach (DefBillingTypeRecord billingType in billingTypes)
      {
        lbBillingTypes.Items.Add(
          string.Format("{0}. {1}", billingType.DefId, billingType.Description));
      }

      // In MultiSimple mode, assigning SelectedIndex adds that row to the selection instead of
      // replacing it, so stepping through every index selects all rows.
      if (m_wSettings.PatUploadSettings.billingTypes == "ALL")
      {
        cbAll.Checked = true;
        for (int i = 0; i < lbBillingTypes.Items.Count; i++)
        {
          lbBillingTypes.SelectedIndex = i;
        }
      }
      else
      {
        cbAll.Checked = false;
        // The stored form is a comma list of positions; for example, "0,2" selects the first and
        // third rows. Empty pieces are skipped, and positions at or past the item count are
        // ignored.
        string[] splitter = m_wSettings.PatUploadSettings.
                               billingTypes.Split(Convert.ToChar(","));
        for (int i = 0; i < splitter.Length; i++)
        {
          if (splitter[i].Length > 0 &&
              Convert.ToInt32(splitter[i]) < lbBillingTypes.Items.Count)
          {
            lbBillingTypes.SelectedIndex = Convert.ToInt32(splitter[i]);
          }
        }
      }
    }

    private void SetPayAgreementCheck(bool value)
    {
      // Only the USA business rule region offers payment agreement upload. Elsewhere the box is
      // unchecked and hidden, so Deactivate saves false.
      if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA)
      {
        _cbPayAgreeInfo.Checked = value;
      }
      else
      {
        _cbPayAgreeInfo.Checked = false;
        _cbPayAgreeInfo.Enabled = false;
        _cbPayAgreeInfo.Visible = false;
      }
    }

    /// <summary>
    /// Warns and returns false when the From provider sorts after the To provider under
    /// String.Compare's culture-sensitive ordering, e.g. From "B" with To "A". An empty string
    /// sorts first, so an empty From passes with any To. Deactivate also calls this, so the warning
    /// can appear there too.
    /// </summary>
    private bool VerifyData()
    {
      bool retVal = true;
      //verify Provider
      if (String.Compare(this.tbProvFrom.Text, this.tbProvTo.Text) > 0)
      {
        //allow for users to manually
        //  set <ALL> for both fields
        if (String.Compare(tbProvFrom.Text, "<ALL>") != 0 ||
            String.Compare(tbProvTo.Text, "<ALL>") != 0)
        {
          MessageBox.Show("Invalid Provider Range", "WebSync Wizard",
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
          retVal = false;
        }
      }
      return retVal;
    }

    private void bttnBack_Click(object sender, System.EventArgs e)
    {
      // Back and Next both stay on this pane when the range is invalid; VerifyData has already
      // shown the message.
      if (VerifyData())
        m_parent.BackHandler(Child.PatUp);
    }

    private void bttnNext_Click(object sender, System.EventArgs e)
    {
      if (VerifyData())
        m_parent.NextHandler(Child.PatUp);
    }

    private void bttnCancel_Click(object sender, System.EventArgs e)
    {
      // The flag is set before CancelHandler runs, so any later Deactivate skips writing values
      // back.
      this.m_cancelled = true;
      m_parent.CancelHandler();
    }

    /// <summary>
    /// Checking All selects every row. Unchecking clears rows only when the user clicked the box
    /// itself. When lbBillingTypes_SelectedIndexChanged unchecks it after a row is deselected,
    /// cbAll is not focused, so the user's remaining selection is kept.
    /// </summary>
    private void cbAll_CheckedChanged(object sender, System.EventArgs e)
    {
      if (cbAll.Checked)
      {
        for (int i = 0; i < lbBillingTypes.Items.Count; i++)
        {
          lbBillingTypes.SelectedIndex = i;
        }
      }
      else
      {
        if (cbAll.Focused)
        {
          for (int i = 0; i < lbBillingTypes.Items.Count; i++)
          {
            lbBillingTypes.SetSelected(i, false);
          }
        }
      }
    }

    /// <summary>
    /// Disabled sub-controls keep their values, and Deactivate still saves them.
    /// </summary>
    private void cbLedgerTrans_CheckedChanged(object sender, System.EventArgs e)
    {
      if (cbLedgerTrans.Checked)
      {
        nubTransValue.Enabled = true;
        cbTransUnits.Enabled = true;
        cbListIndBal.Enabled = true;
      }
      else
      {
        nubTransValue.Enabled = false;
        cbTransUnits.Enabled = false;
        cbListIndBal.Enabled = false;
      }
    }

    /// <summary>
    /// Mirrors the ledger handler for the estimate, case note and friendly description options.
    /// </summary>
    private void cbTreatmentPlan_CheckedChanged(object sender, System.EventArgs e)
    {
      if (cbTreatmentPlan.Checked)
      {
        cbIncEstimates.Enabled = true;
        cbIncCaseNote.Enabled = true;
        cbUseFriendlyDesc.Enabled = true;
      }
      else
      {
        cbIncEstimates.Enabled = false;
        cbIncCaseNote.Enabled = false;
        cbUseFriendlyDesc.Enabled = false;
      }
    }

    /// <summary>
    /// Copies every control back into PatUploadSettings, then stores VerifyData's result in
    /// noErrorFlag, which can show the provider warning again.
    /// </summary>
    private void PatientUploadPane_Deactivate(object sender, System.EventArgs e)
    {
      if (!m_cancelled)
      {
        m_wSettings.PatUploadSettings.ledgerTrans = cbLedgerTrans.Checked;
        m_wSettings.PatUploadSettings.transValue =
          Convert.ToInt32(nubTransValue.Value);
        m_wSettings.PatUploadSettings.transUnits = cbTransUnits.Text;
        m_wSettings.PatUploadSettings.listIndBal = cbListIndBal.Checked;
        m_wSettings.PatUploadSettings.acctInfo = cbAcctInfo.Checked;
        // CD-98380 HIPAA Changes
        m_wSettings.PatUploadSettings.payAgreeInfo = _cbPayAgreeInfo.Checked;
        m_wSettings.PatUploadSettings.patMessage = tbPatMessage.Text;
        m_wSettings.PatUploadSettings.treatmentPlan = cbTreatmentPlan.Checked;
        m_wSettings.PatUploadSettings.incEstimates = cbIncEstimates.Checked;
        m_wSettings.PatUploadSettings.incCaseNote = cbIncCaseNote.Checked;
        m_wSettings.PatUploadSettings.useFriendlyDesc = cbUseFriendlyDesc.Checked;

        m_wSettings.PatUploadSettings.apptData = cbApptData.Checked;

        m_wSettings.PatUploadSettings.provFrom = tbProvFrom.Text;
        m_wSettings.PatUploadSettings.provTo = tbProvTo.Text;

        if (cbAll.Checked)
        {
          m_wSettings.PatUploadSettings.billingTypes = "ALL";
        }
        else
        {
          // Selected positions 1 and 3 build "1,3,", and TrimEnd drops the trailing comma to give
          // "1,3". No selection gives an empty string, which the constructor reads back as no rows
          // selected.
          string billingTypes = String.Empty;
          foreach (int ListBoxIndices in lbBillingTypes.SelectedIndices)
          {
            billingTypes += ListBoxIndices.ToString();
            billingTypes += ",";
          }
          m_wSettings.PatUploadSettings.billingTypes = billingTypes.TrimEnd(Convert.ToChar(","));
        }

        m_parent.noErrorFlag = VerifyData();
      }
    }

    private void llHelp_LinkClicked(object sender,
                            System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      // Help opens a login page on the configured web server through the legacy link helper,
      // passing this pane's help topic path as query parameters.
      string loginPage = "https://" + m_wSettings.webServer + "/outside_login.jsp";
      string parameters = "goto=ecentral_help";
      parameters += "&help_url=help/WebSync_Setup_Wizard/WebSync/";
      parameters += "Patient_Upload.htm";

      //Open the legacy page to show the help
      BridaToLegacyLink.OpenWebPage(loginPage, parameters);
    }

    private void btnProvFrom_Click(object sender, EventArgs e)
    {
      // A blank or whitespace result from the provider picker leaves the current text in place.
      string provider = GetProvider.Launch();
      if (!string.IsNullOrWhiteSpace(provider))
      {
        this.tbProvFrom.Text = provider;
      }
    }

    private void btnProvTo_Click(object sender, EventArgs e)
    {
      string provider = GetProvider.Launch();
      if (!string.IsNullOrWhiteSpace(provider))
      {
        this.tbProvTo.Text = provider;
      }
    }

    private void lbBillingTypes_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Only user changes count: rows selected in code while the list lacks focus leave cbAll
      // unchanged.
      if (lbBillingTypes.Focused)
      {
        if (lbBillingTypes.SelectedItems.Count < lbBillingTypes.Items.Count)
        {
          //billing type list is not all and user has manually selected
          //  some values that are not all, so uncheck the All checkbox
          cbAll.Checked = false;
        }
        else
        {
          //all items in list have been selected, so check the all checkbox
          cbAll.Checked = true;
        }
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The designer components container is released only on managed disposal.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Builds the layout and attaches every event handler, which is why the constructor calls it
    /// before loading settings into the controls.
    /// </summary>
    private void InitializeComponent()
    {
      this._cbPayAgreeInfo = new System.Windows.Forms.CheckBox();
      this.cbAcctInfo = new System.Windows.Forms.CheckBox();
      this.cbListIndBal = new System.Windows.Forms.CheckBox();
      this.label5 = new System.Windows.Forms.Label();
      this.cbTransUnits = new System.Windows.Forms.ComboBox();
      this.nubTransValue = new System.Windows.Forms.NumericUpDown();
      this.label4 = new System.Windows.Forms.Label();
      this.cbLedgerTrans = new System.Windows.Forms.CheckBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.cbUseFriendlyDesc = new System.Windows.Forms.CheckBox();
      this.cbIncCaseNote = new System.Windows.Forms.CheckBox();
      this.cbIncEstimates = new System.Windows.Forms.CheckBox();
      this.cbTreatmentPlan = new System.Windows.Forms.CheckBox();
      this.cbApptData = new System.Windows.Forms.CheckBox();
      this.label7 = new System.Windows.Forms.Label();
      this.tbPatMessage = new System.Windows.Forms.TextBox();
      this.cbAll = new System.Windows.Forms.CheckBox();
      this.lbBillingTypes = new System.Windows.Forms.ListBox();
      this.tbProvTo = new System.Windows.Forms.TextBox();
      this.tbProvFrom = new System.Windows.Forms.TextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.llHelp = new System.Windows.Forms.LinkLabel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
      this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
      this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
      this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
      this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
      this.rallatoGroupBox3 = new Rallato.Controls.RallatoGroupBox();
      this.rallatoGroupBox4 = new Rallato.Controls.RallatoGroupBox();
      this.btnProvTo = new Rallato.Controls.Core.Buttons.CheveronButton();
      this.btnProvFrom = new Rallato.Controls.Core.Buttons.CheveronButton();
      this.label1 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.nubTransValue)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.rallatoGroupBox1.SuspendLayout();
      this.rallatoGroupBox2.SuspendLayout();
      this.rallatoGroupBox3.SuspendLayout();
      this.rallatoGroupBox4.SuspendLayout();
      this.SuspendLayout();
      // 
      // _cbPayAgreeInfo
      // 
      this._cbPayAgreeInfo.AutoSize = true;
      this._cbPayAgreeInfo.Location = new System.Drawing.Point(14, 106);
      this._cbPayAgreeInfo.Name = "cbPayAgreeInfo";
      this._cbPayAgreeInfo.Size = new System.Drawing.Size(176, 17);
      this._cbPayAgreeInfo.TabIndex = 5;
      this._cbPayAgreeInfo.Text = "Payment Agreement Information";
      this._cbPayAgreeInfo.UseVisualStyleBackColor = true;
      // 
      // cbAcctInfo
      // 
      this.cbAcctInfo.AutoSize = true;
      this.cbAcctInfo.Location = new System.Drawing.Point(14, 83);
      this.cbAcctInfo.Name = "cbAcctInfo";
      this.cbAcctInfo.Size = new System.Drawing.Size(121, 17);
      this.cbAcctInfo.TabIndex = 4;
      this.cbAcctInfo.Text = "Account Information";
      this.cbAcctInfo.UseVisualStyleBackColor = true;
      // 
      // cbListIndBal
      // 
      this.cbListIndBal.AutoSize = true;
      this.cbListIndBal.Location = new System.Drawing.Point(39, 65);
      this.cbListIndBal.Name = "cbListIndBal";
      this.cbListIndBal.Size = new System.Drawing.Size(217, 17);
      this.cbListIndBal.TabIndex = 3;
      this.cbListIndBal.Text = "List Individual Patient Balances of Family";
      this.cbListIndBal.UseVisualStyleBackColor = true;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(264, 47);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(25, 13);
      this.label5.TabIndex = 4;
      this.label5.Text = "ago";
      // 
      // cbTransUnits
      // 
      this.cbTransUnits.FormattingEnabled = true;
      this.cbTransUnits.Items.AddRange(new object[] {
            "Day(s)",
            "Week(s)",
            "Month(s)",
            "Year(s)"});
      this.cbTransUnits.Location = new System.Drawing.Point(196, 44);
      this.cbTransUnits.Name = "cbTransUnits";
      this.cbTransUnits.Size = new System.Drawing.Size(67, 21);
      this.cbTransUnits.TabIndex = 2;
      // 
      // nubTransValue
      // 
      this.nubTransValue.Location = new System.Drawing.Point(149, 44);
      this.nubTransValue.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
      this.nubTransValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.nubTransValue.Name = "nubTransValue";
      this.nubTransValue.Size = new System.Drawing.Size(41, 20);
      this.nubTransValue.TabIndex = 1;
      this.nubTransValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(36, 48);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(111, 13);
      this.label4.TabIndex = 1;
      this.label4.Text = "First Transaction Date";
      // 
      // cbLedgerTrans
      // 
      this.cbLedgerTrans.AutoSize = true;
      this.cbLedgerTrans.Location = new System.Drawing.Point(14, 27);
      this.cbLedgerTrans.Name = "cbLedgerTrans";
      this.cbLedgerTrans.Size = new System.Drawing.Size(193, 17);
      this.cbLedgerTrans.TabIndex = 0;
      this.cbLedgerTrans.Text = "Family/Patient Ledger Transactions";
      this.cbLedgerTrans.UseVisualStyleBackColor = true;
      this.cbLedgerTrans.CheckedChanged += new System.EventHandler(this.cbLedgerTrans_CheckedChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Location = new System.Drawing.Point(15, 232);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(86, 13);
      this.label2.TabIndex = 0;
      this.label2.Text = "Patient Message";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.BackColor = System.Drawing.Color.Transparent;
      this.label3.Location = new System.Drawing.Point(18, 365);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(263, 13);
      this.label3.TabIndex = 14;
      this.label3.Text = "Patient Message is sent to all patients when uploaded.";
      // 
      // cbUseFriendlyDesc
      // 
      this.cbUseFriendlyDesc.AutoSize = true;
      this.cbUseFriendlyDesc.Location = new System.Drawing.Point(36, 80);
      this.cbUseFriendlyDesc.Name = "cbUseFriendlyDesc";
      this.cbUseFriendlyDesc.Size = new System.Drawing.Size(181, 17);
      this.cbUseFriendlyDesc.TabIndex = 3;
      this.cbUseFriendlyDesc.Text = "Use Patient Friendly Descriptions";
      this.cbUseFriendlyDesc.UseVisualStyleBackColor = true;
      // 
      // cbIncCaseNote
      // 
      this.cbIncCaseNote.AutoSize = true;
      this.cbIncCaseNote.Location = new System.Drawing.Point(36, 61);
      this.cbIncCaseNote.Name = "cbIncCaseNote";
      this.cbIncCaseNote.Size = new System.Drawing.Size(114, 17);
      this.cbIncCaseNote.TabIndex = 2;
      this.cbIncCaseNote.Text = "Include Case Note";
      this.cbIncCaseNote.UseVisualStyleBackColor = true;
      // 
      // cbIncEstimates
      // 
      this.cbIncEstimates.AutoSize = true;
      this.cbIncEstimates.Location = new System.Drawing.Point(36, 42);
      this.cbIncEstimates.Name = "cbIncEstimates";
      this.cbIncEstimates.Size = new System.Drawing.Size(109, 17);
      this.cbIncEstimates.TabIndex = 1;
      this.cbIncEstimates.Text = "Include Estimates";
      this.cbIncEstimates.UseVisualStyleBackColor = true;
      // 
      // cbTreatmentPlan
      // 
      this.cbTreatmentPlan.AutoSize = true;
      this.cbTreatmentPlan.Location = new System.Drawing.Point(19, 23);
      this.cbTreatmentPlan.Name = "cbTreatmentPlan";
      this.cbTreatmentPlan.Size = new System.Drawing.Size(98, 17);
      this.cbTreatmentPlan.TabIndex = 0;
      this.cbTreatmentPlan.Text = "Treatment Plan";
      this.cbTreatmentPlan.UseVisualStyleBackColor = true;
      this.cbTreatmentPlan.CheckedChanged += new System.EventHandler(this.cbTreatmentPlan_CheckedChanged);
      // 
      // cbApptData
      // 
      this.cbApptData.AutoSize = true;
      this.cbApptData.Location = new System.Drawing.Point(14, 25);
      this.cbApptData.Name = "cbApptData";
      this.cbApptData.Size = new System.Drawing.Size(203, 17);
      this.cbApptData.TabIndex = 0;
      this.cbApptData.Text = "Appointment Date, Time and Provider";
      this.cbApptData.UseVisualStyleBackColor = true;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.BackColor = System.Drawing.Color.Transparent;
      this.label7.Location = new System.Drawing.Point(351, 354);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(72, 13);
      this.label7.TabIndex = 20;
      this.label7.Text = "Billing Type(s)";
      // 
      // tbPatMessage
      // 
      this.tbPatMessage.Location = new System.Drawing.Point(18, 248);
      this.tbPatMessage.Multiline = true;
      this.tbPatMessage.Name = "tbPatMessage";
      this.tbPatMessage.Size = new System.Drawing.Size(310, 111);
      this.tbPatMessage.TabIndex = 0;
      // 
      // cbAll
      // 
      this.cbAll.AutoSize = true;
      this.cbAll.BackColor = System.Drawing.Color.Transparent;
      this.cbAll.Location = new System.Drawing.Point(549, 354);
      this.cbAll.Name = "cbAll";
      this.cbAll.Size = new System.Drawing.Size(37, 17);
      this.cbAll.TabIndex = 4;
      this.cbAll.Text = "All";
      this.cbAll.UseVisualStyleBackColor = false;
      this.cbAll.CheckedChanged += new System.EventHandler(this.cbAll_CheckedChanged);
      // 
      // lbBillingTypes
      // 
      this.lbBillingTypes.FormattingEnabled = true;
      this.lbBillingTypes.Location = new System.Drawing.Point(352, 371);
      this.lbBillingTypes.Name = "lbBillingTypes";
      this.lbBillingTypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
      this.lbBillingTypes.Size = new System.Drawing.Size(230, 69);
      this.lbBillingTypes.TabIndex = 5;
      this.lbBillingTypes.SelectedIndexChanged += new System.EventHandler(this.lbBillingTypes_SelectedIndexChanged);
      // 
      // tbProvTo
      // 
      this.tbProvTo.Location = new System.Drawing.Point(79, 46);
      this.tbProvTo.Name = "tbProvTo";
      this.tbProvTo.Size = new System.Drawing.Size(51, 20);
      this.tbProvTo.TabIndex = 2;
      // 
      // tbProvFrom
      // 
      this.tbProvFrom.Location = new System.Drawing.Point(79, 24);
      this.tbProvFrom.Name = "tbProvFrom";
      this.tbProvFrom.Size = new System.Drawing.Size(51, 20);
      this.tbProvFrom.TabIndex = 0;
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(49, 49);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(23, 13);
      this.label8.TabIndex = 1;
      this.label8.Text = "To:";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(39, 32);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(33, 13);
      this.label6.TabIndex = 0;
      this.label6.Text = "From:";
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
      this.llHelp.TabIndex = 9;
      this.llHelp.TabStop = true;
      this.llHelp.Text = "    ";
      this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox1.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.patUploadTitle;
      this.pictureBox1.Location = new System.Drawing.Point(15, 13);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(231, 71);
      this.pictureBox1.TabIndex = 23;
      this.pictureBox1.TabStop = false;
      // 
      // bttnBack
      // 
      this.bttnBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
      this.bttnBack.DefaultScheme = true;
      this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bttnBack.Hint = "";
      this.bttnBack.Location = new System.Drawing.Point(332, 454);
      this.bttnBack.Name = "bttnBack";
      this.bttnBack.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
      this.bttnBack.Size = new System.Drawing.Size(76, 23);
      this.bttnBack.TabIndex = 7;
      this.bttnBack.Text = "Back";
      this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
      this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
      // 
      // bttnNext
      // 
      this.bttnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
      this.bttnNext.DefaultScheme = true;
      this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bttnNext.Hint = "";
      this.bttnNext.Location = new System.Drawing.Point(414, 454);
      this.bttnNext.Name = "bttnNext";
      this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
      this.bttnNext.Size = new System.Drawing.Size(76, 23);
      this.bttnNext.TabIndex = 6;
      this.bttnNext.Text = "Next";
      this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
      this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
      // 
      // bttnCancel
      // 
      this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
      this.bttnCancel.DefaultScheme = true;
      this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bttnCancel.Hint = "";
      this.bttnCancel.Location = new System.Drawing.Point(514, 454);
      this.bttnCancel.Name = "bttnCancel";
      this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
      this.bttnCancel.Size = new System.Drawing.Size(76, 23);
      this.bttnCancel.TabIndex = 8;
      this.bttnCancel.Text = "Cancel";
      this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
      this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
      // 
      // rallatoGroupBox1
      // 
      this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
      this.rallatoGroupBox1.Controls.Add(this._cbPayAgreeInfo);
      this.rallatoGroupBox1.Controls.Add(this.label4);
      this.rallatoGroupBox1.Controls.Add(this.cbAcctInfo);
      this.rallatoGroupBox1.Controls.Add(this.cbLedgerTrans);
      this.rallatoGroupBox1.Controls.Add(this.cbListIndBal);
      this.rallatoGroupBox1.Controls.Add(this.nubTransValue);
      this.rallatoGroupBox1.Controls.Add(this.label5);
      this.rallatoGroupBox1.Controls.Add(this.cbTransUnits);
      this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
      this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
      this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
      this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      this.rallatoGroupBox1.Location = new System.Drawing.Point(18, 90);
      this.rallatoGroupBox1.Name = "rallatoGroupBox1";
      this.rallatoGroupBox1.Size = new System.Drawing.Size(310, 133);
      this.rallatoGroupBox1.TabIndex = 0;
      this.rallatoGroupBox1.TabStop = false;
      this.rallatoGroupBox1.Text = "Ledger";
      this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
      this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
      this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
      // 
      // rallatoGroupBox2
      // 
      this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
      this.rallatoGroupBox2.Controls.Add(this.cbUseFriendlyDesc);
      this.rallatoGroupBox2.Controls.Add(this.cbIncEstimates);
      this.rallatoGroupBox2.Controls.Add(this.cbIncCaseNote);
      this.rallatoGroupBox2.Controls.Add(this.cbTreatmentPlan);
      this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
      this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
      this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
      this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      this.rallatoGroupBox2.Location = new System.Drawing.Point(352, 92);
      this.rallatoGroupBox2.Name = "rallatoGroupBox2";
      this.rallatoGroupBox2.Size = new System.Drawing.Size(230, 100);
      this.rallatoGroupBox2.TabIndex = 1;
      this.rallatoGroupBox2.TabStop = false;
      this.rallatoGroupBox2.Text = "Patient\'s Clinical Information";
      this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
      this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
      this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
      // 
      // rallatoGroupBox3
      // 
      this.rallatoGroupBox3.BackColor = System.Drawing.Color.Transparent;
      this.rallatoGroupBox3.Controls.Add(this.cbApptData);
      this.rallatoGroupBox3.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
      this.rallatoGroupBox3.GradientColor2 = System.Drawing.Color.White;
      this.rallatoGroupBox3.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
      this.rallatoGroupBox3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      this.rallatoGroupBox3.Location = new System.Drawing.Point(354, 198);
      this.rallatoGroupBox3.Name = "rallatoGroupBox3";
      this.rallatoGroupBox3.Size = new System.Drawing.Size(230, 55);
      this.rallatoGroupBox3.TabIndex = 2;
      this.rallatoGroupBox3.TabStop = false;
      this.rallatoGroupBox3.Text = "Appointments";
      this.rallatoGroupBox3.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
      this.rallatoGroupBox3.TitleBarColor = System.Drawing.SystemColors.ControlDark;
      this.rallatoGroupBox3.UseBackgroundGradientInTitle = false;
      // 
      // rallatoGroupBox4
      // 
      this.rallatoGroupBox4.BackColor = System.Drawing.Color.Transparent;
      this.rallatoGroupBox4.Controls.Add(this.btnProvTo);
      this.rallatoGroupBox4.Controls.Add(this.btnProvFrom);
      this.rallatoGroupBox4.Controls.Add(this.label6);
      this.rallatoGroupBox4.Controls.Add(this.tbProvTo);
      this.rallatoGroupBox4.Controls.Add(this.label8);
      this.rallatoGroupBox4.Controls.Add(this.tbProvFrom);
      this.rallatoGroupBox4.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
      this.rallatoGroupBox4.GradientColor2 = System.Drawing.Color.White;
      this.rallatoGroupBox4.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
      this.rallatoGroupBox4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      this.rallatoGroupBox4.Location = new System.Drawing.Point(352, 259);
      this.rallatoGroupBox4.Name = "rallatoGroupBox4";
      this.rallatoGroupBox4.Size = new System.Drawing.Size(230, 72);
      this.rallatoGroupBox4.TabIndex = 3;
      this.rallatoGroupBox4.TabStop = false;
      this.rallatoGroupBox4.Text = "Select Provider";
      this.rallatoGroupBox4.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
      this.rallatoGroupBox4.TitleBarColor = System.Drawing.SystemColors.ControlDark;
      this.rallatoGroupBox4.UseBackgroundGradientInTitle = false;
      // 
      // btnProvTo
      // 
      this.btnProvTo.Location = new System.Drawing.Point(130, 45);
      this.btnProvTo.MaximumSize = new System.Drawing.Size(64, 64);
      this.btnProvTo.MinimumSize = new System.Drawing.Size(15, 15);
      this.btnProvTo.Name = "btnProvTo";
      this.btnProvTo.Size = new System.Drawing.Size(24, 24);
      this.btnProvTo.TabIndex = 3;
      this.btnProvTo.Text = ">";
      this.btnProvTo.Click += new System.EventHandler(this.btnProvTo_Click);
      // 
      // btnProvFrom
      // 
      this.btnProvFrom.Location = new System.Drawing.Point(130, 22);
      this.btnProvFrom.MaximumSize = new System.Drawing.Size(64, 64);
      this.btnProvFrom.MinimumSize = new System.Drawing.Size(15, 15);
      this.btnProvFrom.Name = "btnProvFrom";
      this.btnProvFrom.Size = new System.Drawing.Size(24, 24);
      this.btnProvFrom.TabIndex = 1;
      this.btnProvFrom.Text = ">";
      this.btnProvFrom.Click += new System.EventHandler(this.btnProvFrom_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(18, 388);
      this.label1.MaximumSize = new System.Drawing.Size(310, 60);
      this.label1.MinimumSize = new System.Drawing.Size(310, 45);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(310, 45);
      this.label1.TabIndex = 24;
      this.label1.Text = "Note: If a Patient is not using the Guarantor\'s User ID and Password, the patient" +
    " will not receive the Payment Agreement Information, the Billing Statement or th" +
    "e Account Information.";
      // 
      // PatientUploadPane
      // 
      this.AcceptButton = this.bttnNext;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
      this.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.WizBkgWtrMrk;
      this.CancelButton = this.bttnCancel;
      this.ClientSize = new System.Drawing.Size(620, 487);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.rallatoGroupBox4);
      this.Controls.Add(this.rallatoGroupBox3);
      this.Controls.Add(this.rallatoGroupBox2);
      this.Controls.Add(this.rallatoGroupBox1);
      this.Controls.Add(this.bttnBack);
      this.Controls.Add(this.bttnNext);
      this.Controls.Add(this.bttnCancel);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.llHelp);
      this.Controls.Add(this.lbBillingTypes);
      this.Controls.Add(this.cbAll);
      this.Controls.Add(this.tbPatMessage);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PatientUploadPane";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Deactivate += new System.EventHandler(this.PatientUploadPane_Deactivate);
      ((System.ComponentModel.ISupportInitialize)(this.nubTransValue)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.rallatoGroupBox1.ResumeLayout(false);
      this.rallatoGroupBox1.PerformLayout();
      this.rallatoGroupBox2.ResumeLayout(false);
      this.rallatoGroupBox2.PerformLayout();
      this.rallatoGroupBox3.ResumeLayout(false);
      this.rallatoGroupBox3.PerformLayout();
      this.rallatoGroupBox4.ResumeLayout(false);
      this.rallatoGroupBox4.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

  }
}
