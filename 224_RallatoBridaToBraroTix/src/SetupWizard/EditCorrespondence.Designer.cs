using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Rallato.Controls;
using Rallato.BridaTo.BraroTix.Properties;
using Rallato.BridaTo.BraroTix.Util;
using Rallato.PORep.Misc;
using Rallato.PORep.Practice;
using Rallato.Persist;


namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	public class EditCorrespondence : RallatoForm
	{
		#region Private Member Variables

		private WizardSettings	m_wSettings;
		private int				recID;
		private int				typeID;
		private bool			newCorrespondence;

		#endregion

		#region Vars

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label CorrNameLabel;
		private System.Windows.Forms.TextBox CorrNameTextBox;
		private System.Windows.Forms.Label NoteLabel;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CnclButton;
		private System.Windows.Forms.RadioButton ApptRangeRadioButton;
		private System.Windows.Forms.Panel ApptRangePanel;
		private System.Windows.Forms.Panel CcRangePanel;
		private System.Windows.Forms.RadioButton CcRangeRadioButton;
		private System.Windows.Forms.NumericUpDown DaysBeforeApptNumericUpDown;
		private System.Windows.Forms.Label SelectReminderTemplateLabel;
		private System.Windows.Forms.Label CCAttachedLabel;
		private System.Windows.Forms.ComboBox CcAttachedComboBox;
		private System.Windows.Forms.Label DaysBeforeAppointmentLabel;
		private System.Windows.Forms.ComboBox CorrTemplateReminderComboBox;
		private System.Windows.Forms.LinkLabel  ViewEditReminderTemplateLinkLabel;
		private System.Windows.Forms.NumericUpDown DaysBeforeDueDateNumericUpDown;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.ComboBox CorrTemplateDueDateComboBox;
		private System.Windows.Forms.Label SelectDueDateTemplateLabel;
		private System.Windows.Forms.Label DueDateLabel;
		private System.Windows.Forms.ComboBox CcDueWhenComboBox;
		private System.Windows.Forms.Label DaysBeforeDueDateLabel;
		private System.Windows.Forms.CheckBox CcTypesCheckBox;
		private System.Windows.Forms.ListBox CcTypesListBox;
		private System.Windows.Forms.Label AppointmentLabel;
		private System.Windows.Forms.Label PrimaryLabel;
		private System.Windows.Forms.CheckBox ApptProvCheckBox;
		private System.Windows.Forms.CheckBox PrimaryProvCheckBox;
		private System.Windows.Forms.ListBox ApptProvListBox;
		private System.Windows.Forms.ListBox PrimaryProvListBox;
		private System.Windows.Forms.CheckBox BillingTypesCheckBox;
		private System.Windows.Forms.ListBox BillingTypesListBox;
		private System.Windows.Forms.CheckBox ByAgeCheckBox;
		private System.Windows.Forms.LinkLabel HelpLinkLabel;
		private System.Windows.Forms.Panel ByAgePanel;
		private System.Windows.Forms.NumericUpDown AgeNumericUpDown;
		private System.Windows.Forms.RadioButton OverRadioButton;
		private System.Windows.Forms.RadioButton UnderRadioButton;
		private RallatoGroupBox rallatoGroupBox1;
		private RallatoGroupBox rallatoGroupBox2;
		private RallatoGroupBox CcTypeGroupBox;
		private RallatoGroupBox ProviderGroupBox;
		private RallatoGroupBox rallatoGroupBox5;


		#endregion

		#region Constructor

		public EditCorrespondence( ref WizardSettings settings, int filterID )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_wSettings = settings;
			newCorrespondence = false;

			// Populate the Listboxes
			PopulateCcTypesListBox();
			PopulateBillingTypesListBox();
			PopulateProviderListBox();

			// Set the Combobox default values
			CcAttachedComboBox.SelectedIndex = 2;
			CcDueWhenComboBox.SelectedIndex = 0;
			CorrTemplateReminderComboBox.SelectedIndex = 0;
			CorrTemplateDueDateComboBox.SelectedIndex = 0;

			// Load the settings for this record
			LoadSettings( filterID );
		}

		public EditCorrespondence( ref WizardSettings settings )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_wSettings = settings;
			newCorrespondence = true;
			
			// Populate the Listboxes
			PopulateCcTypesListBox();
			PopulateBillingTypesListBox();
			PopulateProviderListBox();

			// Set "All" as the default selection options
			BillingTypesCheckBox.Checked	= true;
			CcTypesCheckBox.Checked			= true;
			PrimaryProvCheckBox.Checked		= true;
			ApptProvCheckBox.Checked		= true;
			SelectAll( BillingTypesListBox, true );
			SelectAll( CcTypesListBox, true );
			SelectAll( PrimaryProvListBox, true );
			SelectAll( ApptProvListBox, true );

			// Set the Combobox default values
			CcAttachedComboBox.SelectedIndex = 0;
			CcDueWhenComboBox.SelectedIndex = 0;
			CorrTemplateReminderComboBox.SelectedIndex = 0;
			CorrTemplateDueDateComboBox.SelectedIndex = 0;
		}


		#endregion

		#region Events
		private void PatientAgeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ByAgePanel.Enabled = ByAgeCheckBox.Checked;
		}

		private void AppointmentRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ApptRangePanel.Enabled = true;
			ProviderGroupBox.Enabled = true;
			CcRangePanel.Enabled = false;

			if ( ApptRangeRadioButton.Checked )
			{
				// CC types only selectable for "Only With" & "<ALL>"
				if ( ( CcAttachedComboBox.Text == "Only With" ) || ( CcAttachedComboBox.Text == "<ALL>" ) )
					CcTypeGroupBox.Enabled = true;
				else
					CcTypeGroupBox.Enabled = false;
			}
			else
			{
				CcTypeGroupBox.Enabled = true;
			}
		}

		private void ContinuingCareDueDateRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( CcRangeRadioButton.Checked )
			{
				ApptRangePanel.Enabled = false;
				ProviderGroupBox.Enabled = false;
				CcRangePanel.Enabled = true;
				CcTypeGroupBox.Enabled = true;

				// Only "Only Without" can be used with a Continuing Care Range
				CcAttachedComboBox.Text = "Only Without";
			}
		}

		private void PopulateBillingTypesListBox()
		{
			// Get All billing types
			List<DefBillingTypeRecord> records = EntityCollection<DefBillingTypeRecord>.LoadAll();

			foreach ( DefBillingTypeRecord record in records )
				BillingTypesListBox.Items.Add( String.Format( "{0}. {1}", record.DefId, record.Description ) );
		}
		
		private void PopulateCcTypesListBox()
		{
			// Get all continuing care types
			List<RecTypeRecord> records = EntityCollection<RecTypeRecord>.LoadAll();
			
			// Populate the CC Types Listbox
			string space;
			foreach ( RecTypeRecord record in records )
			{
				space = "\t";
				if ( record.Name.Length <= 8 && record.Name != "PANOREX" )
					space = space + space;

				if ( record.PatId == 0 )
					CcTypesListBox.Items.Add( record.Name + space + record.Description );
			}
		}

		private void PopulateProviderListBox()
		{
			// Get all active providers
			List<ProviderRecord> records = ProviderRecord.LoadByType( Common.Progress.EResourceType.Provider );
			
			foreach ( ProviderRecord record in records )
			{
				if ( !record.Inactive )
				{
					if ( record.Class == Rallato.Common.Progress.ProviderClass.Primary )
						PrimaryProvListBox.Items.Add( record.ProviderId );

					ApptProvListBox.Items.Add( record.ProviderId );
				}
			}
		}

		private void SetSelectedBillingTypes()
		{
			if ( "ALL" == m_wSettings.CorrTypesList[recID].billingTypes )
			{
				// Select All Types
				BillingTypesCheckBox.Checked = true;
				SelectAll( BillingTypesListBox, true );
			}
			else
			{
				// Only select the types stored in the settings
				BillingTypesCheckBox.Checked = false;

				string[] types = m_wSettings.CorrTypesList[recID].billingTypes.Split( ',' );
				for ( int i = 0; i < types.Length; i++ )
				{
					if ( ( types[i].Length > 0 ) && ( Convert.ToInt32( types[i] ) < BillingTypesListBox.Items.Count ) )
						BillingTypesListBox.SelectedIndex = Convert.ToInt32( types[i] );
				}
			}
		}

		private void SetSelectedCcTypes()
		{
			if ( "ALL" == m_wSettings.CorrTypesList[recID].ccTypes )
			{
				// Select All Types
				CcTypesCheckBox.Checked = true;
				for ( int i=0 ; i < CcTypesListBox.Items.Count ; i++ )
					CcTypesListBox.SetSelected( i, true );
			}
			else
			{
				// Only select the types stored in the settings
				CcTypesCheckBox.Checked = false;

				string[] types = m_wSettings.CorrTypesList[recID].ccTypes.Split( ',' );
				for ( int i = 0; i < types.Length; i++ )
				{
					if ( types[i].Length > 0 )
					{
						foreach ( string s in CcTypesListBox.Items )
						{
							// Compare item name to the item in the settings
							if ( types[i].CompareTo( s.Split( '\t' )[0] ) == 0 )
							{
								// Set the selection in the listbox
								CcTypesListBox.SelectedItem = s;
								break;
							}
						}
					}
				}
			}
		}

		private void SetSelectedPrimaryProviders()
		{
			if ( "ALL" == m_wSettings.CorrTypesList[recID].primaryProv )
			{
				// Select All Types
				PrimaryProvCheckBox.Checked = true;
				SelectAll( PrimaryProvListBox, true );
			}
			else
			{
				// Only select the providers stored in the settings
				PrimaryProvCheckBox.Checked = false;

				string[] types = m_wSettings.CorrTypesList[recID].primaryProv.Split( ',' );
				for ( int i = 0; i < types.Length; i++ )
				{
					if ( types[i].Length > 0 )
					{
						PrimaryProvListBox.SelectedItem = types[i];
					}
				}
			}
		}

		private void SetSelectedApptProviders()
		{
			if ( "ALL" == m_wSettings.CorrTypesList[recID].apptProv )
			{
				// Select All Types
				ApptProvCheckBox.Checked = true;
				SelectAll( ApptProvListBox, true );
			}
			else
			{
				// Only select the providers stored in the settings
				ApptProvCheckBox.Checked = false;

				string[] types = m_wSettings.CorrTypesList[recID].apptProv.Split( ',' );
				for ( int i = 0; i < types.Length; i++ )
				{
					if ( types[i].Length > 0 )
					{
						ApptProvListBox.SelectedItem = types[i];
					}
				}
			}
		}

		private string GetSelectedItems( ListBox lb, CheckBox cb )
		{
			string items = string.Empty;
			if ( cb.Checked )
			{
				items = "ALL";
			}
			else
			{
				foreach ( string s in lb.SelectedItems )
				{
					items = items + s + ",";
				}
			}
			return items;
		}

		private int FindRecord( int filterID )
		{
			int rec = 0;

			// Find the Correspondence Record
			for ( int i = 0; i < m_wSettings.CorrTypesList.Count; i++ )
			{
				if ( m_wSettings.CorrTypesList[i].filterID == filterID )
					rec = i;
			}

			return rec;
		}

		private int GetSelectedTemplateID()
		{
			int id = -1;
			if ( CcRangeRadioButton.Checked )
			{
				switch ( CorrTemplateDueDateComboBox.SelectedIndex )
				{
					case  0 : id = 0; break;
					case  1 : id = 1; break;
					case  2 : id = 2; break;
					case  3 : id = 3; break;
				}
			}
			else
			{
				switch ( CorrTemplateReminderComboBox.SelectedIndex )
				{
					case  0 : id = 7; break;
					case  1 : id = 8; break;
					case  2 : id = 9; break;
					case  3 : id = 4; break;
					case  4 : id = 5; break;
					case  5 : id = 6; break;
				}
			}

			return id;
		}

		private void SetSelectedTemplateID( int templateID )
		{
			switch ( templateID )
			{
				case  0 : CorrTemplateDueDateComboBox.SelectedIndex = 0; break;
				case  1 : CorrTemplateDueDateComboBox.SelectedIndex = 1; break;
				case  2 : CorrTemplateDueDateComboBox.SelectedIndex = 2; break;
				case  3 : CorrTemplateDueDateComboBox.SelectedIndex = 3; break;
				case  4 : CorrTemplateReminderComboBox.SelectedIndex = 3; break;
				case  5 : CorrTemplateReminderComboBox.SelectedIndex = 4; break;
				case  6 : CorrTemplateReminderComboBox.SelectedIndex = 5; break;
				case  7 : CorrTemplateReminderComboBox.SelectedIndex = 0; break;
				case  8 : CorrTemplateReminderComboBox.SelectedIndex = 1; break;
				case  9 : CorrTemplateReminderComboBox.SelectedIndex = 2; break;
			}
		}

		private int GetDaysBefore( bool useApptRange )
		{
			int d = -1;
			if ( useApptRange )
				d = (int)DaysBeforeApptNumericUpDown.Value;
			else
				d = (int)DaysBeforeDueDateNumericUpDown.Value;

			return d;
		}

		private void LoadSettings( int filterID )
		{
			// Get correct record in the list
			recID = FindRecord( filterID );

			typeID = m_wSettings.CorrTypesList[recID].typeID;

			// Select the correct entries in the list boxes
			SetSelectedBillingTypes();
			SetSelectedPrimaryProviders();
			SetSelectedApptProviders();
			SetSelectedCcTypes();

			CorrNameTextBox.Text			= m_wSettings.CorrTypesList[recID].corrName;

			ApptRangeRadioButton.Checked	= m_wSettings.CorrTypesList[recID].apptRange;
			if ( ApptRangeRadioButton.Checked )
			{
				DaysBeforeApptNumericUpDown.Value = m_wSettings.CorrTypesList[recID].daysBefore;
				CcRangePanel.Enabled = false;
			}
			else
			{
				DaysBeforeDueDateNumericUpDown.Value = m_wSettings.CorrTypesList[recID].daysBefore;
				ApptRangePanel.Enabled = false;
			}
			CcAttachedComboBox.Text = m_wSettings.CorrTypesList[recID].ccAttached;

			CcRangeRadioButton.Checked	= m_wSettings.CorrTypesList[recID].ccRange;
			CcDueWhenComboBox.Text = m_wSettings.CorrTypesList[recID].ccDueWhen;

			SetSelectedTemplateID( m_wSettings.CorrTypesList[recID].corrTemplate );

			ByAgeCheckBox.Checked			= m_wSettings.CorrTypesList[recID].byAge;
			AgeNumericUpDown.Value			= m_wSettings.CorrTypesList[recID].age;
			UnderRadioButton.Checked		= m_wSettings.CorrTypesList[recID].under;
			OverRadioButton.Checked			= !m_wSettings.CorrTypesList[recID].under;
		}

		private int ValidateSettings()
		{
			// Make sure that none of the required fields are blank
			int e = 0;
			string errorString = string.Empty;

			if ( CorrNameTextBox.Text.Length < 1 )
			{
				errorString += "A name must be selected for this view.\n";
				e++;
			}

			if ( ( CcAttachedComboBox.Text.Length + CcDueWhenComboBox.Text.Length ) < 1 )
			{
				errorString += "A Continuing Care Attached or Due Date option must be selected.\n";
				e++;
			}

			if ( GetSelectedTemplateID() == -1 )
			{
				errorString += "A template must be selected.\n";
				e++;
			}

			if ( GetSelectedItems( BillingTypesListBox, BillingTypesCheckBox ).Length < 1 )
			{
				errorString += "At least one Billing type must be selected.\n";
				e++;
			}

			if ( GetSelectedItems( CcTypesListBox, CcTypesCheckBox ).Length < 1 )
			{
				errorString += "At least one Continuing Care Type must be selected.\n";
				e++;
			}

			if ( GetSelectedItems( PrimaryProvListBox, PrimaryProvCheckBox ).Length < 1 )
			{
				errorString += "At least one Primary Provider must be selected.\n";
				e++;
			}

			if ( GetSelectedItems( ApptProvListBox, ApptProvCheckBox ).Length < 1 )
			{
				errorString += "At least one Appointment Provider must be selected.\n";
				e++;
			}

			if ( e > 0 )
				MessageBox.Show( errorString, "BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Stop );

			return e;
		}

		private void SaveSettings( ref CorrespondenceFilters cf )
		{
			cf.typeID			= typeID;
			cf.corrName			= CorrNameTextBox.Text;
			cf.apptRange		= ApptRangeRadioButton.Checked;
			cf.daysBefore		= GetDaysBefore( ApptRangeRadioButton.Checked );
			cf.ccAttached		= CcAttachedComboBox.Text;
			cf.ccRange			= CcRangeRadioButton.Checked;
			cf.ccDueWhen		= CcDueWhenComboBox.Text;
			cf.corrTemplate		= GetSelectedTemplateID();
			cf.byAge			= ByAgeCheckBox.Checked;
			cf.under			= UnderRadioButton.Checked;
			cf.age				= (int)AgeNumericUpDown.Value;

			cf.billingTypes		= GetSelectedBillingTypes();
			cf.ccTypes			= GetSelectedCcTypes();
			cf.primaryProv		= GetSelectedItems( PrimaryProvListBox, PrimaryProvCheckBox );
			cf.apptProv			= GetSelectedItems( ApptProvListBox, ApptProvCheckBox );

			m_wSettings.lastFilterIDUsed++;
			cf.filterID = m_wSettings.lastFilterIDUsed;
		}
		
		private void SaveSettings()
		{
			CorrespondenceFilters cf = new CorrespondenceFilters();

			// Save or update the record
			if ( newCorrespondence )
			{
				SaveSettings( ref cf );

				// Get the next typeID
				cf.typeID = GetNextTypeID();

				// Add record in the correct spot
				m_wSettings.CorrTypesList.Add( cf );
			}
			else
			{
				// Save/Update the record
				cf = m_wSettings.CorrTypesList[recID];
				SaveSettings( ref cf );
			}
		}

		private string GetSelectedBillingTypes()
		{
			string types = string.Empty;
			if ( BillingTypesCheckBox.Checked )
			{
				types = "ALL";
			}
			else
			{
				foreach( int i in BillingTypesListBox.SelectedIndices )
				{
					types += i.ToString();
					types += ",";
				}
				types = types.TrimEnd( ',' );
			}

			return types;
		}

		private string GetSelectedCcTypes()
		{
			string types = string.Empty;
			if ( CcTypesCheckBox.Checked )
			{
				types = "ALL";
			}
			else
			{
				foreach( string s in CcTypesListBox.SelectedItems )
				{
					string[] t = s.Split( '\t' );
					types += t[0];
					types += ",";
				}
				types = types.TrimEnd( ',' );
			}

			return types;
		}

		private int GetNextTypeID()
		{
			// Find the largest typeID and increment by one
			int id = 0;
			for ( int i = 0; i < m_wSettings.CorrTypesList.Count; i++ )
			{
				if ( m_wSettings.CorrTypesList[i].typeID > id )
					id = m_wSettings.CorrTypesList[i].typeID;
			}

			return ++id;
		}

		#endregion

		#region Form Events

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			if ( ValidateSettings() == 0 )
			{
				SaveSettings();
				Close();
			}
		}

		private void SelectAll( ListBox lb, bool b )
		{
			for ( int i = 0; i < lb.Items.Count; i++ )
				lb.SetSelected( i, b );

			lb.Refresh();
		}

		private void BillingTypesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BillingTypesCheckBox.Checked = BillingTypesListBox.Items.Count == BillingTypesListBox.SelectedItems.Count;
		}

		private void CcTypesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CcTypesCheckBox.Checked = CcTypesListBox.Items.Count == CcTypesListBox.SelectedItems.Count;
		}

		private void PrimaryProvListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PrimaryProvCheckBox.Checked = PrimaryProvListBox.Items.Count == PrimaryProvListBox.SelectedItems.Count;
		}

		private void ApptProvListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ApptProvCheckBox.Checked = ApptProvListBox.Items.Count == ApptProvListBox.SelectedItems.Count;
		}

		#endregion

		#region Check Event Handlers

		private void CcTypesCheckBox_Click(object sender, System.EventArgs e)
		{
			SelectAll( CcTypesListBox, CcTypesCheckBox.Checked );
		}

		private void BillingTypesCheckBox_Click(object sender, System.EventArgs e)
		{
			SelectAll( BillingTypesListBox, BillingTypesCheckBox.Checked );
		}

		private void PrimaryProvCheckBox_Click(object sender, System.EventArgs e)
		{
			SelectAll( PrimaryProvListBox, PrimaryProvCheckBox.Checked );
		}

		private void ApptProvCheckBox_Click(object sender, System.EventArgs e)
		{
			SelectAll( ApptProvListBox, ApptProvCheckBox.Checked );
		}
		#endregion

		#region Link Events

		private void ViewEditReminderTemplateLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			DisplayTemplate();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			DisplayTemplate();
		}

		/// <summary>
		/// Builds the URL and Displays the selected template in the browser.
		/// </summary>
		private void DisplayTemplate()
		{
			int templateID = GetSelectedTemplateID();

			if ( templateID == -1 )
				return;

			string url = "https://";

			switch ( templateID )
			{
				case 2 : templateID = 6; break;
				case 3 : templateID = 7; break;
				case 4 : templateID = 2; break;
				case 5 : templateID = 3; break;
				case 6 : templateID = 8; break;
				case 7 : templateID = 4; break;
				case 8 : templateID = 5; break;
			}
			// Increment by one
			templateID++;

			// Encrypt the login and pass string
			string token = String.Format( "username={0}, password={1}",
				m_wSettings.WebSyncSettings.userID, m_wSettings.WebSyncSettings.password );
			string token2;
			Encryption.EncryptURL( "rtoken=", token, out token2 );

			url += BridaToLegacyLink.GetIdentPath();
			url += "/outside_login.jsp?";
			url += token2;
			url += "&goto=/practice/correspondence/edit_cards.jsp&cardtype=";
			url += templateID.ToString();

			// Launch browser to display template page
			System.Diagnostics.Process.Start( url );
		}
		#endregion

		#region Help Events

		private void HelpLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string path = "https://" + m_wSettings.webServer + "/outside_login.jsp";
			string vars = "goto=ecentral_help";
			vars += "&help_url=help/WebSync_Setup_Wizard/";
			vars += "Correspondence/Edit_Correspondence.htm";
			BridaToLegacyLink.OpenWebPage( path, vars );
		}

		#endregion

		private void CcAttachedComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// CC types only selectable for "Only With" & "<ALL>"
			if ( ( CcAttachedComboBox.Text == "Only With" ) || ( CcAttachedComboBox.Text == "<ALL>" ) )
				CcTypeGroupBox.Enabled = true;
			else
				CcTypeGroupBox.Enabled = false;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCorrespondence));
			this.CorrNameLabel = new System.Windows.Forms.Label();
			this.CorrNameTextBox = new System.Windows.Forms.TextBox();
			this.NoteLabel = new System.Windows.Forms.Label();
			this.CcRangePanel = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.CorrTemplateDueDateComboBox = new System.Windows.Forms.ComboBox();
			this.SelectDueDateTemplateLabel = new System.Windows.Forms.Label();
			this.DueDateLabel = new System.Windows.Forms.Label();
			this.CcDueWhenComboBox = new System.Windows.Forms.ComboBox();
			this.DaysBeforeDueDateLabel = new System.Windows.Forms.Label();
			this.DaysBeforeDueDateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.CcRangeRadioButton = new System.Windows.Forms.RadioButton();
			this.ApptRangePanel = new System.Windows.Forms.Panel();
			this.ViewEditReminderTemplateLinkLabel = new System.Windows.Forms.LinkLabel();
			this.CorrTemplateReminderComboBox = new System.Windows.Forms.ComboBox();
			this.SelectReminderTemplateLabel = new System.Windows.Forms.Label();
			this.CCAttachedLabel = new System.Windows.Forms.Label();
			this.CcAttachedComboBox = new System.Windows.Forms.ComboBox();
			this.DaysBeforeAppointmentLabel = new System.Windows.Forms.Label();
			this.DaysBeforeApptNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.ApptRangeRadioButton = new System.Windows.Forms.RadioButton();
			this.CcTypesCheckBox = new System.Windows.Forms.CheckBox();
			this.CcTypesListBox = new System.Windows.Forms.ListBox();
			this.AppointmentLabel = new System.Windows.Forms.Label();
			this.PrimaryLabel = new System.Windows.Forms.Label();
			this.ApptProvCheckBox = new System.Windows.Forms.CheckBox();
			this.PrimaryProvCheckBox = new System.Windows.Forms.CheckBox();
			this.ApptProvListBox = new System.Windows.Forms.ListBox();
			this.PrimaryProvListBox = new System.Windows.Forms.ListBox();
			this.BillingTypesCheckBox = new System.Windows.Forms.CheckBox();
			this.BillingTypesListBox = new System.Windows.Forms.ListBox();
			this.ByAgePanel = new System.Windows.Forms.Panel();
			this.AgeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.OverRadioButton = new System.Windows.Forms.RadioButton();
			this.UnderRadioButton = new System.Windows.Forms.RadioButton();
			this.ByAgeCheckBox = new System.Windows.Forms.CheckBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.CnclButton = new System.Windows.Forms.Button();
			this.HelpLinkLabel = new System.Windows.Forms.LinkLabel();
			this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
			this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
			this.CcTypeGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.ProviderGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.rallatoGroupBox5 = new Rallato.Controls.RallatoGroupBox();
			this.CcRangePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DaysBeforeDueDateNumericUpDown)).BeginInit();
			this.ApptRangePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DaysBeforeApptNumericUpDown)).BeginInit();
			this.ByAgePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AgeNumericUpDown)).BeginInit();
			this.rallatoGroupBox1.SuspendLayout();
			this.rallatoGroupBox2.SuspendLayout();
			this.CcTypeGroupBox.SuspendLayout();
			this.ProviderGroupBox.SuspendLayout();
			this.rallatoGroupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// CorrNameLabel
			// 
			this.CorrNameLabel.AutoSize = true;
			this.CorrNameLabel.BackColor = System.Drawing.Color.Transparent;
			this.CorrNameLabel.Location = new System.Drawing.Point(15, 19);
			this.CorrNameLabel.Name = "CorrNameLabel";
			this.CorrNameLabel.Size = new System.Drawing.Size(119, 13);
			this.CorrNameLabel.TabIndex = 0;
			this.CorrNameLabel.Text = "Correspondence Name:";
			// 
			// CorrNameTextBox
			// 
			this.CorrNameTextBox.Location = new System.Drawing.Point(150, 16);
			this.CorrNameTextBox.MaxLength = 100;
			this.CorrNameTextBox.Name = "CorrNameTextBox";
			this.CorrNameTextBox.Size = new System.Drawing.Size(435, 20);
			this.CorrNameTextBox.TabIndex = 0;
			// 
			// NoteLabel
			// 
			this.NoteLabel.AutoSize = true;
			this.NoteLabel.BackColor = System.Drawing.Color.Transparent;
			this.NoteLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.NoteLabel.Location = new System.Drawing.Point(44, 48);
			this.NoteLabel.MinimumSize = new System.Drawing.Size(650, 0);
			this.NoteLabel.Name = "NoteLabel";
			this.NoteLabel.Size = new System.Drawing.Size(650, 15);
			this.NoteLabel.TabIndex = 1;
			this.NoteLabel.Text = "NOTE: The Appointment and Continuing Care Range criteria will be used to calculate" +
    " future date ranges based on the upload date.";
			// 
			// CcRangePanel
			// 
			this.CcRangePanel.Controls.Add(this.linkLabel1);
			this.CcRangePanel.Controls.Add(this.CorrTemplateDueDateComboBox);
			this.CcRangePanel.Controls.Add(this.SelectDueDateTemplateLabel);
			this.CcRangePanel.Controls.Add(this.DueDateLabel);
			this.CcRangePanel.Controls.Add(this.CcDueWhenComboBox);
			this.CcRangePanel.Controls.Add(this.DaysBeforeDueDateLabel);
			this.CcRangePanel.Controls.Add(this.DaysBeforeDueDateNumericUpDown);
			this.CcRangePanel.Enabled = false;
			this.CcRangePanel.Location = new System.Drawing.Point(35, 198);
			this.CcRangePanel.Name = "CcRangePanel";
			this.CcRangePanel.Size = new System.Drawing.Size(182, 124);
			this.CcRangePanel.TabIndex = 3;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(69, 104);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(100, 13);
			this.linkLabel1.TabIndex = 3;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "View/Edit Template";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// CorrTemplateDueDateComboBox
			// 
			this.CorrTemplateDueDateComboBox.FormattingEnabled = true;
			this.CorrTemplateDueDateComboBox.Items.AddRange(new object[] {
            "1-Continuing Care Due",
            "2-Continuing Care Due",
            "3-Continuing Care Due",
            "4-Continuing Care Due"});
			this.CorrTemplateDueDateComboBox.Location = new System.Drawing.Point(3, 69);
			this.CorrTemplateDueDateComboBox.Name = "CorrTemplateDueDateComboBox";
			this.CorrTemplateDueDateComboBox.Size = new System.Drawing.Size(162, 21);
			this.CorrTemplateDueDateComboBox.TabIndex = 2;
			// 
			// SelectDueDateTemplateLabel
			// 
			this.SelectDueDateTemplateLabel.AutoSize = true;
			this.SelectDueDateTemplateLabel.Location = new System.Drawing.Point(0, 53);
			this.SelectDueDateTemplateLabel.Name = "SelectDueDateTemplateLabel";
			this.SelectDueDateTemplateLabel.Size = new System.Drawing.Size(87, 13);
			this.SelectDueDateTemplateLabel.TabIndex = 9;
			this.SelectDueDateTemplateLabel.Text = "Select Template:";
			// 
			// DueDateLabel
			// 
			this.DueDateLabel.AutoSize = true;
			this.DueDateLabel.Location = new System.Drawing.Point(98, 37);
			this.DueDateLabel.Name = "DueDateLabel";
			this.DueDateLabel.Size = new System.Drawing.Size(53, 13);
			this.DueDateLabel.TabIndex = 8;
			this.DueDateLabel.Text = "Due Date";
			// 
			// CcDueWhenComboBox
			// 
			this.CcDueWhenComboBox.FormattingEnabled = true;
			this.CcDueWhenComboBox.Items.AddRange(new object[] {
            "Future Due",
            "Past Due"});
			this.CcDueWhenComboBox.Location = new System.Drawing.Point(3, 29);
			this.CcDueWhenComboBox.Name = "CcDueWhenComboBox";
			this.CcDueWhenComboBox.Size = new System.Drawing.Size(89, 21);
			this.CcDueWhenComboBox.TabIndex = 1;
			// 
			// DaysBeforeDueDateLabel
			// 
			this.DaysBeforeDueDateLabel.AutoSize = true;
			this.DaysBeforeDueDateLabel.Location = new System.Drawing.Point(46, 5);
			this.DaysBeforeDueDateLabel.Name = "DaysBeforeDueDateLabel";
			this.DaysBeforeDueDateLabel.Size = new System.Drawing.Size(88, 13);
			this.DaysBeforeDueDateLabel.TabIndex = 2;
			this.DaysBeforeDueDateLabel.Text = "days before/after";
			// 
			// DaysBeforeDueDateNumericUpDown
			// 
			this.DaysBeforeDueDateNumericUpDown.Location = new System.Drawing.Point(3, 3);
			this.DaysBeforeDueDateNumericUpDown.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
			this.DaysBeforeDueDateNumericUpDown.Name = "DaysBeforeDueDateNumericUpDown";
			this.DaysBeforeDueDateNumericUpDown.Size = new System.Drawing.Size(44, 20);
			this.DaysBeforeDueDateNumericUpDown.TabIndex = 0;
			this.DaysBeforeDueDateNumericUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// CcRangeRadioButton
			// 
			this.CcRangeRadioButton.AutoSize = true;
			this.CcRangeRadioButton.Location = new System.Drawing.Point(15, 175);
			this.CcRangeRadioButton.Name = "CcRangeRadioButton";
			this.CcRangeRadioButton.Size = new System.Drawing.Size(149, 17);
			this.CcRangeRadioButton.TabIndex = 2;
			this.CcRangeRadioButton.Text = "Continuing Care Due Date";
			this.CcRangeRadioButton.UseVisualStyleBackColor = true;
			this.CcRangeRadioButton.CheckedChanged += new System.EventHandler(this.ContinuingCareDueDateRadioButton_CheckedChanged);
			// 
			// ApptRangePanel
			// 
			this.ApptRangePanel.Controls.Add(this.ViewEditReminderTemplateLinkLabel);
			this.ApptRangePanel.Controls.Add(this.CorrTemplateReminderComboBox);
			this.ApptRangePanel.Controls.Add(this.SelectReminderTemplateLabel);
			this.ApptRangePanel.Controls.Add(this.CCAttachedLabel);
			this.ApptRangePanel.Controls.Add(this.CcAttachedComboBox);
			this.ApptRangePanel.Controls.Add(this.DaysBeforeAppointmentLabel);
			this.ApptRangePanel.Controls.Add(this.DaysBeforeApptNumericUpDown);
			this.ApptRangePanel.Location = new System.Drawing.Point(35, 45);
			this.ApptRangePanel.Name = "ApptRangePanel";
			this.ApptRangePanel.Size = new System.Drawing.Size(182, 124);
			this.ApptRangePanel.TabIndex = 1;
			// 
			// ViewEditReminderTemplateLinkLabel
			// 
			this.ViewEditReminderTemplateLinkLabel.AutoSize = true;
			this.ViewEditReminderTemplateLinkLabel.Location = new System.Drawing.Point(69, 104);
			this.ViewEditReminderTemplateLinkLabel.Name = "ViewEditReminderTemplateLinkLabel";
			this.ViewEditReminderTemplateLinkLabel.Size = new System.Drawing.Size(100, 13);
			this.ViewEditReminderTemplateLinkLabel.TabIndex = 3;
			this.ViewEditReminderTemplateLinkLabel.TabStop = true;
			this.ViewEditReminderTemplateLinkLabel.Text = "View/Edit Template";
			this.ViewEditReminderTemplateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ViewEditReminderTemplateLinkLabel_LinkClicked);
			// 
			// CorrTemplateReminderComboBox
			// 
			this.CorrTemplateReminderComboBox.FormattingEnabled = true;
			this.CorrTemplateReminderComboBox.Items.AddRange(new object[] {
            "1-Appointment Reminder",
            "2-Appointment Reminder",
            "3-Appointment Reminder",
            "1-Continuing Care Reminder",
            "2-Continuing Care Reminder",
            "3-Continuing Care Reminder"});
			this.CorrTemplateReminderComboBox.Location = new System.Drawing.Point(3, 69);
			this.CorrTemplateReminderComboBox.Name = "CorrTemplateReminderComboBox";
			this.CorrTemplateReminderComboBox.Size = new System.Drawing.Size(162, 21);
			this.CorrTemplateReminderComboBox.TabIndex = 2;
			// 
			// SelectReminderTemplateLabel
			// 
			this.SelectReminderTemplateLabel.AutoSize = true;
			this.SelectReminderTemplateLabel.Location = new System.Drawing.Point(0, 53);
			this.SelectReminderTemplateLabel.Name = "SelectReminderTemplateLabel";
			this.SelectReminderTemplateLabel.Size = new System.Drawing.Size(87, 13);
			this.SelectReminderTemplateLabel.TabIndex = 4;
			this.SelectReminderTemplateLabel.Text = "Select Template:";
			// 
			// CCAttachedLabel
			// 
			this.CCAttachedLabel.AutoSize = true;
			this.CCAttachedLabel.Location = new System.Drawing.Point(98, 37);
			this.CCAttachedLabel.Name = "CCAttachedLabel";
			this.CCAttachedLabel.Size = new System.Drawing.Size(67, 13);
			this.CCAttachedLabel.TabIndex = 3;
			this.CCAttachedLabel.Text = "CC Attached";
			// 
			// CcAttachedComboBox
			// 
			this.CcAttachedComboBox.FormattingEnabled = true;
			this.CcAttachedComboBox.Items.AddRange(new object[] {
            "<ALL>",
            "Only With",
            "Only Without"});
			this.CcAttachedComboBox.Location = new System.Drawing.Point(3, 29);
			this.CcAttachedComboBox.Name = "CcAttachedComboBox";
			this.CcAttachedComboBox.Size = new System.Drawing.Size(89, 21);
			this.CcAttachedComboBox.TabIndex = 1;
			this.CcAttachedComboBox.SelectedIndexChanged += new System.EventHandler(this.CcAttachedComboBox_SelectedIndexChanged);
			// 
			// DaysBeforeAppointmentLabel
			// 
			this.DaysBeforeAppointmentLabel.AutoSize = true;
			this.DaysBeforeAppointmentLabel.Location = new System.Drawing.Point(46, 5);
			this.DaysBeforeAppointmentLabel.Name = "DaysBeforeAppointmentLabel";
			this.DaysBeforeAppointmentLabel.Size = new System.Drawing.Size(123, 13);
			this.DaysBeforeAppointmentLabel.TabIndex = 1;
			this.DaysBeforeAppointmentLabel.Text = "days before appointment";
			// 
			// DaysBeforeApptNumericUpDown
			// 
			this.DaysBeforeApptNumericUpDown.Location = new System.Drawing.Point(3, 3);
			this.DaysBeforeApptNumericUpDown.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
			this.DaysBeforeApptNumericUpDown.Name = "DaysBeforeApptNumericUpDown";
			this.DaysBeforeApptNumericUpDown.Size = new System.Drawing.Size(44, 20);
			this.DaysBeforeApptNumericUpDown.TabIndex = 0;
			this.DaysBeforeApptNumericUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// ApptRangeRadioButton
			// 
			this.ApptRangeRadioButton.AutoSize = true;
			this.ApptRangeRadioButton.Checked = true;
			this.ApptRangeRadioButton.Location = new System.Drawing.Point(15, 22);
			this.ApptRangeRadioButton.Name = "ApptRangeRadioButton";
			this.ApptRangeRadioButton.Size = new System.Drawing.Size(84, 17);
			this.ApptRangeRadioButton.TabIndex = 0;
			this.ApptRangeRadioButton.TabStop = true;
			this.ApptRangeRadioButton.Text = "Appointment";
			this.ApptRangeRadioButton.UseVisualStyleBackColor = true;
			this.ApptRangeRadioButton.CheckedChanged += new System.EventHandler(this.AppointmentRadioButton_CheckedChanged);
			// 
			// CcTypesCheckBox
			// 
			this.CcTypesCheckBox.AutoSize = true;
			this.CcTypesCheckBox.Checked = true;
			this.CcTypesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CcTypesCheckBox.Location = new System.Drawing.Point(15, 168);
			this.CcTypesCheckBox.Name = "CcTypesCheckBox";
			this.CcTypesCheckBox.Size = new System.Drawing.Size(37, 17);
			this.CcTypesCheckBox.TabIndex = 1;
			this.CcTypesCheckBox.Text = "All";
			this.CcTypesCheckBox.UseVisualStyleBackColor = true;
			this.CcTypesCheckBox.Click += new System.EventHandler(this.CcTypesCheckBox_Click);
			// 
			// CcTypesListBox
			// 
			this.CcTypesListBox.ColumnWidth = 50;
			this.CcTypesListBox.HorizontalScrollbar = true;
			this.CcTypesListBox.Location = new System.Drawing.Point(14, 28);
			this.CcTypesListBox.Name = "CcTypesListBox";
			this.CcTypesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.CcTypesListBox.Size = new System.Drawing.Size(207, 134);
			this.CcTypesListBox.TabIndex = 0;
			this.CcTypesListBox.SelectedIndexChanged += new System.EventHandler(this.CcTypesListBox_SelectedIndexChanged);
			// 
			// AppointmentLabel
			// 
			this.AppointmentLabel.AutoSize = true;
			this.AppointmentLabel.Location = new System.Drawing.Point(125, 23);
			this.AppointmentLabel.Name = "AppointmentLabel";
			this.AppointmentLabel.Size = new System.Drawing.Size(66, 13);
			this.AppointmentLabel.TabIndex = 5;
			this.AppointmentLabel.Text = "Appointment";
			// 
			// PrimaryLabel
			// 
			this.PrimaryLabel.AutoSize = true;
			this.PrimaryLabel.Location = new System.Drawing.Point(9, 23);
			this.PrimaryLabel.Name = "PrimaryLabel";
			this.PrimaryLabel.Size = new System.Drawing.Size(41, 13);
			this.PrimaryLabel.TabIndex = 4;
			this.PrimaryLabel.Text = "Primary";
			// 
			// ApptProvCheckBox
			// 
			this.ApptProvCheckBox.AutoSize = true;
			this.ApptProvCheckBox.Checked = true;
			this.ApptProvCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ApptProvCheckBox.Location = new System.Drawing.Point(127, 115);
			this.ApptProvCheckBox.Name = "ApptProvCheckBox";
			this.ApptProvCheckBox.Size = new System.Drawing.Size(37, 17);
			this.ApptProvCheckBox.TabIndex = 3;
			this.ApptProvCheckBox.Text = "All";
			this.ApptProvCheckBox.UseVisualStyleBackColor = true;
			this.ApptProvCheckBox.Click += new System.EventHandler(this.ApptProvCheckBox_Click);
			// 
			// PrimaryProvCheckBox
			// 
			this.PrimaryProvCheckBox.AutoSize = true;
			this.PrimaryProvCheckBox.Checked = true;
			this.PrimaryProvCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PrimaryProvCheckBox.Location = new System.Drawing.Point(13, 115);
			this.PrimaryProvCheckBox.Name = "PrimaryProvCheckBox";
			this.PrimaryProvCheckBox.Size = new System.Drawing.Size(37, 17);
			this.PrimaryProvCheckBox.TabIndex = 2;
			this.PrimaryProvCheckBox.Text = "All";
			this.PrimaryProvCheckBox.UseVisualStyleBackColor = true;
			this.PrimaryProvCheckBox.Click += new System.EventHandler(this.PrimaryProvCheckBox_Click);
			// 
			// ApptProvListBox
			// 
			this.ApptProvListBox.FormattingEnabled = true;
			this.ApptProvListBox.Location = new System.Drawing.Point(126, 40);
			this.ApptProvListBox.Name = "ApptProvListBox";
			this.ApptProvListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.ApptProvListBox.Size = new System.Drawing.Size(95, 69);
			this.ApptProvListBox.TabIndex = 1;
			this.ApptProvListBox.SelectedIndexChanged += new System.EventHandler(this.ApptProvListBox_SelectedIndexChanged);
			// 
			// PrimaryProvListBox
			// 
			this.PrimaryProvListBox.FormattingEnabled = true;
			this.PrimaryProvListBox.Location = new System.Drawing.Point(12, 39);
			this.PrimaryProvListBox.Name = "PrimaryProvListBox";
			this.PrimaryProvListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.PrimaryProvListBox.Size = new System.Drawing.Size(95, 69);
			this.PrimaryProvListBox.TabIndex = 0;
			this.PrimaryProvListBox.SelectedIndexChanged += new System.EventHandler(this.PrimaryProvListBox_SelectedIndexChanged);
			// 
			// BillingTypesCheckBox
			// 
			this.BillingTypesCheckBox.AutoSize = true;
			this.BillingTypesCheckBox.Checked = true;
			this.BillingTypesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.BillingTypesCheckBox.Location = new System.Drawing.Point(15, 198);
			this.BillingTypesCheckBox.Name = "BillingTypesCheckBox";
			this.BillingTypesCheckBox.Size = new System.Drawing.Size(37, 17);
			this.BillingTypesCheckBox.TabIndex = 3;
			this.BillingTypesCheckBox.Text = "All";
			this.BillingTypesCheckBox.UseVisualStyleBackColor = true;
			this.BillingTypesCheckBox.Click += new System.EventHandler(this.BillingTypesCheckBox_Click);
			// 
			// BillingTypesListBox
			// 
			this.BillingTypesListBox.FormattingEnabled = true;
			this.BillingTypesListBox.Location = new System.Drawing.Point(14, 28);
			this.BillingTypesListBox.Name = "BillingTypesListBox";
			this.BillingTypesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.BillingTypesListBox.Size = new System.Drawing.Size(207, 160);
			this.BillingTypesListBox.TabIndex = 2;
			this.BillingTypesListBox.SelectedIndexChanged += new System.EventHandler(this.BillingTypesListBox_SelectedIndexChanged);
			// 
			// ByAgePanel
			// 
			this.ByAgePanel.Controls.Add(this.AgeNumericUpDown);
			this.ByAgePanel.Controls.Add(this.OverRadioButton);
			this.ByAgePanel.Controls.Add(this.UnderRadioButton);
			this.ByAgePanel.Enabled = false;
			this.ByAgePanel.Location = new System.Drawing.Point(20, 47);
			this.ByAgePanel.Name = "ByAgePanel";
			this.ByAgePanel.Size = new System.Drawing.Size(200, 37);
			this.ByAgePanel.TabIndex = 4;
			// 
			// AgeNumericUpDown
			// 
			this.AgeNumericUpDown.Location = new System.Drawing.Point(133, 4);
			this.AgeNumericUpDown.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.AgeNumericUpDown.Name = "AgeNumericUpDown";
			this.AgeNumericUpDown.Size = new System.Drawing.Size(37, 20);
			this.AgeNumericUpDown.TabIndex = 6;
			this.AgeNumericUpDown.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
			// 
			// OverRadioButton
			// 
			this.OverRadioButton.AutoSize = true;
			this.OverRadioButton.Location = new System.Drawing.Point(79, 4);
			this.OverRadioButton.Name = "OverRadioButton";
			this.OverRadioButton.Size = new System.Drawing.Size(48, 17);
			this.OverRadioButton.TabIndex = 5;
			this.OverRadioButton.Text = "Over";
			this.OverRadioButton.UseVisualStyleBackColor = true;
			// 
			// UnderRadioButton
			// 
			this.UnderRadioButton.AutoSize = true;
			this.UnderRadioButton.Checked = true;
			this.UnderRadioButton.Location = new System.Drawing.Point(18, 4);
			this.UnderRadioButton.Name = "UnderRadioButton";
			this.UnderRadioButton.Size = new System.Drawing.Size(54, 17);
			this.UnderRadioButton.TabIndex = 4;
			this.UnderRadioButton.TabStop = true;
			this.UnderRadioButton.Text = "Under";
			this.UnderRadioButton.UseVisualStyleBackColor = true;
			// 
			// ByAgeCheckBox
			// 
			this.ByAgeCheckBox.AutoSize = true;
			this.ByAgeCheckBox.Location = new System.Drawing.Point(20, 24);
			this.ByAgeCheckBox.Name = "ByAgeCheckBox";
			this.ByAgeCheckBox.Size = new System.Drawing.Size(182, 17);
			this.ByAgeCheckBox.TabIndex = 0;
			this.ByAgeCheckBox.Text = "Include Patient According to Age";
			this.ByAgeCheckBox.UseVisualStyleBackColor = true;
			this.ByAgeCheckBox.CheckedChanged += new System.EventHandler(this.PatientAgeCheckBox_CheckedChanged);
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point(579, 421);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.TabIndex = 7;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// CnclButton
			// 
			this.CnclButton.Location = new System.Drawing.Point(666, 421);
			this.CnclButton.Name = "CnclButton";
			this.CnclButton.Size = new System.Drawing.Size(75, 23);
			this.CnclButton.TabIndex = 8;
			this.CnclButton.Text = "Cancel";
			this.CnclButton.UseVisualStyleBackColor = true;
			this.CnclButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// HelpLinkLabel
			// 
			this.HelpLinkLabel.AutoSize = true;
			this.HelpLinkLabel.BackColor = System.Drawing.Color.Transparent;
			this.HelpLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpLinkLabel.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.icon_help_with_circle22;
			this.HelpLinkLabel.LinkColor = System.Drawing.Color.Transparent;
			this.HelpLinkLabel.Location = new System.Drawing.Point(704, 9);
			this.HelpLinkLabel.Name = "HelpLinkLabel";
			this.HelpLinkLabel.Size = new System.Drawing.Size(22, 24);
			this.HelpLinkLabel.TabIndex = 9;
			this.HelpLinkLabel.TabStop = true;
			this.HelpLinkLabel.Text = "  ";
			this.HelpLinkLabel.VisitedLinkColor = System.Drawing.Color.Transparent;
			this.HelpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HelpLinkLabel_LinkClicked);
			// 
			// rallatoGroupBox1
			// 
			this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox1.Controls.Add(this.ByAgePanel);
			this.rallatoGroupBox1.Controls.Add(this.ByAgeCheckBox);
			this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.OutlookGroup;
			this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox1.Location = new System.Drawing.Point(506, 314);
			this.rallatoGroupBox1.Name = "rallatoGroupBox1";
			this.rallatoGroupBox1.Size = new System.Drawing.Size(235, 100);
			this.rallatoGroupBox1.TabIndex = 6;
			this.rallatoGroupBox1.TabStop = false;
			this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.BottomTop;
			this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
			this.rallatoGroupBox1.Text = "Select Age";
			// 
			// rallatoGroupBox2
			// 
			this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox2.Controls.Add(this.BillingTypesCheckBox);
			this.rallatoGroupBox2.Controls.Add(this.BillingTypesListBox);
			this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.OutlookGroup;
			this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox2.Location = new System.Drawing.Point(506, 76);
			this.rallatoGroupBox2.Name = "rallatoGroupBox2";
			this.rallatoGroupBox2.Size = new System.Drawing.Size(235, 227);
			this.rallatoGroupBox2.TabIndex = 5;
			this.rallatoGroupBox2.TabStop = false;
			this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.BottomTop;
			this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
			this.rallatoGroupBox2.Text = "Select Billing Type(s)";
			// 
			// CcTypeGroupBox
			// 
			this.CcTypeGroupBox.BackColor = System.Drawing.Color.Transparent;
			this.CcTypeGroupBox.Controls.Add(this.CcTypesCheckBox);
			this.CcTypeGroupBox.Controls.Add(this.CcTypesListBox);
			this.CcTypeGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.CcTypeGroupBox.GradientColor2 = System.Drawing.Color.White;
			this.CcTypeGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.OutlookGroup;
			this.CcTypeGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.CcTypeGroupBox.Location = new System.Drawing.Point(259, 76);
			this.CcTypeGroupBox.Name = "CcTypeGroupBox";
			this.CcTypeGroupBox.Size = new System.Drawing.Size(235, 195);
			this.CcTypeGroupBox.TabIndex = 3;
			this.CcTypeGroupBox.TabStop = false;
			this.CcTypeGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.BottomTop;
			this.CcTypeGroupBox.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.CcTypeGroupBox.UseBackgroundGradientInTitle = false;
			this.CcTypeGroupBox.Text = "Select Continuing Care Type";
			// 
			// ProviderGroupBox
			// 
			this.ProviderGroupBox.BackColor = System.Drawing.Color.Transparent;
			this.ProviderGroupBox.Controls.Add(this.AppointmentLabel);
			this.ProviderGroupBox.Controls.Add(this.ApptProvListBox);
			this.ProviderGroupBox.Controls.Add(this.PrimaryLabel);
			this.ProviderGroupBox.Controls.Add(this.PrimaryProvListBox);
			this.ProviderGroupBox.Controls.Add(this.ApptProvCheckBox);
			this.ProviderGroupBox.Controls.Add(this.PrimaryProvCheckBox);
			this.ProviderGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.ProviderGroupBox.GradientColor2 = System.Drawing.Color.White;
			this.ProviderGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.OutlookGroup;
			this.ProviderGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.ProviderGroupBox.Location = new System.Drawing.Point(259, 277);
			this.ProviderGroupBox.Name = "ProviderGroupBox";
			this.ProviderGroupBox.Size = new System.Drawing.Size(235, 137);
			this.ProviderGroupBox.TabIndex = 4;
			this.ProviderGroupBox.TabStop = false;
			this.ProviderGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.BottomTop;
			this.ProviderGroupBox.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.ProviderGroupBox.UseBackgroundGradientInTitle = false;
			this.ProviderGroupBox.Text = "Select Provider";
			// 
			// rallatoGroupBox5
			// 
			this.rallatoGroupBox5.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox5.Controls.Add(this.CcRangePanel);
			this.rallatoGroupBox5.Controls.Add(this.CcRangeRadioButton);
			this.rallatoGroupBox5.Controls.Add(this.ApptRangeRadioButton);
			this.rallatoGroupBox5.Controls.Add(this.ApptRangePanel);
			this.rallatoGroupBox5.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox5.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox5.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.OutlookGroup;
			this.rallatoGroupBox5.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox5.Location = new System.Drawing.Point(12, 76);
			this.rallatoGroupBox5.Name = "rallatoGroupBox5";
			this.rallatoGroupBox5.Size = new System.Drawing.Size(235, 338);
			this.rallatoGroupBox5.TabIndex = 2;
			this.rallatoGroupBox5.TabStop = false;
			this.rallatoGroupBox5.TextOrientation = Rallato.Controls.ETextOrientation.BottomTop;
			this.rallatoGroupBox5.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox5.UseBackgroundGradientInTitle = false;
			this.rallatoGroupBox5.Text = "Reminder Range";
			// 
			// EditCorrespondence
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(752, 453);
			this.Controls.Add(this.rallatoGroupBox5);
			this.Controls.Add(this.ProviderGroupBox);
			this.Controls.Add(this.CcTypeGroupBox);
			this.Controls.Add(this.rallatoGroupBox2);
			this.Controls.Add(this.rallatoGroupBox1);
			this.Controls.Add(this.HelpLinkLabel);
			this.Controls.Add(this.CnclButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.NoteLabel);
			this.Controls.Add(this.CorrNameTextBox);
			this.Controls.Add(this.CorrNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EditCorrespondence";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebSync Wizard - Edit Correspondence";
			this.CcRangePanel.ResumeLayout(false);
			this.CcRangePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DaysBeforeDueDateNumericUpDown)).EndInit();
			this.ApptRangePanel.ResumeLayout(false);
			this.ApptRangePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DaysBeforeApptNumericUpDown)).EndInit();
			this.ByAgePanel.ResumeLayout(false);
			this.ByAgePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.AgeNumericUpDown)).EndInit();
			this.rallatoGroupBox1.ResumeLayout(false);
			this.rallatoGroupBox1.PerformLayout();
			this.rallatoGroupBox2.ResumeLayout(false);
			this.rallatoGroupBox2.PerformLayout();
			this.CcTypeGroupBox.ResumeLayout(false);
			this.CcTypeGroupBox.PerformLayout();
			this.ProviderGroupBox.ResumeLayout(false);
			this.ProviderGroupBox.PerformLayout();
			this.rallatoGroupBox5.ResumeLayout(false);
			this.rallatoGroupBox5.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
