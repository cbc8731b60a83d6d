/*
 * Shows a modal dialog for changing a procedure's surface painting flags and writes the result
 * back to the procedure. EditSurfacePainting first maps the procedure's chart status to an edit
 * permission and checks it; without that right it returns Cancel and no dialog appears. Otherwise
 * it fills the read-only labels, seeds the painting control with the current flags and the
 * surfaces parsed by GetSurfaces, and shows the form. The new flags are copied into the procedure
 * only when the dialog closes with anything other than Cancel, and saving them is left to the
 * caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

using Rallato.Common;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Common.Security;
using Rallato.POAssist.Progress.Items;
using Rallato.Shared.Legacy;
using Rallato.Controls;

namespace Rallato.Chart.SelectForms
{
  /// <summary>
  /// EditSurfPaintForm
  /// </summary>
  public class EditSurfPaintForm : Form
  {
    private UltraButton OkBtn;
    private UltraButton CancelBtn;
    private UltraGroupBox ProcInfoGroupBox;
    private Label ToothNumLabel;
    private Label SurfaceStringTextBox;
    private Label DateLabel;
    private Label ToothNumTextBox;
    private SurfacePaintSelection SurfPaintSelectionCtrl;

    // Required designer variable
    private Container components = null;

    #region Constructors & Destructors
    /// <summary>
    /// The constructor is private, so forms are made only by EditSurfacePainting, which fills the
    /// labels and the control before showing the form.
    /// </summary>
    private EditSurfPaintForm()
    {
      // Required for Windows Form Designer support
      InitializeComponent();
    }
    #endregion
    #region Private Methods & Properties
    /// <summary>
    /// Method that constructs an EditSurfPaintForm to edit the selected procedure and shows it
    /// as a modal form
    /// </summary>
    /// <param name="pc"></param>
    /// <returns></returns>
    static internal DialogResult EditSurfacePainting( ProcedureContainer pc)
    {

      // confirm user can make a change in this status
      EPermission secPermTcd;
      // Treatment plans A, B and C and both open treatment case states need TreatmentPlansEdit,
      // Completed needs CompletedProcsEdit, and every other status falls through to
      // ExistingProcsEdit.
      switch( pc.ChartStatus )
      {
        case EChartStatus.TreatmentPlanA:
        case EChartStatus.TreatmentPlanB:
          secPermTcd = EPermission.TreatmentPlansEdit;
          break;
        case EChartStatus.TreatmentPlanC:
        case EChartStatus.TxCaseOpenWithProcs:
        case EChartStatus.TxCaseOpenNoProcs:
          secPermTcd = EPermission.TreatmentPlansEdit;
          break;
        case EChartStatus.Completed:
          secPermTcd = EPermission.CompletedProcsEdit;
          break;
        default:
          secPermTcd = EPermission.ExistingProcsEdit;
          break;
      }
      // check rights
      if ( Password.CheckRights( secPermTcd ) )
      {

        DateTime dt = pc.Date;
        EditSurfPaintForm editSurfPaintForm = new EditSurfPaintForm();
        editSurfPaintForm.ToothNumTextBox.Text =  pc.ToothString;
        editSurfPaintForm.SurfaceStringTextBox.Text = pc.Surface;
        editSurfPaintForm.DateLabel.Text = dt.Date.ToShortDateString();
        // Starting from the procedure's stored flags means that pressing OK with no changes writes
        // back the same value.
        editSurfPaintForm.SurfPaintSelectionCtrl.SurfacePaintFlags = pc.SurfaceRestorationCustomizationFlags;

        // Only the first affected tooth decides whether pit selection is offered; for an incisor
        // it is turned off.
        if( pc.AffectedTeeth[0].IsIncisor() )
        {
          editSurfPaintForm.SurfPaintSelectionCtrl.PitsSelectionEnabled = false;
        }
        else
        {
          editSurfPaintForm.SurfPaintSelectionCtrl.PitsSelectionEnabled = true;
        }
        editSurfPaintForm.SurfPaintSelectionCtrl.EnableCheckBoxes( GetSurfaces( pc.SurfaceActualData ) );

        //Open the surface painting edit box
        if (editSurfPaintForm.ShowDialog() != DialogResult.Cancel)
        {
          // Any result other than Cancel is treated as OK. The procedure is changed in memory
          // only.
          pc.SurfaceRestorationCustomizationFlags = editSurfPaintForm.SurfPaintSelectionCtrl.SurfacePaintFlags;
          return DialogResult.OK;
        }
      }
      return DialogResult.Cancel;
    }

    private static SurfacePaintSelection.SelectedSurfacesFlags GetSurfaces( string surfaces )
    {
      SurfacePaintSelection.SelectedSurfacesFlags tmpSurfaces = 0;
      foreach ( char c in surfaces.ToCharArray() ) 
      {
        switch (char.ToUpper(c))
        {
          case 'C':
            break;
          case 'M':
            tmpSurfaces |= SurfacePaintSelection.SelectedSurfacesFlags.Mesial;
            break;
          case 'D':
            tmpSurfaces |= SurfacePaintSelection.SelectedSurfacesFlags.Distal;
            break;
          case 'L':
            tmpSurfaces |= SurfacePaintSelection.SelectedSurfacesFlags.Lingual;
            break;
          case 'B':
          case 'F':
            tmpSurfaces |= SurfacePaintSelection.SelectedSurfacesFlags.Buccal;
            break;
          case 'I':
          case 'O':
            tmpSurfaces |= SurfacePaintSelection.SelectedSurfacesFlags.Occlusal;
            break;
          case 'J':
            break;
          case 'K':
            break;
          case 'E':
            break;
          case 'N':
            break;
          default:
            break;
        }
      }
      return tmpSurfaces;
    }
    #endregion
    #region Overrides, Interface Implementations
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SurfPaintSelectionCtrl = new Rallato.Controls.SurfacePaintSelection();
      this.OkBtn = new Infragistics.Win.Misc.UltraButton();
      this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
      this.ProcInfoGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
      this.ToothNumLabel = new System.Windows.Forms.Label();
      this.SurfaceStringTextBox = new System.Windows.Forms.Label();
      this.DateLabel = new System.Windows.Forms.Label();
      this.ToothNumTextBox = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.ProcInfoGroupBox)).BeginInit();
      this.ProcInfoGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // SurfPaintSelectionCtrl
      // 
      this.SurfPaintSelectionCtrl.Location = new System.Drawing.Point(8, 72);
      this.SurfPaintSelectionCtrl.Name = "SurfPaintSelectionCtrl";
      this.SurfPaintSelectionCtrl.PitsSelectionEnabled = true;
      this.SurfPaintSelectionCtrl.Size = new System.Drawing.Size(232, 184);
      this.SurfPaintSelectionCtrl.SurfacePaintFlags = 0;
      this.SurfPaintSelectionCtrl.TabIndex = 0;
      // 
      // OkBtn
      // 
      this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OkBtn.Location = new System.Drawing.Point(88, 264);
      this.OkBtn.Name = "OkBtn";
      this.OkBtn.TabIndex = 1;
      this.OkBtn.Text = "OK";
      // 
      // CancelBtn
      // 
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(165, 264);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 1;
      this.CancelBtn.Text = "Cancel";
      // 
      // ProcInfoGroupBox
      // 
      this.ProcInfoGroupBox.Controls.Add(this.ToothNumLabel);
      this.ProcInfoGroupBox.Controls.Add(this.SurfaceStringTextBox);
      this.ProcInfoGroupBox.Controls.Add(this.DateLabel);
      this.ProcInfoGroupBox.Controls.Add(this.ToothNumTextBox);
      this.ProcInfoGroupBox.Location = new System.Drawing.Point(8, 8);
      this.ProcInfoGroupBox.Name = "ProcInfoGroupBox";
      this.ProcInfoGroupBox.Size = new System.Drawing.Size(232, 56);
      this.ProcInfoGroupBox.SupportThemes = false;
      this.ProcInfoGroupBox.TabIndex = 2;
      this.ProcInfoGroupBox.Text = "Procedure Information";
      // 
      // ToothNumLabel
      // 
      this.ToothNumLabel.Location = new System.Drawing.Point(8, 24);
      this.ToothNumLabel.Name = "ToothNumLabel";
      this.ToothNumLabel.Size = new System.Drawing.Size(32, 16);
      this.ToothNumLabel.TabIndex = 0;
      this.ToothNumLabel.Text = "Th#";
      // 
      // SurfaceStringTextBox
      // 
      this.SurfaceStringTextBox.Location = new System.Drawing.Point(72, 24);
      this.SurfaceStringTextBox.Name = "SurfaceStringTextBox";
      this.SurfaceStringTextBox.Size = new System.Drawing.Size(64, 16);
      this.SurfaceStringTextBox.TabIndex = 0;
      this.SurfaceStringTextBox.Text = "MODLF";
      this.SurfaceStringTextBox.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // DateLabel
      // 
      this.DateLabel.Location = new System.Drawing.Point(144, 24);
      this.DateLabel.Name = "DateLabel";
      this.DateLabel.Size = new System.Drawing.Size(80, 16);
      this.DateLabel.TabIndex = 0;
      this.DateLabel.Text = "99/99/9999";
      this.DateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // ToothNumTextBox
      // 
      this.ToothNumTextBox.Location = new System.Drawing.Point(40, 24);
      this.ToothNumTextBox.Name = "ToothNumTextBox";
      this.ToothNumTextBox.Size = new System.Drawing.Size(24, 16);
      this.ToothNumTextBox.TabIndex = 0;
      this.ToothNumTextBox.Text = "2";
      // 
      // EditSurfPaintForm
      // 
      this.AcceptButton = this.OkBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(248, 294);
      this.ControlBox = false;
      this.Controls.Add(this.ProcInfoGroupBox);
      this.Controls.Add(this.OkBtn);
      this.Controls.Add(this.SurfPaintSelectionCtrl);
      this.Controls.Add(this.CancelBtn);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "EditSurfPaintForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Edit Surface Painting";
      ((System.ComponentModel.ISupportInitialize)(this.ProcInfoGroupBox)).EndInit();
      this.ProcInfoGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
