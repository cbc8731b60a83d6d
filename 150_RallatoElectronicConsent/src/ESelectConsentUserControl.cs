/*
 * Shows the electronic consents of a treatment case and lets the user add, reopen and remove them.
 * Assigning EConsentList fills a list view with one row per consent, each row tagged with its
 * consent object, and a combo box with the active consent form templates. Add creates a consent
 * from the chosen template and opens the signing dialog. Double-clicking a row reopens its
 * consent, and Remove deletes an unsigned one after confirmation. After each action that succeeds,
 * ConsentsModified is raised with the kind of change. The combo box is reloaded when the control
 * loads, whenever focus enters the group box, and before each add, so templates saved elsewhere
 * appear.
 */
namespace Rallato.ElectronicConsent
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinEditors;

	using Rallato.Common;
	using Rallato.Common.Progress;
	using Rallato.POAssist;
	using Rallato.POAssist.Progress.TxCases;
	using Rallato.Controls.Core.Buttons;
	using Rallato.PORep.Consents;

	
	public class ESelectConsentUserControl : System.Windows.Forms.UserControl
	{
        public delegate void ConsentInfoChangedHandler(object sender, ConsentInfoChangeEventArgs ConsentInfoChangeEventArgs);
		/// <summary>
		/// Raised only after an add, edit or delete has succeeded, carrying ConsentAdded,
		/// ConsentModified or ConsentDeleted.
		/// </summary>
		public event ConsentInfoChangedHandler ConsentsModified;

		private System.ComponentModel.Container components;
		private System.Windows.Forms.ColumnHeader columnDate;
		private System.Windows.Forms.ColumnHeader columnConsentForm;
		private System.Windows.Forms.ColumnHeader columnSignatures;
		private System.Windows.Forms.ComboBox consentComboBox;
		private System.Windows.Forms.ListView consentListView;
		private System.Windows.Forms.Label consentComboBoxLabel;
		private System.Windows.Forms.Label consentListViewLabel;
		private System.Windows.Forms.ColumnHeader columnSignedConsentId;
		private Infragistics.Win.Misc.UltraGroupBox consentGroupBox;
		private Rallato.Controls.Core.Buttons.AddButton addButton;
		private Infragistics.Win.Misc.UltraButton removeButton;
		
		private const string REMOVE_MSG   = "Are you sure you wish to remove the selected form?";
		private const string REMOVE_TITLE = "Pelnero Dental Systems";

		private const string PATIENT		    = "Patient";
		private const string PROVIDER		    = "Provider";
		private const string PATIENT_PROVIDER	= "Patient, Provider";

		/// <summary>
		/// Null until a caller assigns EConsentList. Adding a consent also needs its Owner to be a
		/// TxCase and its type to be TreatmentCaseConsent.
		/// </summary>
		private ElectronicConsentList _econsentList = null;

        protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ESelectConsentUserControl));
            this.consentListView = new System.Windows.Forms.ListView();
            this.columnDate = new System.Windows.Forms.ColumnHeader();
            this.columnConsentForm = new System.Windows.Forms.ColumnHeader();
            this.columnSignatures = new System.Windows.Forms.ColumnHeader();
            this.columnSignedConsentId = new System.Windows.Forms.ColumnHeader();
            this.consentComboBox = new System.Windows.Forms.ComboBox();
            this.consentComboBoxLabel = new System.Windows.Forms.Label();
            this.consentListViewLabel = new System.Windows.Forms.Label();
            this.consentGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.removeButton = new Infragistics.Win.Misc.UltraButton();
            this.addButton = new Rallato.Controls.Core.Buttons.AddButton();
            ((System.ComponentModel.ISupportInitialize)(this.consentGroupBox)).BeginInit();
            this.consentGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // consentListView
            // 
            this.consentListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.consentListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDate,
            this.columnConsentForm,
            this.columnSignatures,
            this.columnSignedConsentId});
            this.consentListView.FullRowSelect = true;
            this.consentListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.consentListView.HideSelection = false;
            this.consentListView.Location = new System.Drawing.Point(8, 40);
            this.consentListView.MultiSelect = false;
            this.consentListView.Name = "consentListView";
            this.consentListView.Size = new System.Drawing.Size(251, 108);
            this.consentListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.consentListView.TabIndex = 1;
            this.consentListView.UseCompatibleStateImageBehavior = false;
            this.consentListView.View = System.Windows.Forms.View.Details;
            this.consentListView.SelectedIndexChanged += new System.EventHandler(this.ConsentListView_SelectedIndexChanged);
            this.consentListView.DoubleClick += new System.EventHandler(this.ConsentListView_DoubleClick);
            // 
            // columnDate
            // 
            this.columnDate.Text = "Date";
            // 
            // columnConsentForm
            // 
            this.columnConsentForm.Text = "Consent Form";
            this.columnConsentForm.Width = 91;
            // 
            // columnSignatures
            // 
            this.columnSignatures.Text = "Signatures";
            this.columnSignatures.Width = 96;
            // 
            // columnSignedConsentId
            // 
            this.columnSignedConsentId.Text = "Signed Consent Id";
            this.columnSignedConsentId.Width = 0;
            // 
            // consentComboBox
            // 
            this.consentComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.consentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.consentComboBox.Location = new System.Drawing.Point(8, 208);
            this.consentComboBox.Name = "consentComboBox";
            this.consentComboBox.Size = new System.Drawing.Size(163, 21);
            this.consentComboBox.Sorted = true;
            this.consentComboBox.TabIndex = 4;
            // 
            // consentComboBoxLabel
            // 
            this.consentComboBoxLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.consentComboBoxLabel.Location = new System.Drawing.Point(8, 192);
            this.consentComboBoxLabel.Name = "consentComboBoxLabel";
            this.consentComboBoxLabel.Size = new System.Drawing.Size(120, 16);
            this.consentComboBoxLabel.TabIndex = 3;
            this.consentComboBoxLabel.Text = "&Select Consent Form:";
            // 
            // consentListViewLabel
            // 
            this.consentListViewLabel.Location = new System.Drawing.Point(8, 24);
            this.consentListViewLabel.Name = "consentListViewLabel";
            this.consentListViewLabel.Size = new System.Drawing.Size(56, 16);
            this.consentListViewLabel.TabIndex = 0;
            this.consentListViewLabel.Text = "&Form:";
            // 
            // consentGroupBox
            // 
            this.consentGroupBox.Controls.Add(this.removeButton);
            this.consentGroupBox.Controls.Add(this.addButton);
            this.consentGroupBox.Controls.Add(this.consentListView);
            this.consentGroupBox.Controls.Add(this.consentListViewLabel);
            this.consentGroupBox.Controls.Add(this.consentComboBox);
            this.consentGroupBox.Controls.Add(this.consentComboBoxLabel);
            this.consentGroupBox.Location = new System.Drawing.Point(8, 8);
            this.consentGroupBox.Name = "consentGroupBox";
            this.consentGroupBox.Size = new System.Drawing.Size(267, 236);
            this.consentGroupBox.TabIndex = 0;
            this.consentGroupBox.Text = "Informed Consent";
            this.consentGroupBox.Enter += new System.EventHandler(this.ConsentGroupBox_Enter);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(96, 152);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(160, 23);
            this.removeButton.TabIndex = 2;
            this.removeButton.Text = "&Remove Selected Form";
            this.removeButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // addButton
            // 
            this.addButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 2.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addButton.ForeColor = System.Drawing.SystemColors.Control;
            this.addButton.Location = new System.Drawing.Point(216, 208);
            this.addButton.Margin = new System.Windows.Forms.Padding(0);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(40, 24);
            this.addButton.TabIndex = 5;
            this.addButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.addButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // ESelectConsentUserControl
            // 
            this.Controls.Add(this.consentGroupBox);
            this.Name = "ESelectConsentUserControl";
            this.Size = new System.Drawing.Size(278, 248);
            this.Load += new System.EventHandler(this.ESelectConsentUserControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.consentGroupBox)).EndInit();
            this.consentGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		public ESelectConsentUserControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// The setter refills both controls only when a different list instance is assigned. After
        /// changing the same list in place, call PopulateListView instead.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ElectronicConsentList EConsentList
		{
			get{return this._econsentList;}
			set
			{
				if(this._econsentList != value)
				{
					this._econsentList = value;
					this.PopulateListView();
					this.PopulateComboBox();
				}
			}
		}

		/// <summary>
		/// Checked in order of precedence: both signatures give "Patient, Provider", then patient
		/// only, then provider only. An unsigned consent gets an empty string.
		/// </summary>
		private string GetSignatureColumnText(Rallato.POAssist.Progress.TxCases.ElectronicConsent consent)
		{
			string signatures = string.Empty;
			if(consent.HasBothSignatures)
				signatures = "Patient, Provider";
			else if(consent.PatientSigned)
				signatures = "Patient";
			else if(consent.PracticeSigned)
				signatures = "Provider";
			return signatures;
		}

		/// <summary>
		/// The date column uses the patient's signing date when there is one, otherwise the
		/// practice's, and stays empty for an unsigned consent. The consent is stored in Tag, where
		/// SelectedConsent and SetRemoveButtonEnableState read it back.
		/// </summary>
		public void AddSignedConsentToListView(Rallato.POAssist.Progress.TxCases.ElectronicConsent consent)
		{
			string date = string.Empty;
			string formName = consent.FormName;
 
			if(consent.IsSigned)
			{
                // Here the consent is signed but not by the patient, so the practice signature
                // supplies the date.
                if (consent.PatientSigned)
                    date = consent.PatientSignature.SignedDate.ToShortDateString();
                else
                    date = consent.PraticeSignature.SignedDate.ToShortDateString();
			}

			ListViewItem item = new ListViewItem(date, 0);
			item.SubItems.Add(formName);
			item.SubItems.Add(this.GetSignatureColumnText(consent));
			item.Tag = consent;

			this.consentListView.Items.Add(item);
		}

		public void PopulateListView()
		{
			this.consentListView.Items.Clear();
			if(this._econsentList != null && _econsentList.Count > 0)
			{
				foreach(Rallato.POAssist.Progress.TxCases.ElectronicConsent consent in this._econsentList)
				{
					this.AddSignedConsentToListView(consent);
				}
				// Selecting the first row raises SelectedIndexChanged. The call below also covers
				// an empty list, where no event fires.
				this.consentListView.Items[0].Selected = true;
			}
			this.SetRemoveButtonEnableState();
		}

		/// <summary>
		/// Lists every active template with no filter. The combo's Sorted setting orders the items
		/// by ConsentFormListItem.ToString, i.e. the template name.
		/// </summary>
		private void PopulateComboBox()
		{
			// Without a list, or with an undefined consent type, the combo keeps its previous
			// items.
			if(this._econsentList == null || this._econsentList.EConsentType == EConsentType.Undefined)
				return;

			consentComboBox.BeginUpdate();
			try
			{
				consentComboBox.Items.Clear();
				foreach (ConsentFormRecord form in ConsentFormRecord.LoadActiveForms())
					consentComboBox.Items.Add(new ConsentFormListItem(form));          
				if (consentComboBox.Items.Count > 0)
					consentComboBox.SelectedIndex = 0;
			}
			catch(Exception exc)
			{
				// A load error is only written to the console. The combo may then be empty or
				// partly filled, and EndUpdate below still runs.
				Console.WriteLine("Error populating the combobox in SelectConsentControl ;" + exc.Message);
			}
			consentComboBox.EndUpdate();
		}

		public Rallato.POAssist.Progress.TxCases.ElectronicConsent SelectedConsent
		{
			get
			{
				// MultiSelect is off, so the count is 0 or 1.
				if(this.consentListView.SelectedItems.Count == 1)
					return (Rallato.POAssist.Progress.TxCases.ElectronicConsent)this.consentListView.SelectedItems[0].Tag;
				return null;
			}
		}

		/// <summary>
		/// Returns true only when a consent the patient has not signed was confirmed for removal
		/// and its database delete succeeded. Declining, a patient signature, or a failed delete
		/// leave the list and the view unchanged.
		/// </summary>
		private bool DeleteSelectedRecord()
		{
			bool recordDeleted = false;

			Rallato.POAssist.Progress.TxCases.ElectronicConsent consent = this.SelectedConsent;
			
			if(consent != null)
			{
				if(!consent.PatientSigned)
				{
					DialogResult result = MessageBox.Show(REMOVE_MSG, REMOVE_TITLE, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if(result == DialogResult.Yes)
					{
						if(consent.DbDelete().Result == EDBResult.Success)
						{
							this._econsentList.Remove(consent);
							// The item removed is the selection the consent was read from, so the
							// list view and _econsentList stay in step.
							this.consentListView.SelectedItems[0].Remove();
							recordDeleted = true;
						}
					}
				}
			}
			return recordDeleted;
		}

		#region Consent Handling
		/// <summary>
		/// Returns true only if a template is selected after the reload, the list is a treatment
		/// case list owned by a TxCase, and the signing dialog leaves the new consent valid. An
		/// invalid consent is dropped without being added anywhere.
		/// </summary>
		private bool NewConsentForm()
		{
			// The combo is reloaded so that templates added elsewhere show up, and the earlier
			// template (by id, or by name after a new version) is then selected again. If it is gone,
			// nothing is selected.
			ConsentFormListItem prevSelected = this.consentComboBox.SelectedItem as ConsentFormListItem;
			PopulateComboBox();
			this.consentComboBox.SelectedIndex = -1;
			if(prevSelected != null)
			{
				foreach(ConsentFormListItem listItem in this.consentComboBox.Items)
				{
					if(listItem.ConsentForm.ConsentFormId == prevSelected.ConsentForm.ConsentFormId || listItem.ConsentForm.Name == prevSelected.ConsentForm.Name)
					{
						this.consentComboBox.SelectedItem = listItem;
						break;
					}
				}
			}

			if(this.consentComboBox.SelectedIndex > -1)
			{
				ConsentFormListItem consentForm = this.consentComboBox.Items[this.consentComboBox.SelectedIndex] as ConsentFormListItem;
				if(_econsentList != null  
				   && _econsentList.EConsentType == EConsentType.TreatmentCaseConsent)
				{
					TxCase txCase = _econsentList.Owner as Rallato.POAssist.Progress.TxCases.TxCase;
					if(txCase != null)
					{
						ElectronicTxConsent newConsent = ElectronicTxConsent.CreateNewConsent(EConsentType.TreatmentCaseConsent, txCase, consentForm.ConsentForm.ConsentFormId);
						// The patient name is placed on the static property before Launch, so the
						// dialog that opens next has this case's patient.
						Rallato.ElectronicConsent.SignedConsentForm.PatientName_FMLT = txCase.TreamentCases.Progress.Patient.Name_FMLT;
						Rallato.ElectronicConsent.SignedConsentForm.Launch(newConsent);
                        if (newConsent.IsValid)
                        {
                            this._econsentList.Add(newConsent);
                            this.AddSignedConsentToListView(newConsent);
                            return true;
                        }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// When the dialog returns OK, the row is removed and added again so that the date and
		/// signature columns show the new signatures. Rows are re-sorted by date text, so the row
		/// may move.
		/// </summary>
		private bool ViewConsentForm()
		{
			Rallato.POAssist.Progress.TxCases.ElectronicConsent consent = this.SelectedConsent;
			if(consent != null)
			{
				Rallato.POAssist.Progress.TxCases.TxCase txCase = this._econsentList.Owner as Rallato.POAssist.Progress.TxCases.TxCase;
				if(txCase != null)
					Rallato.ElectronicConsent.SignedConsentForm.PatientName_FMLT = txCase.TreamentCases.Progress.Patient.Name_FMLT;
				
				if(Rallato.ElectronicConsent.SignedConsentForm.Launch(consent) == DialogResult.OK)
				{
					this.consentListView.SelectedItems[0].Remove();
					this.AddSignedConsentToListView(consent);
					return true;
				}
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Enabled only for a single selected row whose patient has not signed, the same rule
		/// DeleteSelectedRecord enforces.
		/// </summary>
		private void SetRemoveButtonEnableState()
		{
			if(this.consentListView.SelectedItems.Count == 1
			   && !(this.consentListView.SelectedItems[0].Tag as Rallato.POAssist.Progress.TxCases.ElectronicConsent).PatientSigned)
			{
				this.removeButton.Enabled = true;
			}
			else
				this.removeButton.Enabled = false;
		}

		#region Event Handlers

		private void AddButton_Click(object sender, System.EventArgs e)
		{
			if(NewConsentForm())
				this.OnConsentAdded();
		}

		private void ConsentListView_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.ViewConsentForm())
				this.OnConsentEdited();
		}

		private void RemoveButton_Click(object sender, System.EventArgs e)
		{
			if(this.DeleteSelectedRecord())
				this.OnConsentDeleted();
		}

		private void ConsentListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SetRemoveButtonEnableState();
		}

		/// <summary>
		/// Skipped in the designer, where no database is available to load templates from.
		/// </summary>
		private void ESelectConsentUserControl_Load(object sender, System.EventArgs e)
		{
			if(!this.DesignMode)
			{
				this.PopulateComboBox();	
				this.PopulateListView();
			}
		}

		private void OnConsentAdded()
		{
			ConsentInfoChangeEventArgs changeEvent = new ConsentInfoChangeEventArgs(ConsentInfoChangeType.ConsentAdded);

			if(this.ConsentsModified != null)
				this.ConsentsModified(this, changeEvent);
		}

		private void OnConsentEdited()
		{
			ConsentInfoChangeEventArgs changeEvent = new ConsentInfoChangeEventArgs(ConsentInfoChangeType.ConsentModified);

			if(this.ConsentsModified != null)
				this.ConsentsModified(this, changeEvent);
		}

		private void OnConsentDeleted()
		{
			ConsentInfoChangeEventArgs changeEvent = 
				new ConsentInfoChangeEventArgs(ConsentInfoChangeType.ConsentDeleted);

			if(this.ConsentsModified != null)
				this.ConsentsModified(this, changeEvent);
		}
		/// <summary>
		/// Reloading on Enter makes templates created in ConsentForm while this control was open
		/// show up without reassigning the list.
		/// </summary>
		private void ConsentGroupBox_Enter(object sender, System.EventArgs e)
		{
			this.PopulateComboBox();
		}
		#endregion

		/// <summary>
		/// Wraps a template so the combo box shows and sorts it by name while the whole record
		/// stays reachable for creating a consent.
		/// </summary>
		internal class ConsentFormListItem
		{
			private readonly ConsentFormRecord _cnsentForm;

			public ConsentFormListItem(ConsentFormRecord ConsentForm)
			{
				this._cnsentForm = ConsentForm;
			}

			public ConsentFormRecord ConsentForm { get{return _cnsentForm;} }

			public override string ToString()
			{
				return _cnsentForm.Name;
			}
		}
	}
}
