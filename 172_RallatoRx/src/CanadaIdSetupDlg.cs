/*
 * Lets a user pick how a patient is identified on prescriptions: either their stored driver's
 * licence number or an ID type chosen from a list plus a typed number. The constructor loads the
 * patient record and copies its licence, ID and ID type into fields. The Load handler and the
 * checkbox handler use those fields to set up the controls. OK copies the on-screen choice back
 * onto the same record and saves it with DbUpdate. Cancel closes without saving, so nothing
 * assigned to the record reaches the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Persist;
using Rallato.SettingsEngine;
using Rallato.Shared;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Rallato.Rx.Forms;
using Rallato.PORep.Rx;
using Rallato.POAssist;


namespace Rallato.Rx
{
  public class CanadaIdSetupDlg : System.Windows.Forms.Form
  {
    /// <summary>
    /// Patient id passed in by the caller; used once to load the record.
    /// </summary>
    private int _specificPatId;

    /// <summary>
    /// Loaded in the constructor and kept so that OK can write to it and save it.
    /// </summary>
    private Rallato.POAssist.Patient _patRecord;

    /// <summary>
    /// The ID fields hold the values as loaded, so toggling the checkbox can restore what the
    /// record held before.
    /// </summary>
    private string _identificationNumber;
    private string _driversLicenseNumber;
    private Rallato.Common.Patient.EPrescriptionType _identificationNumberType;

    private IContainer components;
    private System.Windows.Forms.Label IdentificationLabel;
    private System.Windows.Forms.CheckBox DriverLicenseCheckBox;
    private System.Windows.Forms.Label IdentificationTypeLabel;
    private System.Windows.Forms.ComboBox IdentificationTypeComboBox;
    private System.Windows.Forms.Label IdentificationNumberLabel;
    private System.Windows.Forms.Button OKbut;
    private System.Windows.Forms.Button cancelBtn;
    private System.Windows.Forms.TextBox IdentificationNumberTextBox;

    public CanadaIdSetupDlg( int PatId )
    {
      _specificPatId = PatId;
      // The record is loaded before InitializeComponent, so the fields are already set when the
      // Load event reads them.
      _patRecord = new Rallato.POAssist.Patient( _specificPatId );

      _driversLicenseNumber = _patRecord.DriversLicense;
      _identificationNumber = _patRecord.CanadaRxId;
      _identificationNumberType = _patRecord.CanadaRxIdType;

      InitializeComponent();
    }

    #region OK and Cancel Button Event Handlers

    private void cancelBtn_Click( object sender, System.EventArgs e )
    {
      Close();
    }

    private void OKbut_Click( object sender, System.EventArgs e )
    {
      // When the box is checked the text box is disabled and shows the licence number, so that
      // text is what gets stored as the ID.
      if ( DriverLicenseCheckBox.Checked )
      {
        //They checked the Driver's License option
        _identificationNumber = IdentificationNumberTextBox.Text;
        _patRecord.CanadaRxId = _identificationNumber;
        _patRecord.CanadaRxIdType = Rallato.Common.Patient.EPrescriptionType.DriversLicense;
      }
      else
      {
        _identificationNumber = IdentificationNumberTextBox.Text;
        // Combo position maps to the enum value plus one: with index 2 selected, the stored type
        // is 3. SelectedIndex -1 (nothing chosen) gives 0.
        _identificationNumberType = (Rallato.Common.Patient.EPrescriptionType)( ( short )IdentificationTypeComboBox.SelectedIndex + 1 );
        _patRecord.CanadaRxId = _identificationNumber;
        _patRecord.CanadaRxIdType = _identificationNumberType;
      }

      // Save happens only here; Cancel skips it.
      _patRecord.DbUpdate();
      this.Close();
    }

    #endregion

    #region Parse Methods

    private void LoadIdentificationTypes()
    {
      // Each description is added in the order LoadAll returns it, and the item positions are what
      // the plus-one/minus-one mapping relies on.
      List<DefRxPrescriptionIDRecord> identificationTypes = ( List<DefRxPrescriptionIDRecord> )DefRxPrescriptionIDRecord.LoadAll();

      foreach ( DefRxPrescriptionIDRecord identificationType in identificationTypes )
        IdentificationTypeComboBox.Items.Add( identificationType.Description );
    }

    #endregion

    #region Render Methods

    /// <summary>
    /// Types must be loaded before SelectedIndex is set below, or the index would be out of range.
    /// </summary>
    private void CanadaIdSetupDlg_Load( object sender, System.EventArgs e )
    {
      LoadIdentificationTypes();

      if ( _identificationNumberType == Rallato.Common.Patient.EPrescriptionType.DriversLicense )
      {
        IdentificationTypeComboBox.Enabled = false;
        IdentificationNumberTextBox.Enabled = false;
        IdentificationTypeLabel.Enabled = false;
        IdentificationNumberLabel.Enabled = false;
        // Setting Checked raises CheckedChanged, which repeats the same control state.
        DriverLicenseCheckBox.Checked = true;

        IdentificationNumberTextBox.Text = _driversLicenseNumber;
      }
      else
      {
        IdentificationTypeComboBox.Enabled = true;
        IdentificationNumberTextBox.Enabled = true;
        IdentificationTypeLabel.Enabled = true;
        IdentificationNumberLabel.Enabled = true;
        DriverLicenseCheckBox.Checked = false;

        IdentificationNumberTextBox.Text = _identificationNumber;
        // Inverse of the mapping in OKbut_Click: stored type 3 selects index 2.
        IdentificationTypeComboBox.SelectedIndex = ( int )_identificationNumberType - 1;
      }
    }
    #endregion

    private void DriverLicenseCheckBox_CheckedChanged( object sender, EventArgs e )
    {
      // Disables the type and number inputs while the licence option is on and shows the licence
      // number; unchecking re-enables them and restores the stored ID.
      if ( DriverLicenseCheckBox.Checked )
      {
        IdentificationTypeComboBox.Enabled = false;
        IdentificationNumberTextBox.Enabled = false;
        IdentificationTypeLabel.Enabled = false;
        IdentificationNumberLabel.Enabled = false;
        DriverLicenseCheckBox.Checked = true;

        IdentificationNumberTextBox.Text = _driversLicenseNumber;
      }
      else
      {
        IdentificationTypeComboBox.Enabled = true;
        IdentificationNumberTextBox.Enabled = true;
        IdentificationTypeLabel.Enabled = true;
        IdentificationNumberLabel.Enabled = true;
        DriverLicenseCheckBox.Checked = false;

        IdentificationNumberTextBox.Text = _identificationNumber;
        if ( _identificationNumberType == Rallato.Common.Patient.EPrescriptionType.DriversLicense )
          IdentificationTypeComboBox.SelectedIndex = ( int )_identificationNumberType;
        else
          IdentificationTypeComboBox.SelectedIndex = ( int )_identificationNumberType - 1;
      }
    }

    #region Designer Code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.IdentificationLabel = new System.Windows.Forms.Label();
      this.DriverLicenseCheckBox = new System.Windows.Forms.CheckBox();
      this.IdentificationTypeLabel = new System.Windows.Forms.Label();
      this.IdentificationTypeComboBox = new System.Windows.Forms.ComboBox();
      this.IdentificationNumberLabel = new System.Windows.Forms.Label();
      this.OKbut = new System.Windows.Forms.Button();
      this.cancelBtn = new System.Windows.Forms.Button();
      this.IdentificationNumberTextBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // IdentificationLabel
      // 
      this.IdentificationLabel.AutoSize = true;
      this.IdentificationLabel.Location = new System.Drawing.Point( 12, 9 );
      this.IdentificationLabel.Name = "IdentificationLabel";
      this.IdentificationLabel.Size = new System.Drawing.Size( 297, 13 );
      this.IdentificationLabel.TabIndex = 0;
      this.IdentificationLabel.Text = "Please select the type of identification to use for prescriptions:";
      // 
      // DriverLicenseCheckBox
      // 
      this.DriverLicenseCheckBox.AutoSize = true;
      this.DriverLicenseCheckBox.Location = new System.Drawing.Point( 15, 38 );
      this.DriverLicenseCheckBox.Name = "DriverLicenseCheckBox";
      this.DriverLicenseCheckBox.Size = new System.Drawing.Size( 133, 17 );
      this.DriverLicenseCheckBox.TabIndex = 1;
      this.DriverLicenseCheckBox.Text = "Use Driver\'s License #";
      this.DriverLicenseCheckBox.UseVisualStyleBackColor = true;
      this.DriverLicenseCheckBox.CheckedChanged += new System.EventHandler( this.DriverLicenseCheckBox_CheckedChanged );
      // 
      // IdentificationTypeLabel
      // 
      this.IdentificationTypeLabel.AutoSize = true;
      this.IdentificationTypeLabel.Location = new System.Drawing.Point( 12, 72 );
      this.IdentificationTypeLabel.Name = "IdentificationTypeLabel";
      this.IdentificationTypeLabel.Size = new System.Drawing.Size( 97, 13 );
      this.IdentificationTypeLabel.TabIndex = 2;
      this.IdentificationTypeLabel.Text = "Identification Type:";
      // 
      // IdentificationTypeComboBox
      // 
      this.IdentificationTypeComboBox.FormattingEnabled = true;
      this.IdentificationTypeComboBox.Location = new System.Drawing.Point( 15, 88 );
      this.IdentificationTypeComboBox.MaxDropDownItems = 9;
      this.IdentificationTypeComboBox.MaxLength = 50;
      this.IdentificationTypeComboBox.Name = "IdentificationTypeComboBox";
      this.IdentificationTypeComboBox.Size = new System.Drawing.Size( 371, 21 );
      this.IdentificationTypeComboBox.TabIndex = 3;
      // 
      // IdentificationNumberLabel
      // 
      this.IdentificationNumberLabel.AutoSize = true;
      this.IdentificationNumberLabel.Location = new System.Drawing.Point( 12, 125 );
      this.IdentificationNumberLabel.Name = "IdentificationNumberLabel";
      this.IdentificationNumberLabel.Size = new System.Drawing.Size( 110, 13 );
      this.IdentificationNumberLabel.TabIndex = 4;
      this.IdentificationNumberLabel.Text = "Identification Number:";
      // 
      // OKbut
      // 
      this.OKbut.Location = new System.Drawing.Point( 115, 177 );
      this.OKbut.Name = "OKbut";
      this.OKbut.Size = new System.Drawing.Size( 75, 23 );
      this.OKbut.TabIndex = 5;
      this.OKbut.Text = "OK";
      this.OKbut.UseVisualStyleBackColor = true;
      this.OKbut.Click += new System.EventHandler( this.OKbut_Click );
      // 
      // cancelBtn
      // 
      this.cancelBtn.Location = new System.Drawing.Point( 224, 177 );
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.Size = new System.Drawing.Size( 75, 23 );
      this.cancelBtn.TabIndex = 6;
      this.cancelBtn.Text = "Cancel";
      this.cancelBtn.UseVisualStyleBackColor = true;
      this.cancelBtn.Click += new System.EventHandler( this.cancelBtn_Click );
      // 
      // IdentificationNumberTextBox
      // 
      this.IdentificationNumberTextBox.Location = new System.Drawing.Point( 15, 141 );
      this.IdentificationNumberTextBox.MaxLength = 24;
      this.IdentificationNumberTextBox.Name = "IdentificationNumberTextBox";
      this.IdentificationNumberTextBox.Size = new System.Drawing.Size( 371, 20 );
      this.IdentificationNumberTextBox.TabIndex = 7;
      // 
      // CanadaIdSetupDlg
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size( 398, 209 );
      this.Controls.Add( this.IdentificationNumberTextBox );
      this.Controls.Add( this.cancelBtn );
      this.Controls.Add( this.OKbut );
      this.Controls.Add( this.IdentificationNumberLabel );
      this.Controls.Add( this.IdentificationTypeComboBox );
      this.Controls.Add( this.IdentificationTypeLabel );
      this.Controls.Add( this.DriverLicenseCheckBox );
      this.Controls.Add( this.IdentificationLabel );
      this.Name = "CanadaIdSetupDlg";
      this.ShowIcon = false;
      this.Text = "Prescription Identification Setup";
      this.Load += new System.EventHandler( this.CanadaIdSetupDlg_Load );
      this.ResumeLayout( false );
      this.PerformLayout();

    }
    #endregion
  }
}
