/*
 * A modal WinForms dialog that lets a user review a patient's name, address and phone fields
 * before importing changes. Each field shows three values: the stored patient value as a secondary
 * label, the original web record as initial text, and the updated web record as editable text. The
 * constructor builds the controls first and then fills them. After the dialog closes, the caller
 * reads DialogResult (OK from the OK button or Enter, Abort from the Cancel button or Escape) and
 * calls GetDialogChanges to copy edited values into the update record. Phone boxes are reformatted
 * when focus leaves them, and the zip button can rewrite city, state and zip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.POAssist;
using Rallato.Shared.Nondb;

namespace Rallato.BridaTo.BraroTix
{
    /// <summary>
    /// The dialog fills its controls only from the three objects passed to the constructor, and
    /// hands edits back only through GetDialogChanges.
    /// </summary>
    public class PatientInformationDialog : System.Windows.Forms.Form
    {
	// Instance Variables
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Each ChangeBox holds one field. This class sets its SecondaryLabel, InitialText and
        /// TextBoxValue, and reads back TextBoxValue and TextHadBeenModified.
        /// </summary>
        private Rallato.CustomControl.ChangeBox.ChangeBox changePref;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeTitle;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeMI;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeFirstName;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeLastName;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeEmail;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeZip;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeState;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeCity;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeStreet2;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeStreet;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Nothing here ever assigns this container, so it stays null and the check in Dispose
		/// skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeOtherPhone;
        private Rallato.CustomControl.ChangeBox.ChangeBox changePagerPhone;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeExtPhone;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeWorkPhone;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeFaxPhone;
        private Rallato.CustomControl.ChangeBox.ChangeBox changeHomePhone;
        /// <summary>
        /// Sits beside the zip box and opens the zip code lookup, which is the only way this dialog
        /// changes the read-only city and state boxes.
        /// </summary>
        private System.Windows.Forms.Button zipChevron;

        //-------------------------------------------------------------------

        public PatientInformationDialog(
            Patient                 patient,
            WebupdateRecord     orginalRec,
            WebupdateRecord     updateRec
        ) {
            // InitializeComponent must run first because it creates every ChangeBox. Filling the
            // boxes before that would dereference null fields.
            InitializeComponent();
            InitializeChangeBoxes(patient, orginalRec, updateRec);
        }

        //-------------------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not when called from a
            // finalizer; the base form still runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //-------------------------------------------------------------------

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources =
                new System.Resources.ResourceManager
                    (typeof(PatientInformationDialog));

            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.changePref = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeTitle = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeMI = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeFirstName = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeLastName = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.changeEmail = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeZip = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeState = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeCity = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeStreet2 = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeStreet = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.changeOtherPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changePagerPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeExtPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeWorkPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeFaxPhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.changeHomePhone = new Rallato.CustomControl.ChangeBox.ChangeBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.zipChevron = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.changePref);
            this.groupBox1.Controls.Add(this.changeTitle);
            this.groupBox1.Controls.Add(this.changeMI);
            this.groupBox1.Controls.Add(this.changeFirstName);
            this.groupBox1.Controls.Add(this.changeLastName);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(264, 104);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "&Name";
            //
            // changePref
            //
            this.changePref.ChangedLabelColor = System.Drawing.Color.Red;
            this.changePref.DescriptionLabel = "Pref.";
            this.changePref.InitialText = "";
            this.changePref.LabelControl = null;
            this.changePref.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changePref.Location = new System.Drawing.Point(152, 56);
            this.changePref.MaxLength = 15;
            this.changePref.Name = "changePref";
            this.changePref.ReadOnly = false;
            this.changePref.SecondaryLabel = "";
            this.changePref.Size = new System.Drawing.Size(104, 40);
            this.changePref.TabIndex = 4;
            this.changePref.TextBoxValue = "";
            //
            // changeTitle
            //
            this.changeTitle.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeTitle.DescriptionLabel = "Title";
            this.changeTitle.InitialText = "";
            this.changeTitle.LabelControl = null;
            this.changeTitle.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeTitle.Location = new System.Drawing.Point(64, 56);
            this.changeTitle.MaxLength = 9;
            this.changeTitle.Name = "changeTitle";
            this.changeTitle.ReadOnly = false;
            this.changeTitle.SecondaryLabel = "";
            this.changeTitle.Size = new System.Drawing.Size(88, 40);
            this.changeTitle.TabIndex = 3;
            this.changeTitle.TextBoxValue = "";
            //
            // changeMI
            //
            this.changeMI.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeMI.DescriptionLabel = "MI";
            this.changeMI.InitialText = "";
            this.changeMI.LabelControl = null;
            this.changeMI.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeMI.Location = new System.Drawing.Point(8, 56);
            this.changeMI.MaxLength = 1;
            this.changeMI.Name = "changeMI";
            this.changeMI.ReadOnly = false;
            this.changeMI.SecondaryLabel = "";
            this.changeMI.Size = new System.Drawing.Size(56, 40);
            this.changeMI.TabIndex = 2;
            this.changeMI.TextBoxValue = "";
            //
            // changeFirstName
            //
            this.changeFirstName.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeFirstName.DescriptionLabel = "First";
            this.changeFirstName.InitialText = "";
            this.changeFirstName.LabelControl = null;
            this.changeFirstName.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeFirstName.Location = new System.Drawing.Point(152, 16);
            this.changeFirstName.MaxLength = 15;
            this.changeFirstName.Name = "changeFirstName";
            this.changeFirstName.ReadOnly = false;
            this.changeFirstName.SecondaryLabel = "";
            this.changeFirstName.Size = new System.Drawing.Size(104, 40);
            this.changeFirstName.TabIndex = 1;
            this.changeFirstName.TextBoxValue = "";
            //
            // changeLastName
            //
            this.changeLastName.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeLastName.DescriptionLabel = "Last";
            this.changeLastName.InitialText = "";
            this.changeLastName.LabelControl = null;
            this.changeLastName.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeLastName.Location = new System.Drawing.Point(8, 16);
            this.changeLastName.MaxLength = 20;
            this.changeLastName.Name = "changeLastName";
            this.changeLastName.ReadOnly = false;
            this.changeLastName.SecondaryLabel = "";
            this.changeLastName.Size = new System.Drawing.Size(144, 40);
            this.changeLastName.TabIndex = 0;
            this.changeLastName.TextBoxValue = "";
            //
            // groupBox2
            //
			this.groupBox2.Controls.Add(this.zipChevron);
            this.groupBox2.Controls.Add(this.changeEmail);
            this.groupBox2.Controls.Add(this.changeZip);
            this.groupBox2.Controls.Add(this.changeState);
            this.groupBox2.Controls.Add(this.changeCity);
            this.groupBox2.Controls.Add(this.changeStreet2);
            this.groupBox2.Controls.Add(this.changeStreet);
            this.groupBox2.Location = new System.Drawing.Point(280, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(264, 224);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "A&ddress";
            //
            // changeEmail
            //
            this.changeEmail.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeEmail.DescriptionLabel = "E-Mail";
            this.changeEmail.InitialText = "";
            this.changeEmail.LabelControl = null;
            this.changeEmail.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeEmail.Location = new System.Drawing.Point(8, 176);
            this.changeEmail.MaxLength = 79;
            this.changeEmail.Name = "changeEmail";
            this.changeEmail.ReadOnly = false;
            this.changeEmail.SecondaryLabel = "";
            this.changeEmail.Size = new System.Drawing.Size(248, 40);
            this.changeEmail.TabIndex = 5;
            this.changeEmail.TextBoxValue = "";
            //
            // changeZip
            //
            this.changeZip.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeZip.DescriptionLabel = "Zip";
            this.changeZip.InitialText = "";
            this.changeZip.LabelControl = null;
            this.changeZip.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeZip.Location = new System.Drawing.Point(8, 136);
            this.changeZip.MaxLength = 11;
            this.changeZip.Name = "changeZip";
            this.changeZip.ReadOnly = false;
            this.changeZip.SecondaryLabel = "";
            this.changeZip.Size = new System.Drawing.Size(112, 40);
            this.changeZip.TabIndex = 4;
            this.changeZip.TextBoxValue = "";
            //
            // changeState
            //
            this.changeState.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeState.DescriptionLabel = "ST";
            this.changeState.InitialText = "";
            this.changeState.LabelControl = null;
            this.changeState.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeState.Location = new System.Drawing.Point(208, 96);
            this.changeState.MaxLength = 2;
            this.changeState.Name = "changeState";
            this.changeState.ReadOnly = true;
            this.changeState.SecondaryLabel = "";
            this.changeState.Size = new System.Drawing.Size(48, 40);
            this.changeState.TabIndex = 3;
            this.changeState.TextBoxValue = "";
            //
            // changeCity
            //
            this.changeCity.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeCity.DescriptionLabel = "City";
            this.changeCity.InitialText = "";
            this.changeCity.LabelControl = null;
            this.changeCity.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeCity.Location = new System.Drawing.Point(8, 96);
            this.changeCity.MaxLength = 25;
            this.changeCity.Name = "changeCity";
            this.changeCity.ReadOnly = true;
            this.changeCity.SecondaryLabel = "";
            this.changeCity.Size = new System.Drawing.Size(200, 40);
            this.changeCity.TabIndex = 2;
            this.changeCity.TextBoxValue = "";
            //
            // changeStreet2
            //
            this.changeStreet2.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeStreet2.DescriptionLabel = "";
            this.changeStreet2.InitialText = "";
            this.changeStreet2.LabelControl = null;
            this.changeStreet2.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeStreet2.Location = new System.Drawing.Point(8, 56);
            this.changeStreet2.MaxLength = 30;
            this.changeStreet2.Name = "changeStreet2";
            this.changeStreet2.ReadOnly = false;
            this.changeStreet2.SecondaryLabel = "";
            this.changeStreet2.Size = new System.Drawing.Size(248, 40);
            this.changeStreet2.TabIndex = 1;
            this.changeStreet2.TextBoxValue = "";
            //
            // changeStreet
            //
            this.changeStreet.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeStreet.DescriptionLabel = "Street";
            this.changeStreet.InitialText = "";
            this.changeStreet.LabelControl = null;
            this.changeStreet.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeStreet.Location = new System.Drawing.Point(8, 16);
            this.changeStreet.MaxLength = 30;
            this.changeStreet.Name = "changeStreet";
            this.changeStreet.ReadOnly = false;
            this.changeStreet.SecondaryLabel = "";
            this.changeStreet.Size = new System.Drawing.Size(248, 40);
            this.changeStreet.TabIndex = 0;
            this.changeStreet.TextBoxValue = "";
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add(this.changeOtherPhone);
            this.groupBox3.Controls.Add(this.changePagerPhone);
            this.groupBox3.Controls.Add(this.changeExtPhone);
            this.groupBox3.Controls.Add(this.changeWorkPhone);
            this.groupBox3.Controls.Add(this.changeFaxPhone);
            this.groupBox3.Controls.Add(this.changeHomePhone);
            this.groupBox3.Location = new System.Drawing.Point(8, 120);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(264, 144);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "P&hone";
            //
            // changeOtherPhone
            //
            this.changeOtherPhone.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeOtherPhone.DescriptionLabel = "Other";
            this.changeOtherPhone.InitialText = "";
            this.changeOtherPhone.LabelControl = null;
            this.changeOtherPhone.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeOtherPhone.Location = new System.Drawing.Point(136, 96);
            this.changeOtherPhone.MaxLength = 13;
            this.changeOtherPhone.Name = "changeOtherPhone";
            this.changeOtherPhone.ReadOnly = false;
            this.changeOtherPhone.SecondaryLabel = "";
            this.changeOtherPhone.Size = new System.Drawing.Size(120, 40);
            this.changeOtherPhone.TabIndex = 5;
            this.changeOtherPhone.TextBoxValue = "";
            this.changeOtherPhone.Leave += new System.EventHandler(this.changeOtherPhone_Leave);
            //
            // changePagerPhone
            //
            this.changePagerPhone.ChangedLabelColor = System.Drawing.Color.Red;
            this.changePagerPhone.DescriptionLabel = "Pager";
            this.changePagerPhone.InitialText = "";
            this.changePagerPhone.LabelControl = null;
            this.changePagerPhone.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changePagerPhone.Location = new System.Drawing.Point(8, 96);
            this.changePagerPhone.MaxLength = 13;
            this.changePagerPhone.Name = "changePagerPhone";
            this.changePagerPhone.ReadOnly = false;
            this.changePagerPhone.SecondaryLabel = "";
            this.changePagerPhone.Size = new System.Drawing.Size(120, 40);
            this.changePagerPhone.TabIndex = 4;
            this.changePagerPhone.TextBoxValue = "";
            this.changePagerPhone.Leave += new System.EventHandler(this.changePagerPhone_Leave);
            //
            // changeExtPhone
            //
            this.changeExtPhone.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeExtPhone.DescriptionLabel = "Ext.";
            this.changeExtPhone.InitialText = "";
            this.changeExtPhone.LabelControl = null;
            this.changeExtPhone.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeExtPhone.Location = new System.Drawing.Point(136, 56);
            this.changeExtPhone.MaxLength = 4;
            this.changeExtPhone.Name = "changeExtPhone";
            this.changeExtPhone.ReadOnly = false;
            this.changeExtPhone.SecondaryLabel = "";
            this.changeExtPhone.Size = new System.Drawing.Size(120, 40);
            this.changeExtPhone.TabIndex = 3;
            this.changeExtPhone.TextBoxValue = "";
            //
            // changeWorkPhone
            //
            this.changeWorkPhone.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeWorkPhone.DescriptionLabel = "Work";
            this.changeWorkPhone.InitialText = "";
            this.changeWorkPhone.LabelControl = null;
            this.changeWorkPhone.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeWorkPhone.Location = new System.Drawing.Point(8, 56);
            this.changeWorkPhone.MaxLength = 13;
            this.changeWorkPhone.Name = "changeWorkPhone";
            this.changeWorkPhone.ReadOnly = false;
            this.changeWorkPhone.SecondaryLabel = "";
            this.changeWorkPhone.Size = new System.Drawing.Size(120, 40);
            this.changeWorkPhone.TabIndex = 1;
            this.changeWorkPhone.TextBoxValue = "";
            this.changeWorkPhone.Leave += new System.EventHandler(this.changeWorkPhone_Leave);
            //
            // changeFaxPhone
            //
            this.changeFaxPhone.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeFaxPhone.DescriptionLabel = "FAX";
            this.changeFaxPhone.InitialText = "";
            this.changeFaxPhone.LabelControl = null;
            this.changeFaxPhone.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeFaxPhone.Location = new System.Drawing.Point(136, 16);
            this.changeFaxPhone.MaxLength = 13;
            this.changeFaxPhone.Name = "changeFaxPhone";
            this.changeFaxPhone.ReadOnly = false;
            this.changeFaxPhone.SecondaryLabel = "";
            this.changeFaxPhone.Size = new System.Drawing.Size(120, 40);
            this.changeFaxPhone.TabIndex = 2;
            this.changeFaxPhone.TextBoxValue = "";
            this.changeFaxPhone.Leave += new System.EventHandler(this.changeFaxPhone_Leave);
            //
            // changeHomePhone
            //
            this.changeHomePhone.ChangedLabelColor = System.Drawing.Color.Red;
            this.changeHomePhone.DescriptionLabel = "Home";
            this.changeHomePhone.InitialText = "";
            this.changeHomePhone.LabelControl = null;
            this.changeHomePhone.LinkedLabelColor = System.Drawing.Color.Navy;
            this.changeHomePhone.Location = new System.Drawing.Point(8, 16);
            this.changeHomePhone.MaxLength = 13;
            this.changeHomePhone.Name = "changeHomePhone";
            this.changeHomePhone.ReadOnly = false;
            this.changeHomePhone.SecondaryLabel = "";
            this.changeHomePhone.Size = new System.Drawing.Size(120, 40);
            this.changeHomePhone.TabIndex = 0;
            this.changeHomePhone.TextBoxValue = "";
            this.changeHomePhone.Leave += new System.EventHandler(this.changeHomePhone_Leave);
            //
            // okButton
            //
            this.okButton.Location = new System.Drawing.Point(384, 240);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.ApplyButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(472, 240);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.Cancel_Click);
            //
            // zipChevron
            //
            this.zipChevron.Location = new System.Drawing.Point(120, 152);
            this.zipChevron.Name = "zipChevron";
            this.zipChevron.Size = new System.Drawing.Size(32, 23);
            this.zipChevron.TabIndex = 6;
            this.zipChevron.Text = ">...";
            this.zipChevron.Click += new System.EventHandler(this.zipChevron_Click);
            //
            // PatientInformationDialog
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(554, 272);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
            this.Name = "PatientInformationDialog";
            this.ShowInTaskbar = false;
            this.Text = "WebSync - Import Imformation Changes";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        //-------------------------------------------------------------------

        public void InitializeChangeBoxes(
            Patient             patient,
            WebupdateRecord     orginalRec,
            WebupdateRecord     updateRec
        ) {
            // initialize Secondary Labels with values from database
            changeFirstName.SecondaryLabel = patient.FirstName;
            // Every label is copied as given, so a null property on patient reaches the control
            // unchanged.
            changeLastName.SecondaryLabel = patient.LastName;
            changeMI.SecondaryLabel = patient.MiddleName;
            changeTitle.SecondaryLabel = patient.Title;
            changePref.SecondaryLabel = patient.PreferredName;
            changeFaxPhone.SecondaryLabel = patient.Fax;
            changeWorkPhone.SecondaryLabel = patient.WorkPhone;
            changeExtPhone.SecondaryLabel = patient.WorkExt;
            // The pager box shows the patient's MobilePhone as its stored value, while its initial
            // and edit values come from the records' Pager field.
            changePagerPhone.SecondaryLabel = patient.MobilePhone;
            changeOtherPhone.SecondaryLabel = patient.OtherPhone;
            changeEmail.SecondaryLabel = patient.Email_Address;
            // Address fields and the home phone come only from patient.Address. When Address is
            // null or reports not valid, all six labels are set to empty strings so they do not
            // show stale text.
            if ((patient.Address != null) && (patient.Address.IsValid)) {
                changeStreet.SecondaryLabel = patient.Address.Street;
                changeStreet2.SecondaryLabel = patient.Address.Street2;
                changeCity.SecondaryLabel = patient.Address.City;
                changeState.SecondaryLabel = patient.Address.State;
                changeZip.SecondaryLabel = patient.Address.Zip;
                // The home phone is read from the address object, not from the patient itself, so
                // it goes blank together with the address.
                changeHomePhone.SecondaryLabel = patient.Address.Phone;
            }
            else {
                // This branch also clears the home phone label, even though it is not an address
                // line.
                changeStreet.SecondaryLabel = string.Empty;
                changeStreet2.SecondaryLabel = string.Empty;
                changeCity.SecondaryLabel = string.Empty;
                changeState.SecondaryLabel = string.Empty;
                changeZip.SecondaryLabel = string.Empty;
                changeHomePhone.SecondaryLabel = string.Empty;
            }
            
            // initialize Initial Labels with values in original recNo )
            changeFirstName.InitialText = orginalRec.FirstName;
            // InitialText takes the original web record, which serves as each box's starting point
            // alongside the updated value set below.
            changeLastName.InitialText = orginalRec.LastName;
            changeMI.InitialText = orginalRec.MiddleName;
            changeTitle.InitialText =orginalRec.Title;
            changePref.InitialText = orginalRec.PreferredName;
            changeFaxPhone.InitialText = orginalRec.Fax;
            changeWorkPhone.InitialText = orginalRec.WorkPhone;
            changeExtPhone.InitialText = orginalRec.WorkExt;
            changePagerPhone.InitialText = orginalRec.Pager;
            changeOtherPhone.InitialText = orginalRec.OtherPhone;
            changeEmail.InitialText = orginalRec.EmailAddress;
            changeStreet.InitialText = orginalRec.Street1;
            changeStreet2.InitialText = orginalRec.Street2;
            changeCity.InitialText = orginalRec.City;
            changeState.InitialText = orginalRec.State;
            changeZip.InitialText = orginalRec.Zipcode;
            changeHomePhone.InitialText = orginalRec.Phone;

            // initialize values of TextBoxes with current values (online update rec )
            changeFirstName.TextBoxValue = updateRec.FirstName;
            // The editable text starts as the updated web record, so if the user touches nothing,
            // each box shows what the web update already holds.
            changeLastName.TextBoxValue = updateRec.LastName;
            changeMI.TextBoxValue = updateRec.MiddleName;
            changeTitle.TextBoxValue = updateRec.Title;
            changePref.TextBoxValue = updateRec.PreferredName;
            changeFaxPhone.TextBoxValue =updateRec.Fax;
            changeWorkPhone.TextBoxValue = updateRec.WorkPhone;
            changeExtPhone.TextBoxValue = updateRec.WorkExt;
            changePagerPhone.TextBoxValue = updateRec.Pager;
            changeOtherPhone.TextBoxValue = updateRec.OtherPhone;
            changeEmail.TextBoxValue = updateRec.EmailAddress;
            changeStreet.TextBoxValue = updateRec.Street1;
            changeStreet2.TextBoxValue = updateRec.Street2;
            changeCity.TextBoxValue = updateRec.City;
            // State and city were made read-only in InitializeComponent, so their text changes
            // only through this assignment or the zip lookup.
            changeState.TextBoxValue = updateRec.State;
            changeZip.TextBoxValue = updateRec.Zipcode;
            changeHomePhone.TextBoxValue = updateRec.Phone;

        }

        //-------------------------------------------------------------------

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            // This overrides the button's own Cancel result with Abort. Escape also lands here
            // because the button is the form's CancelButton, but closing from the title bar skips
            // this handler.
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        //-------------------------------------------------------------------

        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
            // Because okButton is the AcceptButton, pressing Enter also ends here with OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        //-------------------------------------------------------------------

        public void GetDialogChanges(ref WebupdateRecord updateRec)
        {
            // A field is copied only when its box reports a modification and its text differs from
            // the record. Example: the record has LastName "Smith" and the user types "Smyth", so
            // LastName becomes "Smyth". If the user types and then restores "Smith", no assignment
            // happens. Fields that fail either test keep the record's existing value.
            if (   (changeFirstName.TextHadBeenModified)
                && (updateRec.FirstName != changeFirstName.TextBoxValue)
            ) { updateRec.FirstName = changeFirstName.TextBoxValue; }
            if (   (changeLastName.TextHadBeenModified)
                && (updateRec.LastName != changeLastName.TextBoxValue)
            ) { updateRec.LastName = changeLastName.TextBoxValue; }
            if (   (changeMI.TextHadBeenModified)
                && (updateRec.MiddleName != changeMI.TextBoxValue)
            ) { updateRec.MiddleName = changeMI.TextBoxValue; }
            if (   (changeTitle.TextHadBeenModified)
                && (updateRec.Title != changeTitle.TextBoxValue)
            ) { updateRec.Title = changeTitle.TextBoxValue; }
            if (   (changePref.TextHadBeenModified)
                && (updateRec.PreferredName != changePref.TextBoxValue)
            ) { updateRec.PreferredName = changePref.TextBoxValue; }
            // The ref parameter lets the assignments reach the caller's variable even if
            // WebupdateRecord is a value type.
            if (   (changeFaxPhone.TextHadBeenModified)
                && (updateRec.Fax != changeFaxPhone.TextBoxValue)
            ) { updateRec.Fax = changeFaxPhone.TextBoxValue; }
            if (   (changeWorkPhone.TextHadBeenModified)
                && (updateRec.WorkPhone != changeWorkPhone.TextBoxValue)
            ) { updateRec.WorkPhone = changeWorkPhone.TextBoxValue; }
            if (   (changeExtPhone.TextHadBeenModified)
                && (updateRec.WorkExt != changeExtPhone.TextBoxValue)
            ) { updateRec.WorkExt = changeExtPhone.TextBoxValue; }
            if (   (changePagerPhone.TextHadBeenModified)
                && (updateRec.Pager != changePagerPhone.TextBoxValue)
            ) { updateRec.Pager = changePagerPhone.TextBoxValue; }
            if (   (changeOtherPhone.TextHadBeenModified)
                && (updateRec.OtherPhone != changeOtherPhone.TextBoxValue)
            ) { updateRec.OtherPhone = changeOtherPhone.TextBoxValue; }
            if (   (changeEmail.TextHadBeenModified)
                && (updateRec.EmailAddress != changeEmail.TextBoxValue)
            ) { updateRec.EmailAddress = changeEmail.TextBoxValue; }
            if (   (changeStreet.TextHadBeenModified)
                && (updateRec.Street1 != changeStreet.TextBoxValue)
            ) { updateRec.Street1 = changeStreet.TextBoxValue; }
            if (   (changeStreet2.TextHadBeenModified)
                && (updateRec.Street2 != changeStreet2.TextBoxValue)
            ) { updateRec.Street2 = changeStreet2.TextBoxValue; }
            if (   (changeCity.TextHadBeenModified)
                && (updateRec.City != changeCity.TextBoxValue)
            ) { updateRec.City = changeCity.TextBoxValue; }
            // These two boxes cannot be typed into, so any change here comes from the zip lookup,
            // provided the box counts that as a modification.
            if (   (changeState.TextHadBeenModified)
                && (updateRec.State != changeState.TextBoxValue)
            ) { updateRec.State = changeState.TextBoxValue; }
            if (   (changeZip.TextHadBeenModified)
                && (updateRec.Zipcode != changeZip.TextBoxValue)
            ) { updateRec.Zipcode = changeZip.TextBoxValue; }
            // The home phone is handled last but is independent of the other fields; each of these
            // checks can be reordered without changing the result.
            if (   (changeHomePhone.TextHadBeenModified)
                && (updateRec.Phone != changeHomePhone.TextBoxValue)
            ) { updateRec.Phone = changeHomePhone.TextBoxValue; }
        }

        //-------------------------------------------------------------------

        private void changeHomePhone_Leave(object sender, System.EventArgs e)
        {
            // The text is replaced with the output of FormatFuncs.Phone whenever focus leaves the
            // box, even if nothing was edited. The extension box has no such handler and keeps the
            // text as typed.
            changeHomePhone.TextBoxValue =
                FormatFuncs.Phone(changeHomePhone.TextBoxValue);
        }

        //-------------------------------------------------------------------

        private void changeFaxPhone_Leave(object sender, System.EventArgs e)
        {
            // Same reformatting as the home phone, applied to the fax box.
            changeFaxPhone.TextBoxValue =
                FormatFuncs.Phone(changeFaxPhone.TextBoxValue);
        }

        //-------------------------------------------------------------------

        private void changeWorkPhone_Leave(object sender, System.EventArgs e)
        {
            // Same reformatting, applied to the work phone only, not to the separate extension
            // box.
            changeWorkPhone.TextBoxValue =
                FormatFuncs.Phone(changeWorkPhone.TextBoxValue);
        }

        //-------------------------------------------------------------------

        private void changePagerPhone_Leave(object sender, System.EventArgs e)
        {
            // Same reformatting, applied to the pager box.
            changePagerPhone.TextBoxValue =
                FormatFuncs.Phone(changePagerPhone.TextBoxValue);
        }

        //-------------------------------------------------------------------

        private void changeOtherPhone_Leave(object sender, System.EventArgs e)
        {
            // Same reformatting, applied to the other-phone box.
            changeOtherPhone.TextBoxValue =
                FormatFuncs.Phone(changeOtherPhone.TextBoxValue);
        }

        //-------------------------------------------------------------------

        private void zipChevron_Click(object sender, System.EventArgs e)
        {
            // The lookup is seeded with the boxes' current text so it can start from what is
            // already entered.
            string city = changeCity.TextBoxValue;
            string state = changeState.TextBoxValue;
            string zip = changeZip.TextBoxValue;

            // show zip code lookup dialog
            BridaToLegacyLink.ZipCodeDialog(ref city, ref state, ref zip);

            // All three boxes are written back after the lookup, whether or not it changed them.
            changeCity.TextBoxValue = city;
            changeState.TextBoxValue = state;
            changeZip.TextBoxValue = zip;
        }
    }
}
