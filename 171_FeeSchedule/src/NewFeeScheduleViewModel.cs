/*
 * View model for the new-fee-schedule dialog. Its constructor finds the form's controls by name,
 * fills in the next blank position, injects itself into the form and shows it modally. The
 * constructor therefore returns only after the dialog closes. SetStateHelperMessages rebuilds
 * enabled states and error icons from the current choices and enables OK only when none is an
 * error. Ok_Button_Click finds the target position, confirms overwriting an attached or used
 * position, builds AutoFeeChangeSettings, and passes it to FeeScheduleBL.ShowFeeScheduleChanges.
 */
using Rallato.Common;
using Rallato.Controls.Selection;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using FeeSchedule;
using FeeSchedule.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FeeSchedule
{
  class NewFeeScheduleViewModel
  {
    /// <summary>
    /// Created as a field initializer, so the form and its controls exist before the constructor
    /// body searches them.
    /// </summary>
    private NewFeeScheduleForm feeScheduleForm = new NewFeeScheduleForm();

    #region Constants

    private const string FeeScheduleNameEp_Msg = "Fee schedule name must be entered";
    private const string CopyFeeScheduleEp_Msg = "Fee schedule to copy from must be selected";
    private const string UseBlankFeeScheduleEp_Msg = "Blank fee schedule cannot be found.  A ‘blank’ fee schedule is defined as a fee schedule that has no name, no fee amounts and is not attached to any patient, provider or insurance carrier.";
    private const string SelectFeeScheduleEp_BlankMsg = "Fee Schedule position must be selected";
    private const string SelectFeeScheduleEp_AttachedMsg = "Fee schedule is attached to one or more patients, providers or insurance carriers";
    private const string ImportFileFileEP_Msg = "A file to import must be selected before proceeding";
    /// <summary>
    /// Matches the signature of FeeScheduleBL.ShowFeeScheduleChanges, which Ok_Button_Click invokes
    /// through it.
    /// </summary>
    internal delegate bool NewFeeScheduleDelegate(int newID, int orgID, AutoFeeChangeSettings afcs, FeeScheduleChangeResultsFormStyles style);


    #endregion Constants

    #region Controls

    private Button okbtn;
    private Button importBrowse;
    private TextBox feeScheduleNameTxb;
    private TextBox importFilenameTB;
    private RadioButton startWithBlankFeeScheduleRBTN;
    private RadioButton copyFromFeeScheduleRBTN;
    private RadioButton useNextBlankFeeScheduleRBtn;
    private RadioButton selectFeeSchedulePositionRBTN;
    private RadioButton importRadio;
    private ComboBox feeSchedulesCbx;
    private SelectFeeScheduleDropMenu SelectFeeScheduleDropMenu;
    private TextBox useBlankFeeScheduleTxb;
    private SelectFeeScheduleDropMenu CopyFeeScheduleDropMenu;

    #endregion Controls


    internal string firstBlankFeeScheduleName = string.Empty;

    /// <summary>
    /// Scratch array reused for each name lookup in the constructor.
    /// </summary>
    private Control[] cntl;

    public NewFeeScheduleViewModel()
    {
      int _NextBlankFeeScheduleID = 0;

      // Find with true searches nested containers and matches Name without regard to case, taking
      // the first hit. A name that is absent leaves its field null, and later members use these
      // fields unchecked.
      cntl = feeScheduleForm.Controls.Find("OKBtn", true);
      this.okbtn = cntl.Length > 0 ? cntl[0] as Button : null;

      cntl = feeScheduleForm.Controls.Find("FeeScheduleNameTxb", true);
      this.feeScheduleNameTxb = cntl.Length > 0 ? cntl[0] as TextBox : null;

      cntl = feeScheduleForm.Controls.Find("StartWithBlankFeeScheduleRBtn", true);
      this.startWithBlankFeeScheduleRBTN = cntl.Length > 0 ? cntl[0] as RadioButton : null;

      cntl = feeScheduleForm.Controls.Find("UseNextBlankFeeScheduleRBtn", true);
      this.useNextBlankFeeScheduleRBtn = cntl.Length > 0 ? cntl[0] as RadioButton : null;

      cntl = feeScheduleForm.Controls.Find("selectFeeSchedulePositionRBtn", true);
      this.selectFeeSchedulePositionRBTN = cntl.Length > 0 ? cntl[0] as RadioButton : null;

      cntl = feeScheduleForm.Controls.Find("CopyFromFeeScheduleRBTN", true);
      this.copyFromFeeScheduleRBTN = cntl.Length > 0 ? cntl[0] as RadioButton : null;

      cntl = feeScheduleForm.Controls.Find("FeeSchedulesCbx", true);
      this.feeSchedulesCbx = cntl.Length > 0 ? cntl[0] as ComboBox : null;

      cntl = feeScheduleForm.Controls.Find("CopyFeeScheduleDropMenu", true);
      this.CopyFeeScheduleDropMenu = cntl.Length > 0 ? cntl[0] as SelectFeeScheduleDropMenu : null;

      cntl = feeScheduleForm.Controls.Find("UseBlankFeeScheduleTxb", true);
      this.useBlankFeeScheduleTxb = cntl.Length > 0 ? cntl[0] as TextBox : null;

      cntl = feeScheduleForm.Controls.Find("SelectFeeScheduleDropMenu", true);
      this.SelectFeeScheduleDropMenu = cntl.Length > 0 ? cntl[0] as SelectFeeScheduleDropMenu : null;

      cntl = feeScheduleForm.Controls.Find("importRadio", true);
      this.importRadio = cntl.Length > 0 ? cntl[0] as RadioButton : null;

      cntl = feeScheduleForm.Controls.Find("importFilenameTB", true);
      this.importFilenameTB = cntl.Length > 0 ? cntl[0] as TextBox : null;

      cntl = feeScheduleForm.Controls.Find("importBrowse", true);
      this.importBrowse = cntl.Length > 0 ? cntl[0] as Button : null;

      // An index of 0 is shown as an empty textbox, which SetStateHelperMessages takes to mean no
      // blank position exists.
      _NextBlankFeeScheduleID = FeeScheduleNamesRecord.GetNextBlankIndex();
      useBlankFeeScheduleTxb.Text = _NextBlankFeeScheduleID == 0 ? "" : _NextBlankFeeScheduleID.ToString();

      // The form must hold this view model before ShowDialog, because the dialog blocks until it
      // closes.
      feeScheduleForm.injectViewModel(this);
      feeScheduleForm.ShowDialog();

    }





    /// <summary>
    /// Target position: the next-blank textbox parsed as an integer, or else the position drop
    /// menu's ID. Text that is not a valid Int32, e.g. "" or "abc", gives -1.
    /// </summary>
    internal int GetNewFeeScheduleID()
    {
      int _ScheduleID;

      try
      {
        _ScheduleID = useNextBlankFeeScheduleRBtn.Checked ? Convert.ToInt32(useBlankFeeScheduleTxb.Text) : SelectFeeScheduleDropMenu.SelectedScheduleID;
      }
      catch (FormatException) { return -1; }
      catch (OverflowException) { return -1; }

      return _ScheduleID;
    }




    /// <summary>
    /// Source position: with start-with-blank it is the target position itself, and with copy-from
    /// it is the copy drop menu's ID. It is 0 for import, when neither option is checked, or when
    /// the textbox text fails to parse.
    /// </summary>
    internal int GetOriginalFeeScheduleID()
    {
      int _ScheduleID = 0;

      try
      {
        if (startWithBlankFeeScheduleRBTN.Checked)
        {
          _ScheduleID = useNextBlankFeeScheduleRBtn.Checked ? Convert.ToInt32(useBlankFeeScheduleTxb.Text) : SelectFeeScheduleDropMenu.SelectedScheduleID;
        }
        else if (copyFromFeeScheduleRBTN.Checked)
        {
          _ScheduleID = CopyFeeScheduleDropMenu.SelectedScheduleID;
        }
      }
      catch (FormatException) { }
      catch (OverflowException) { }

      return _ScheduleID;
    }



    /// <summary>
    /// Returns OPEN to keep the dialog up, or CLOSE after the change results have been shown.
    /// </summary>
    internal CLOSE_FORM Ok_Button_Click()
    {

      string _Msg = string.Empty;
      int _ScheduleID = -1;
      CLOSE_FORM _CloseForm  =CLOSE_FORM.CLOSE;

      // One connection serves all three record checks and is closed in finally on every exit.
      Connection connection = new Manager().CreateConnection();
      try
      {
        try
        {
          // A parse failure marks the result OPEN but does not stop the method; _ScheduleID stays
          // -1 for the checks below.
          _ScheduleID = useNextBlankFeeScheduleRBtn.Checked ? Convert.ToInt32(useBlankFeeScheduleTxb.Text) : SelectFeeScheduleDropMenu.SelectedScheduleID;
        }
        catch (FormatException) { _CloseForm = CLOSE_FORM.OPEN; }
        catch (OverflowException) { _CloseForm = CLOSE_FORM.OPEN; }

        // Attachment is checked first, so a position that is attached and also named gets only
        // this warning; Cancel returns OPEN.
        if (FeeScheduleNamesRecord.HasAttachments(_ScheduleID, connection))
        {
          if (MessageBox.Show(String.Format("The selected fee schedule position ({0}, {1}) is currently attached to one or more patients, providers or insurance carriers. Proceeding with this change will overwrite the current information for \"{0}, {1}\" with information for the new fee schedule for all attached patients, providers and/or insurance carriers (where applicable).\n\n" +
                                                "Click OK to proceed with overwriting the existing fee schedule information for \"{0}, {1}\" with information for the new fee schedule.\n\n " +
                                                "Click Cancel to select a different fee schedule position to use for the new fee schedule.", SelectFeeScheduleDropMenu.SelectedScheduleID, SelectFeeScheduleDropMenu.SelectedScheduleName),
                                                  "Fee Schedule Maintenance", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
          {
            return CLOSE_FORM.OPEN;
          }

        }
        else if (FeeScheduleNamesRecord.HasFees(_ScheduleID, connection) || FeeScheduleNamesRecord.HasName(_ScheduleID, connection))
        {
          if (MessageBox.Show(String.Format("The selected fee schedule position ({0}, {1}) has a fee schedule name and/or a fee amount greater than 0.00 for one or more procedures, but no patients, " +
                                                "providers or insurance carriers are currently attached to it. Proceeding with this change will overwrite the current information for \"{0}, {1}\" with information for the " +
                                                "new fee schedule.\n\nClick OK to proceed with overwriting the existing fee schedule information for \"{0}, {1}\" with information for the new fee schedule.\n\n" + 
                                                "Click Cancel to select a different fee schedule position to use for the new fee schedule.", SelectFeeScheduleDropMenu.SelectedScheduleID, SelectFeeScheduleDropMenu.SelectedScheduleName),
                                                  "Fee Schedule Maintenance", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
          {
            return CLOSE_FORM.OPEN;
          }
        }


        AutoFeeChangeSettings afc = new AutoFeeChangeSettings();

        int _FromID = GetOriginalFeeScheduleID();
        // For an import, the settings object stored in the filename box's Tag replaces the new
        // one, and the target position also serves as the source.
        if (this.importFilenameTB.Tag != null && this.importRadio.Checked)
        {
          afc = (AutoFeeChangeSettings)this.importFilenameTB.Tag;
          _FromID = _ScheduleID;
        }
        // These three assignments apply to either settings object, so imported settings still get
        // the source, blank flag and new name.
        afc.CopyFromScheduleID = _FromID;
        afc.ShowSourceAsBlank = this.startWithBlankFeeScheduleRBTN.Checked;
        afc.TargetNewName = this.feeScheduleNameTxb.Text;
        NewFeeScheduleDelegate nfsd = new NewFeeScheduleDelegate(FeeScheduleBL.ShowFeeScheduleChanges);
        // Both ID arguments are the target position; the source travels in afc.CopyFromScheduleID.
        nfsd.Invoke(_ScheduleID, _ScheduleID, afc, FeeScheduleChangeResultsFormStyles.ViewEdit);

        return _CloseForm;
      }
      finally
      {
        // The connection is closed on every exit, including the early Cancel returns above.
        connection.Close();
        connection.Dispose();
      }
    }



    /// <summary>
    /// Recomputes control states and error icons from scratch each call, setting _HasError for
    /// every missing required input; OK is enabled only when none was found.
    /// </summary>
    internal void SetStateHelperMessages()
    {
      bool _HasError = false;

      // An empty textbox means no blank position was found, so the next-blank option is forced off
      // and disabled; nothing in this method enables it again.
      if (useBlankFeeScheduleTxb.Text.Length == 0)
      {
        this.useNextBlankFeeScheduleRBtn.Checked = false;
        this.selectFeeSchedulePositionRBTN.Checked = true;
        this.useNextBlankFeeScheduleRBtn.Enabled = false;
        feeScheduleForm.SetUseBlankFeeScheduleEP(NewFeeScheduleViewModel.UseBlankFeeScheduleEp_Msg);
      }

      if (feeScheduleNameTxb.Text.Length == 0)
      {
        feeScheduleForm.SetFeeScheduleNameEpMsg(FeeScheduleNameEp_Msg);
        _HasError = true;
      }
      else
      {
        feeScheduleForm.ClearFeeScheduleNameEP();
      }

      // Copy and import inputs start disabled; the branches below enable only those for the
      // checked source option.
      this.CopyFeeScheduleDropMenu.Enabled = false;
      this.CopyFeeScheduleDropMenu.BackColor = SystemColors.Control;

      this.importFilenameTB.Enabled = false;
      this.importBrowse.Enabled = false;

      if (this.startWithBlankFeeScheduleRBTN.Checked) // select start with blank radio button
      {
        feeScheduleForm.ClearCopyFeeScheduleEP(); // clear error provider for select feeschedule to copy
        feeScheduleForm.SetImportFeeEP("");
      }

      if (copyFromFeeScheduleRBTN.Checked) // select COPY FROM radio button
      {
        feeScheduleForm.SetImportFeeEP("");

        CopyFeeScheduleDropMenu.Enabled = true;
        CopyFeeScheduleDropMenu.BackColor = Color.White;

        // A copy source must have an ID above 0, or OK is disabled.
        if (CopyFeeScheduleDropMenu.SelectedScheduleID > 0)
        {
          feeScheduleForm.ClearCopyFeeScheduleEP(); // clear error provider for select feeschedule to copy
        }
        else
        {
          feeScheduleForm.SetCopyFeeScheduleEP(CopyFeeScheduleEp_Msg);
          _HasError = true;
        }

      } // copy from

      if (importRadio.Checked)
      {
        feeScheduleForm.ClearCopyFeeScheduleEP();
        this.importBrowse.Enabled = true;
        this.importFilenameTB.Enabled = true;

        // Whitespace-only text counts as no file chosen.
        if (!string.IsNullOrWhiteSpace(importFilenameTB.Text))
        {
          feeScheduleForm.SetImportFeeEP("");
        }
        else
        {
          feeScheduleForm.SetImportFeeEP(ImportFileFileEP_Msg);
          _HasError = true;
        }

      }
      else
      {
        this.importBrowse.Enabled = false;
        feeScheduleForm.SetImportFeeEP("");
      }

      if (useNextBlankFeeScheduleRBtn.Checked) // select use next blank feeschedule position
      {
        SelectFeeScheduleDropMenu.Enabled = false;  // disable select feeschedule drop down
        SelectFeeScheduleDropMenu.BackColor = SystemColors.Control;

        feeScheduleForm.ClearSelectFeeScheduleEP();
      }
      else if (SelectFeeScheduleDropMenu.SelectedScheduleID == 0) // select feescheduleposition radio button
      {
        feeScheduleForm.SetSelectFeeScheduleEP(SelectFeeScheduleEp_BlankMsg);
        SelectFeeScheduleDropMenu.Enabled = true;
        SelectFeeScheduleDropMenu.BackColor = Color.White;
        _HasError = true;
      }
      else
      {
        SelectFeeScheduleDropMenu.Enabled = true;
        SelectFeeScheduleDropMenu.BackColor = Color.White;

        try
        {
          if (FeeScheduleNamesRecord.HasAttachments(SelectFeeScheduleDropMenu.SelectedScheduleID))
          {
            feeScheduleForm.SetSelectFeeScheduleEP(SelectFeeScheduleEp_AttachedMsg);
          }
          else
          {
            feeScheduleForm.ClearSelectFeeScheduleEP();
          }
        }

        catch (FormatException)
        {
        }
        catch (OverflowException)
        {
        }
      }

      okbtn.Enabled = _HasError ? false : true;

    } // SetStateHelperMessages()





  } // class
}
