/*
 * Dialog that picks one fee schedule as the source or target of a fee copy. The caller sets
 * IsFromType and CopyFromName, shows the dialog, and after OK reads CopyToID and CopyToName. In
 * copy-to mode, each time the drop menu closes, the handler asks the view model whether the chosen
 * schedule is attached or holds fees. It records the outcome in the error field and on the
 * ErrorProvider. OK turns the recorded outcome into an OK/Cancel overwrite confirmation. In
 * copy-from mode, only a missing selection is checked.
 */
using Pelnero.DataAccess.Faircom;
using Rallato.Controls.Selection;
using Rallato.PORep.ViewModels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FeeSchedule.Forms
{
  public class CopyToFeeschedule : Form
  {
    private const string FeeScheduleNameEp_Msg = "Fee schedule name must be entered.";
    private const string SelectFeeScheduleEp_AttachedMsg = "Fee schedule is attached to one or more patients, providers or insurance carriers.";
    private const string FeeScheduleNotBlank = "Fee schedule #{0} already contains other fees.";
    /// <summary>
    /// {0} is filled with CopyToName and {1} with CopyFromName, in both this and the IsAttached
    /// text.
    /// </summary>
    private const string NotBlankWNoAttach = "The selected fee schedule to be copied to ({0}) has a fee schedule name and/or a fee amount greater than 0.00 for one or more procedure codes, but no patients, " + 
                                              "providers or insurance carriers are currently attached to it. Proceeding with this change will overwrite the current fee amounts for \"{0}\" with fee amounts " + 
                                              "from \"{1}\".\n\nClick OK to proceed with overwriting the existing fee amounts for \"{0}\" with fee amounts from \"{1}\".\n\n " +
                                              "Click Cancel to select a different fee schedule to copy to.";
    private const string IsAttached = "The selected fee schedule to be copied to ({0}) is currently attached to one or more patients, providers or insurance carriers. Proceeding " +
                                              "with this change will overwrite the current fee amounts for \"{0}\" with fee amounts from \"{1}\" for all attached patients, providers " +
                                              "and insurance carriers (where applicable).\n\nClick OK to proceed with overwriting the existing fee amounts for \"{0}\" with fee amounts from \"{1}\".\n\n " +
                                              "Click Cancel to select a different fee schedule to copy to.";

    #region Control Variables
    private bool isFromType;            // selector; true for copy from, false for copy to
    /// <summary>
    /// The value is set only when the drop menu closes, and OK reads it without querying again.
    /// </summary>
    private CopyToErrorType error = CopyToErrorType.None;  // type of error; used for confirm messaging
    private IContainer components;
    private Label copyLbl;
    private Button okBtn;
    private Button cancelBtn;
    private SelectFeeScheduleDropMenu feeScheduleDrop;
    private ErrorProvider ep;
    #endregion Control Variables

    #region Properties

    public bool IsFromType
    {
      get { return this.isFromType; }
      // Only the label changes here; the stored error is not recomputed for the new mode until the
      // drop menu next closes.
      set
      {
        this.isFromType = value;
        this.UpdateMessaging();
      }
    }

    private void UpdateMessaging()
    {
      this.copyLbl.Text = this.isFromType ? "Copy current fee(s) from:" : "Copy current fee(s) to:";
    }
    
    /// <summary>
    /// Used only as the {1} argument of the overwrite confirmations.
    /// </summary>
    public string CopyFromName { get; set; }

    public int CopyToID
    {
      get { return this.feeScheduleDrop.SelectedScheduleID; }
    }

    /// <summary>
    /// Combines the ID and name, e.g. ID 7 named "Standard" gives "7. Standard"; a null name gives
    /// an empty string.
    /// </summary>
    public string CopyToName
    {
      get
      {
        return this.feeScheduleDrop.SelectedScheduleName != null ?  String.Format("{0}. {1}", this.feeScheduleDrop.SelectedScheduleID,  this.feeScheduleDrop.SelectedScheduleName) : string.Empty; 
      }
    }
    #endregion Properties

    #region Constructor
    
    public CopyToFeeschedule()
    {
      this.InitializeComponent();
      this.CancelButton = this.cancelBtn;
      // The attachment and blank checks in feeScheduleDrop_Closed all query this view model.
      this.feeScheduleDrop.ViewModel = new FeeScheduleListViewModel(new ConnectionDao());      
      // These override the designer values (unnamed option shown, multi-select on), so only named
      // schedules can be picked, one at a time.
      this.feeScheduleDrop.HideUnnamedOption = true;
      this.feeScheduleDrop.MultiSelect = false; 
      // Runs the validation once so the error icon reflects the starting selection before the user
      // opens the drop menu.
      this.feeScheduleDrop_Closed(null, null);
    }
    #endregion Constructor

    #region Events

    private void okBtn_Click(object sender, EventArgs e)
    {
      // ID 0 means no schedule is chosen; the dialog stays open and focus returns to the drop
      // menu.
      if (this.feeScheduleDrop.SelectedScheduleID == 0)
      {
        MessageBox.Show(CopyToFeeschedule.FeeScheduleNameEp_Msg, "Fee Schedule Maintenance", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.feeScheduleDrop.Focus();
        return;
      }
      this.ep.GetError(this.feeScheduleDrop);
      DialogResult result = DialogResult.OK;
      // Copy-from mode skips confirmation, and a None error leaves result at OK, so both close at
      // once.
      if (!this.IsFromType)
      {
        switch (this.error)
        {
          case CopyToErrorType.HasAttachments:
            result = MessageBox.Show(String.Format(CopyToFeeschedule.IsAttached, this.CopyToName, this.CopyFromName), "Fee Schedule Maintenance", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            break;

          case CopyToErrorType.NotBlank:
            result = MessageBox.Show(String.Format(CopyToFeeschedule.NotBlankWNoAttach, this.CopyToName, this.CopyFromName), "Fee Schedule Maintenance", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            break;
        }
      }
      // Cancel on the confirmation keeps the dialog open so another target can be chosen.
      if (result == DialogResult.Cancel)
      {
        return;
      }
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void feeScheduleDrop_Closed(object sender, EventArgs e)
    {
      // With nothing selected, only the error icon is set; the error field keeps its last value,
      // and OK rejects ID 0 on its own.
      if (this.feeScheduleDrop.SelectedScheduleID == 0)
      {
        this.ep.SetError(this.feeScheduleDrop, CopyToFeeschedule.FeeScheduleNameEp_Msg);
        return;
      }
      if (!this.IsFromType)
      {
        // Attachment is checked before blankness, so a schedule that is both attached and filled
        // is reported as HasAttachments. The three queries short-circuit on the first true.
        if (this.feeScheduleDrop.ViewModel.ScheduleAttachedToInsurance(this.feeScheduleDrop.SelectedScheduleID) || this.feeScheduleDrop.ViewModel.ScheduleAttachedToPatient(this.feeScheduleDrop.SelectedScheduleID) || this.feeScheduleDrop.ViewModel.ScheduledAttachedToProvider(this.feeScheduleDrop.SelectedScheduleID))
        {
          this.ep.SetError(this.feeScheduleDrop, CopyToFeeschedule.SelectFeeScheduleEp_AttachedMsg);
          this.error = CopyToErrorType.HasAttachments;
          return;
        }
        if (!this.feeScheduleDrop.ViewModel.ScheduleIsBlank(this.feeScheduleDrop.SelectedScheduleID))
        {
          // The #{0} placeholder receives the schedule name, not its ID.
          this.ep.SetError(this.feeScheduleDrop, string.Format(CopyToFeeschedule.FeeScheduleNotBlank, this.feeScheduleDrop.SelectedScheduleName));
          this.error = CopyToErrorType.NotBlank;
          return;
        }
        this.ep.Clear();
        this.error = CopyToErrorType.None;
        return;
      }
      this.ep.Clear();
      this.error = CopyToErrorType.None;
    }
    #endregion Events

    #region Designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      this.copyLbl = new Label();
      this.okBtn = new Button();
      this.cancelBtn = new Button();
      this.ep = new ErrorProvider(this.components);
      this.feeScheduleDrop = new SelectFeeScheduleDropMenu();
      ((ISupportInitialize)this.ep).BeginInit();
      this.SuspendLayout();
      // 
      // copyLbl
      // 
      this.copyLbl.AutoSize = true;
      this.copyLbl.Location = new Point(8, 9);
      this.copyLbl.Name = "copyLbl";
      this.copyLbl.Size = new Size(114, 13);
      this.copyLbl.TabIndex = 0;
      this.copyLbl.Text = "Copy current fee(s) to: ";
      // 
      // okBtn
      // 
      this.okBtn.Location = new Point(160, 33);
      this.okBtn.Name = "okBtn";
      this.okBtn.Size = new Size(76, 23);
      this.okBtn.TabIndex = 3;
      this.okBtn.Text = "OK";
      this.okBtn.UseVisualStyleBackColor = true;
      this.okBtn.Click += new EventHandler(this.okBtn_Click);
      // 
      // cancelBtn
      // 
      this.cancelBtn.DialogResult = DialogResult.Cancel;
      this.cancelBtn.Location = new Point(242, 33);
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.Size = new Size(78, 23);
      this.cancelBtn.TabIndex = 4;
      this.cancelBtn.Text = "Cancel";
      this.cancelBtn.UseVisualStyleBackColor = true;
      // 
      // ep
      // 
      this.ep.ContainerControl = this;
      // 
      // feeScheduleDrop
      // 
      this.feeScheduleDrop.HideUnnamedOption = false;
      this.feeScheduleDrop.Location = new Point(134, 5);
      this.feeScheduleDrop.MinimumSize = new Size(22, 22);
      this.feeScheduleDrop.MultiSelect = true;
      this.feeScheduleDrop.Name = "feeScheduleDrop";
      this.feeScheduleDrop.Size = new Size(186, 22);
      this.feeScheduleDrop.TabIndex = 5;
      this.feeScheduleDrop.ViewModel = null;
      this.feeScheduleDrop.Closed += new EventHandler(this.feeScheduleDrop_Closed);
      // 
      // CopyToFeeschedule
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.cancelBtn;
      this.ClientSize = new Size(336, 68);
      this.Controls.Add(this.feeScheduleDrop);
      this.Controls.Add(this.cancelBtn);
      this.Controls.Add(this.okBtn);
      this.Controls.Add(this.copyLbl);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CopyToFeeschedule";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Fee Schedule Maintenance";
      ((ISupportInitialize)this.ep).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion Designer

    #region Types

    /// <summary>
    /// Drives which confirmation OK shows; None needs no confirmation.
    /// </summary>
    private enum CopyToErrorType
    {
      None,
      HasAttachments,
      NotBlank
    }
    #endregion Types
  }
}
