/*
 * Lists the saved prescription templates in a sortable grid and lets the user create, edit or
 * delete them through PatPrescription.Launch or open print setup. After any successful change, the
 * grid is cleared, Edit and Delete are disabled, and the Load handler is re-run to reload and
 * re-sort. Double-clicking a row is turned into the same edit path as the Edit button. Window
 * layout is restored from the "RxSetup" user setting file on every load and written back when
 * Close is clicked, through the ISettingEngineAware members.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Controls.Welvavel;
using Rallato.SettingsEngine;
using Rallato.Persist;
using Rallato.Shared;
using Rallato.PORep;
using Rallato.Rx.Forms;
using Rallato.PORep.Rx;
using Rallato.Common.Tracker;


namespace Rallato.Rx
{
  /// <summary>
  /// The main dialog used to manage the collection of prescriptions templates.
  /// </summary>
  public class PrescriptionSetupDlg : System.Windows.Forms.Form, ISettingEngineAware
  {
    private IContainer components;
    private Button NewBtn;
    private Button EditBtn;
    private Button DeleteBtn;
    private Button PrintSetupBtn;
    private Button CloseBtn;
    private WelvavelControl welvavelControl1;
    private OLVColumn olvColumn2;
    private OLVColumn olvColumn3;
    private OLVColumn olvColumn4;

    public PrescriptionSetupDlg()
    {
      InitializeComponent();
      // A double-click raises CellEditStarting, which cancels the in-place edit and opens the edit
      // dialog instead.
      welvavelControl1.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
    }

    #region Click events
    private void CloseBtn_Click( object sender, System.EventArgs e )
    {
      // Settings are saved only on this button; closing the window another way skips it.
      Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile( this, "RxSetup", ESettingFileType.User, "" );
      Close();
    }

    private void NewBtn_Click( object sender, EventArgs e )
    {
      if ( PatPrescription.Launch( null, 0, PatPrescription.DlgType.NewRx ) == System.Windows.Forms.DialogResult.OK )
      {
        // The list is cleared because the Load handler only adds objects. The buttons are disabled
        // because the selection is gone.
        welvavelControl1.ClearObjects();
        DeleteBtn.Enabled = false;
        EditBtn.Enabled = false;
        this.PrescriptionSetupDlg_Load( sender, e );
      }
    }

    private void EditBtn_Click( object sender, EventArgs e )
    {
      //In order to refactor the code to work like other list dialogs, the edit has to mimic a cancellable cell edit event.
      EditRx( sender, e );
    }

    void EditRx( object sender, System.EventArgs e )
    {
      if ( PatPrescription.Launch(
        ( RxRecord )welvavelControl1.SelectedObject,
        0,
        PatPrescription.DlgType.EditRx ) == DialogResult.OK )
      {
        welvavelControl1.ClearObjects();
        DeleteBtn.Enabled = false;
        EditBtn.Enabled = false;
        this.PrescriptionSetupDlg_Load( sender, e );
      }
    }

    private void DeleteBtn_Click( object sender, EventArgs e )
    {
      // The template is deleted only after the user confirms with OK.
      if ( MessageBox.Show( this, "You are about to delete a prescription template.", "Pelnero Dental Systems", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) == DialogResult.OK )
      {
        RxRecord r = ( RxRecord )welvavelControl1.SelectedObject;
        r.Delete( null );
        welvavelControl1.ClearObjects();
        DeleteBtn.Enabled = false;
        EditBtn.Enabled = false;
        this.PrescriptionSetupDlg_Load( sender, e );
      }

    }

    private void PrintSetupBtn_Click( object sender, EventArgs e )
    {
      PrintSetupDlg dlg = new PrintSetupDlg();
      dlg.ShowDialog();
    }

    #endregion

    #region Render

    /// <summary>
    /// Reused as the refresh routine, so each refresh also logs the tracking event and re-applies
    /// saved settings.
    /// </summary>
    private void PrescriptionSetupDlg_Load( object sender, System.EventArgs e )
    {
      EntityCollection<RxRecord> prescriptions = RxRecord.LoadAllTemplates();
      welvavelControl1.AddObjects( prescriptions );
      // Sorts by olvColumn3, the Description column.
      welvavelControl1.Sort( olvColumn3, SortOrder.Ascending );
      Tracker.TrackEvent( "Open.Rx.Setup", System.Diagnostics.Process.GetCurrentProcess().ProcessName );
      Rallato.SettingsEngine.SettingsEngine.ApplySettingFile( this, "RxSetup", ESettingFileType.User, "" );
    }

    #endregion

    #region Welvavel control events
    private void welvavelControl1_SelectionChanged( object sender, System.EventArgs e )
    {
      // SelectedIndex is -1 when no row is selected, so both buttons turn off.
      EditBtn.Enabled = welvavelControl1.SelectedIndex > -1;
      DeleteBtn.Enabled = welvavelControl1.SelectedIndex > -1;
    }

    private void welvavelControl1_CellEditStarting( object sender, Rallato.Controls.Welvavel.CellEditEventArgs e )
    {
      // The exact-type test excludes subclasses of CellEditEventArgs.
      if ( e.GetType() == typeof( Rallato.Controls.Welvavel.CellEditEventArgs ) )
      {
        // Cancelling stops the grid's inline editor; the full edit dialog handles the change
        // instead.
        e.Cancel = true;
        EditRx( sender, e );
      }
    }
    #endregion

    #region Settings Engine aware members

    /// <summary>
    /// Returns the current settings in a SettingsArray object
    /// </summary>
    /// <returns>Settings of this form in SettingsArray object</returns>
    public SettingsArray GetSaveSettings()
    {
      SettingsArray current = new SettingsArray();
      // Form geometry captured here is what GenerateSettingFile writes under "RxSetup".
      current.AddFormInfo( this, true, false );
      return current;
    }

    /// <summary>
    /// Applies the saved settings for this form to this form
    /// </summary>
    /// <param name="info">A SettingInfo object representing the information about the settings</param>
    /// <param name="settings">The actual saved settings as a SettingsArray object</param>
    public void ApplySavedSettings( SettingInfo info, SettingsArray settings )
    {
      settings.ApplyFormInfo( this );
    }

    #endregion

    #region Designer Code
    protected override void Dispose( bool disposing )
    {
      if ( disposing )
      {
        if ( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// CloseBtn is both AcceptButton and CancelButton, so Enter and Escape both run CloseBtn_Click
    /// and save settings.
    /// </summary>
    private void InitializeComponent()
    {
      this.NewBtn = new System.Windows.Forms.Button();
      this.EditBtn = new System.Windows.Forms.Button();
      this.DeleteBtn = new System.Windows.Forms.Button();
      this.PrintSetupBtn = new System.Windows.Forms.Button();
      this.CloseBtn = new System.Windows.Forms.Button();
      this.welvavelControl1 = new Rallato.Controls.Welvavel.WelvavelControl();
      this.olvColumn2 = new Rallato.Controls.Welvavel.OLVColumn();
      this.olvColumn3 = new Rallato.Controls.Welvavel.OLVColumn();
      this.olvColumn4 = new Rallato.Controls.Welvavel.OLVColumn();
      ( ( System.ComponentModel.ISupportInitialize )( welvavelControl1 ) ).BeginInit();
      this.SuspendLayout();
      // 
      // NewBtn
      // 
      this.NewBtn.Anchor = ( ( System.Windows.Forms.AnchorStyles )( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) );
      this.NewBtn.Location = new System.Drawing.Point( 12, 231 );
      this.NewBtn.Name = "NewBtn";
      this.NewBtn.Size = new System.Drawing.Size( 75, 23 );
      this.NewBtn.TabIndex = 1;
      this.NewBtn.Text = "&New";
      this.NewBtn.UseVisualStyleBackColor = true;
      this.NewBtn.Click += new System.EventHandler( this.NewBtn_Click );
      // 
      // EditBtn
      // 
      this.EditBtn.Anchor = ( ( System.Windows.Forms.AnchorStyles )( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) );
      this.EditBtn.Enabled = false;
      this.EditBtn.Location = new System.Drawing.Point( 93, 231 );
      this.EditBtn.Name = "EditBtn";
      this.EditBtn.Size = new System.Drawing.Size( 75, 23 );
      this.EditBtn.TabIndex = 2;
      this.EditBtn.Text = "&Edit";
      this.EditBtn.UseVisualStyleBackColor = true;
      this.EditBtn.Click += new System.EventHandler( this.EditBtn_Click );
      // 
      // DeleteBtn
      // 
      this.DeleteBtn.Anchor = ( ( System.Windows.Forms.AnchorStyles )( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) );
      this.DeleteBtn.Enabled = false;
      this.DeleteBtn.Location = new System.Drawing.Point( 174, 231 );
      this.DeleteBtn.Name = "DeleteBtn";
      this.DeleteBtn.Size = new System.Drawing.Size( 75, 23 );
      this.DeleteBtn.TabIndex = 3;
      this.DeleteBtn.Text = "&Delete";
      this.DeleteBtn.UseVisualStyleBackColor = true;
      this.DeleteBtn.Click += new System.EventHandler( this.DeleteBtn_Click );
      // 
      // PrintSetupBtn
      // 
      this.PrintSetupBtn.Anchor = ( ( System.Windows.Forms.AnchorStyles )( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) );
      this.PrintSetupBtn.Location = new System.Drawing.Point( 255, 231 );
      this.PrintSetupBtn.Name = "PrintSetupBtn";
      this.PrintSetupBtn.Size = new System.Drawing.Size( 75, 23 );
      this.PrintSetupBtn.TabIndex = 4;
      this.PrintSetupBtn.Text = "&Print Setup";
      this.PrintSetupBtn.UseVisualStyleBackColor = true;
      this.PrintSetupBtn.Click += new System.EventHandler( this.PrintSetupBtn_Click );
      // 
      // CloseBtn
      // 
      this.CloseBtn.Anchor = ( ( System.Windows.Forms.AnchorStyles )( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) );
      this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CloseBtn.Location = new System.Drawing.Point( 336, 231 );
      this.CloseBtn.Name = "CloseBtn";
      this.CloseBtn.Size = new System.Drawing.Size( 75, 23 );
      this.CloseBtn.TabIndex = 5;
      this.CloseBtn.Text = "Close";
      this.CloseBtn.UseVisualStyleBackColor = true;
      this.CloseBtn.Click += new System.EventHandler( this.CloseBtn_Click );
      // 
      // welvavelControl1
      // 
      this.welvavelControl1.AllColumns.Add( this.olvColumn2 );
      this.welvavelControl1.AllColumns.Add( this.olvColumn3 );
      this.welvavelControl1.AllColumns.Add( this.olvColumn4 );
      this.welvavelControl1.AlternateRowBackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 238 ) ) ) ), ( ( int )( ( ( byte )( 248 ) ) ) ), ( ( int )( ( ( byte )( 249 ) ) ) ) );
      this.welvavelControl1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                  | System.Windows.Forms.AnchorStyles.Left )
                  | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.welvavelControl1.CellEditEnterChangesRows = true;
      this.welvavelControl1.CheckBoxes = false;
      this.welvavelControl1.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn2,
            this.olvColumn3,
            this.olvColumn4} );
      this.welvavelControl1.FullRowSelect = true;
      this.welvavelControl1.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
      this.welvavelControl1.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
      this.welvavelControl1.Location = new System.Drawing.Point( 12, 13 );
      this.welvavelControl1.MultiRowSelect = false;
      this.welvavelControl1.Name = "welvavelControl1";
      this.welvavelControl1.ShowGroups = false;
      this.welvavelControl1.Size = new System.Drawing.Size( 399, 212 );
      this.welvavelControl1.TabIndex = 6;
      this.welvavelControl1.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
      this.welvavelControl1.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
      this.welvavelControl1.UseAlternatingBackColors = true;
      this.welvavelControl1.UseCustomSelectionColors = true;
      this.welvavelControl1.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler( this.welvavelControl1_CellEditStarting );
      this.welvavelControl1.SelectionChanged += new System.EventHandler( this.welvavelControl1_SelectionChanged );
      // 
      // olvColumn2
      // 
      this.olvColumn2.AspectName = "CreatedDate";
      this.olvColumn2.AspectToStringFormat = "{0:d}";
      this.olvColumn2.CellPadding = null;
      this.olvColumn2.MinimumWidth = 3;
      this.olvColumn2.Text = "Date";
      this.olvColumn2.Width = 70;
      // 
      // olvColumn3
      // 
      this.olvColumn3.AspectName = "Description";
      this.olvColumn3.CellPadding = null;
      this.olvColumn3.FillsFreeSpace = true;
      this.olvColumn3.MinimumWidth = 3;
      this.olvColumn3.Text = "Description";
      this.olvColumn3.Width = 162;
      // 
      // olvColumn4
      // 
      this.olvColumn4.AspectName = "DrugName";
      this.olvColumn4.CellPadding = null;
      this.olvColumn4.FillsFreeSpace = true;
      this.olvColumn4.MinimumWidth = 3;
      this.olvColumn4.Text = "Drug Name";
      this.olvColumn4.Width = 162;
      // 
      // PrescriptionSetupDlg
      // 
      this.AcceptButton = this.CloseBtn;
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.CloseBtn;
      this.ClientSize = new System.Drawing.Size( 418, 261 );
      this.Controls.Add( this.welvavelControl1 );
      this.Controls.Add( this.CloseBtn );
      this.Controls.Add( this.PrintSetupBtn );
      this.Controls.Add( this.DeleteBtn );
      this.Controls.Add( this.EditBtn );
      this.Controls.Add( this.NewBtn );
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size( 434, 299 );
      this.Name = "PrescriptionSetupDlg";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Prescriptions Setup";
      this.Load += new System.EventHandler( this.PrescriptionSetupDlg_Load );
      ( ( System.ComponentModel.ISupportInitialize )( welvavelControl1 ) ).EndInit();
      this.ResumeLayout( false );

    }
    #endregion
  }
}
