/*
 * Lists pending web information-change records, lets the user review each one field by field
 * against the stored patient, and then posts it into the patient, address, note and appointment
 * data or deletes it. Loading the form sets up sorting and fills the list through
 * GetPendingImportCount, which caches the records. Each selection change first passes through
 * CommitPreviousChange, then LoadSupportRows rebuilds _patient and SetupPanels colours the labels.
 * Posting runs PostAddress, PostPatient and PostNote in one transaction and only then the optional
 * employer alert. The shared fields _patient, _phoneChanged, _createEmployerAlert and
 * _eNoteRecFlavor carry state between these steps, so _patient must be loaded for the selected
 * record before panels are drawn or changes posted.
 */
using System;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Shared.Legacy;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Controls;
using Rallato.POAssist;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>
	/// Meant to be subclassed: PostInformation and SetupPanels are virtual, and _patient,
	/// patientsListView, m_pnlNote and noteTextLabel are protected so derived forms can post and
	/// show extra data.
	/// </summary>
	public class ImportInformationBaseForm : System.Windows.Forms.Form
	{
		public const int WM_LMOUSEDOWN		= 0x201;
		/// <summary>
		/// Sub-item indexes in patientsListView: 0 is the name and 3 the submitted date, used both
		/// for sorting and for rewriting a row; 1 holds the SSN and 2 the home phone.
		/// </summary>
		private const int REQUESTED_COL_ORDINAL = 3;
		private const int PATIENTNAME_COL_ORDINAL = 0;
		/// <summary>
		/// Cache of all pending update records; null means not loaded yet, and setting it back to
		/// null makes the next GetPendingImportCount reload from the database.
		/// </summary>
		private EntityCollection<WebupdateRecord> _patientUpdateRecords = null;
		/// <summary>
		/// Decides whether PostInformation also raises an employer alert; set from the label
		/// colours on a new selection or from the employer dialog.
		/// </summary>
		private bool _createEmployerAlert = false;
		/// <summary>
		/// Set by PostAddress when the stripped home phone differs from the incoming one;
		/// PostPatientUpdatesToAppt reads it to widen the appointment refresh to the family.
		/// </summary>
		private bool _phoneChanged = false;
		
		/// <summary>
		/// Patient row for the current selection, rebuilt by LoadSupportRows; nearly every panel
		/// and post method reads it.
		/// </summary>
		protected Patient			_patient;

		private System.Windows.Forms.Timer autoCloseTimer;
		private System.Windows.Forms.Label createEmployerAlertLabel;

		private Rallato.CustomControl.PinkieControls.ButtonXP noteButton;
		private Rallato.CustomControl.PinkieControls.ButtonXP patientButton;
		private Rallato.CustomControl.PinkieControls.ButtonXP employerButton;
		protected NewListView	patientsListView;
		private System.Windows.Forms.Panel   m_pnlPatient;
		private System.Windows.Forms.Panel   m_pnlEmployer;
		protected System.Windows.Forms.Panel m_pnlNote;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label m_lblTitle;
		private System.Windows.Forms.Label m_lblPrefName;
		private System.Windows.Forms.Label m_lblStreet;
		private System.Windows.Forms.Label m_lblStreet2;
		private System.Windows.Forms.Label m_lblCity;
		private System.Windows.Forms.Label m_lblState;
		private System.Windows.Forms.Label m_lblZip;
		private System.Windows.Forms.Label m_lblHome;
		private System.Windows.Forms.Label m_lblWork;
		private System.Windows.Forms.Label m_lblFax;
		private System.Windows.Forms.Label m_lblPager;
		private System.Windows.Forms.Label m_lblOther;
		private System.Windows.Forms.Label m_lblEmail;
		private System.Windows.Forms.Label m_lblEmpZip;
		private System.Windows.Forms.Label m_lblEmpState;
		private System.Windows.Forms.Label m_lblEmpCity;
		private System.Windows.Forms.Label m_lblEmpName;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.Label label40;
		protected System.Windows.Forms.Label noteTextLabel;
		private Rallato.CustomControl.LabelCollection.LabelContainer m_lblNameContainer;
		private System.Windows.Forms.Label m_lblLastName;
		private System.Windows.Forms.Label m_lblFirstName;
		private System.Windows.Forms.Label m_lblMI;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label m_lblExt;
		private System.Windows.Forms.Label m_lblEmpPhone;
		private System.Windows.Forms.Panel panel1;
		private Rallato.CustomControl.PinkieControls.ButtonXP m_btnRemove;
		private Rallato.CustomControl.PinkieControls.ButtonXP m_btnPost;
		private Rallato.CustomControl.PinkieControls.ButtonXP m_btnClear;
		private System.Windows.Forms.Button m_btnSkip;
		private System.Windows.Forms.Button m_btnCloseAll;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private Rallato.CustomControl.LabelCollection.LabelContainer m_lblCityStateZip;

		/// <summary>
		/// Chooses where PostNote writes the note text; reset to Patient on each new selection and
		/// replaced by the note dialog.
		/// </summary>
		private ENoteRecFlavor _eNoteRecFlavor = ENoteRecFlavor.Patient;

		public ImportInformationBaseForm()
		{
			InitializeComponent();
			AddLabelsToContainers();

			autoCloseTimer = new System.Windows.Forms.Timer();
			// 21600000 ms is 6 hours, so the timer fires after 64,800,000 ms, or 18 hours, and
			// then runs the close-all path.
			autoCloseTimer.Interval =  21600000 * 3;
			autoCloseTimer.Tick += new EventHandler(autoCloseTimer_Tick);
			autoCloseTimer.Start();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}

		public int GetPendingImportCount()
		{
			int iRetCount = 0;
			
			try
			{
				// The records are loaded only once; any load error is swallowed, leaving the count
				// at 0 and the cache still null.
				if (_patientUpdateRecords == null)
				{
					_patientUpdateRecords = EntityCollection<WebupdateRecord>.LoadAll();
			   }
				iRetCount = _patientUpdateRecords.Count;
			}
			catch
			{}
			
			return iRetCount;
		}
		
		/// <summary>
		/// Runs the three database steps in a fixed order on one connection and transaction,
		/// committing only if all succeed, and returns false if any step or the employer alert
		/// fails.
		/// </summary>
		protected virtual bool PostInformation(WebupdateRecord updateRecord)
		{
			bool boolStatus = true;
			
			Manager dbManager = new Manager();
			Persist.Core.Connection l_Connection = dbManager.CreateConnection();

			l_Connection.Open();
			l_Connection.BeginTransaction();

			// Each step runs only while the earlier ones succeeded, so a failed address skips the
			// patient and note writes.
			if (boolStatus)
				boolStatus = PostAddress(updateRecord, l_Connection);
			if (boolStatus)
				boolStatus = PostPatient(updateRecord, l_Connection);
			if (boolStatus)
				boolStatus = PostNote(updateRecord, l_Connection);


			// A rollback undoes the database writes, but the fields already copied onto _patient
			// in memory stay changed.
			if (boolStatus)
				l_Connection.Commit();
			else
				l_Connection.Rollback();

			l_Connection.Close();

			// The alert is written after the connection closes and outside the transaction, so a
			// failed alert returns false although the data is already committed; Post_Click then
			// leaves the row in the list.
			if (boolStatus)
			{
				if (_createEmployerAlert)  
					boolStatus  = PostEmployerAlert(updateRecord);

			}
			return boolStatus;
		}

		/// <summary>
		/// Copies the incoming address onto the patient's address and writes it, adding a new row
		/// when there is no valid address and updating otherwise.
		/// </summary>
		private bool PostAddress(WebupdateRecord updateRecord, Rallato.Persist.Core.Connection dbConnection)
		{
			bool madeNew = false;
			try
			{
				Address l_newAddress;
				l_newAddress = _patient.Address;
				// An invalid address is also replaced, so a patient whose address fails IsValid
				// gets a fresh Address inserted instead of an update.
				if (l_newAddress == null || l_newAddress.IsValid == false)
				{
					l_newAddress = new Address();
					madeNew = true;
				}
				if (l_newAddress != null)
				{
					l_newAddress.Street = updateRecord.Street1;
					l_newAddress.Street2 = updateRecord.Street2;
					l_newAddress.City = updateRecord.City;
					l_newAddress.State = updateRecord.State;
					l_newAddress.Zip = updateRecord.Zipcode.StripZip();

					// Phones are compared after StripPhone, so only a real digit change sets
					// _phoneChanged; the stripped form is what gets stored.
					if (l_newAddress.Phone.StripPhone().Equals(updateRecord.Phone.StripPhone()) == false)
						_phoneChanged = true;
					l_newAddress.Phone = updateRecord.Phone.StripPhone();

					// DbAdd is used for the new object and DbUpdate for the existing one; both
					// join the caller's transaction.
					if (madeNew)
						l_newAddress.DbAdd(dbConnection);
					else
						l_newAddress.DbUpdate((IConnection)dbConnection);

					// Reassigning the address here lets PostPatient and the appointment refresh
					// see the new object.
					_patient.Address = l_newAddress;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.StackTrace, e.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Raises a patient alert carrying the submitted date, name and phone only when an employer
		/// name was sent and the employer panel shows a change.
		/// </summary>
		private bool PostEmployerAlert(WebupdateRecord updateRecord)
		{
			bool boolStatus = true;

			DateTime requested = updateRecord.Submitted;
			if (string.IsNullOrEmpty(updateRecord.EmployerName) == false)
			{
				// Relies on the colours set by UpdateEmployerPanel, so the panel must have been
				// drawn for this record; in that panel a label is only Black or Blue, and Blue
				// means the incoming value differs from the stored employer.
				if (this.m_lblEmpName.ForeColor != Color.Black || this.m_lblEmpPhone.ForeColor != Color.Black)
				{
					string info = string.Format("Information Submitted: {0}\r\nName: {1}\r\nPhone: {2}", requested.ToString("d"), updateRecord.EmployerName, updateRecord.EmployerPhone);
					boolStatus = PostPatientAlert("Employer Change", info);
				}
			}
			return boolStatus;
		}

		/// <summary>
		/// Post a patient alert
		/// </summary>
		/// <param name="description">Brief description of alert</param>
		/// <param name="alertText">text of the alert</param>
		protected bool PostPatientAlert(string description, string alertText)
		{
			// Alerts go to both the guarantor and patient ids with the Patient type and BridaTo
			// display area; the helper's bool result is returned as-is.
			return LegacyFuncs.CreatePatientAlert(_patient.GuarantorId, _patient.PatientId,
				Rallato.Common.EPatientAlertType.Patient, EPatientAlertDisplayAreas.BridaTo, description, alertText);
		}

		private bool PostNote(WebupdateRecord updateRecord, Rallato.Persist.Core.Connection dbConnection)
		{
			bool boolStatus = true;
			int id = 0;

			// Only an exact empty string skips the note; any other text is written according to
			// _eNoteRecFlavor.
			if (updateRecord.NoteText != "")
			{
				try
				{

					// Patient and Clinical notes key on PatientId, Guarantor notes on GuarantorId.
					switch (_eNoteRecFlavor)
					{
						case ENoteRecFlavor.Patient:
							id = _patient.PatientId;
							break;

						case ENoteRecFlavor.Guarantor:
							id = _patient.GuarantorId;
							break;

						case ENoteRecFlavor.Clinical:
							id = _patient.PatientId;
							break;
					}
					
					if ( _eNoteRecFlavor != ENoteRecFlavor.Clinical )
					{
						Rallato.PORep.FamilyFile.PatientNoteRecord l_patientNote;
						l_patientNote = new Rallato.PORep.FamilyFile.PatientNoteRecord();
						// A note record is looked up by that id; if none exists a new one is
						// inserted with NoteId set to the id.
						if ( !((Persistent)l_patientNote).Load<Rallato.PORep.FamilyFile.PatientNoteRecord>( id ) )
						{
							l_patientNote.NoteId = id;
							l_patientNote.Text = updateRecord.NoteText;
							((Persistent)l_patientNote).Insert( (IConnection)dbConnection );
						}
						else
						{
							// An existing note gets the new text appended directly, with no
							// separator added between the old and new text.
							l_patientNote.Text += updateRecord.NoteText;
							((Persistent)l_patientNote).Update( (IConnection)dbConnection );
						}
					}
					else
					{
						// Clinical notes always create a new record stamped with the current time
						// and the patient's primary provider, added through the container with the
						// patient.
						Rallato.PORep.Progress.ClinicalNoteRecord l_ClinicalNote;
						l_ClinicalNote = new Rallato.PORep.Progress.ClinicalNoteRecord();
						l_ClinicalNote.PatientId = _patient.PatientId;
						l_ClinicalNote.ProviderId = _patient.PrimaryProviderId;
						l_ClinicalNote.CreateDate = DateTime.Now;
						l_ClinicalNote.Text = updateRecord.NoteText;
						Rallato.POAssist.Progress.Items.ClinicalNoteContainer l_noteItem; 
						l_noteItem = new Rallato.POAssist.Progress.Items.ClinicalNoteContainer( l_ClinicalNote );
						l_noteItem.DbAdd( dbConnection, _patient );
					}
				}
				catch (Exception e)
				{
					MessageBox.Show(e.StackTrace, e.Message);
					boolStatus = false;
				}
			}

			return boolStatus;

		}

		private bool PostPatient(WebupdateRecord updateRecord, Rallato.Persist.Core.Connection dbConnection)
		{
			bool boolStatus = true;

			// Copies the reviewed fields onto _patient; note that the incoming Pager value is
			// stored as MobilePhone.
			_patient.LastName = updateRecord.LastName;
			_patient.FirstName = updateRecord.FirstName;
			_patient.MiddleName = updateRecord.MiddleName;
			_patient.Title = updateRecord.Title;
			_patient.PreferredName = updateRecord.PreferredName;
			_patient.Email_Address = updateRecord.EmailAddress;
			_patient.Fax = updateRecord.Fax;
			_patient.WorkPhone = updateRecord.WorkPhone;
			_patient.MobilePhone = updateRecord.Pager;
			_patient.OtherPhone = updateRecord.OtherPhone;
			_patient.WorkExt = updateRecord.WorkExt;

			try
			{
			   // Patient and address are both written on the caller's connection, then
			   // appointments are refreshed; any exception shows the stack trace and returns false
			   // so PostInformation rolls back.
			   _patient.DbUpdate(dbConnection);
				_patient.Address.DbUpdate((IConnection)dbConnection);
				boolStatus = PostPatientUpdatesToAppt(updateRecord, dbConnection);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.StackTrace, e.Message);
				boolStatus = false;
			}

			return boolStatus;
		}

		private bool PostPatientUpdatesToAppt(WebupdateRecord updateRecord, Rallato.Persist.Core.Connection dbConnection)
		{
			try
			{
				// With a changed phone, every family member under the same guarantor whose address
				// equals the patient's has appointment data refreshed; otherwise only this
				// patient's appointments are refreshed.
				if (_phoneChanged)
				{
					Patient[] patients = Patient.LoadPatientsByFamily(_patient.GuarantorId).ToArray();
					foreach (Patient pat in patients)
					{
						if (pat.Address.Equals(_patient.Address))
						{
							Rallato.POAssist.Appointments.PatientAppointments appts = new Rallato.POAssist.Appointments.PatientAppointments(pat);
							appts.RefreshPatientData(dbConnection);
						}
					}
				}
				else
				{
					Rallato.POAssist.Appointments.PatientAppointments appts = new Rallato.POAssist.Appointments.PatientAppointments(_patient);
					appts.RefreshPatientData(dbConnection);
				}
			}
			catch (Exception e) 
			{ 
				MessageBox.Show(e.StackTrace, e.Message);
				return false;
			}
			return true;
		}

		private WebupdateRecord GetWebPatient()
		{
			WebupdateRecord webupdateRec = new WebupdateRecord();
			try
			{
				// With no selection a blank record with every text field set to empty is returned
				// so the panels draw empty labels; an exception returns null.
				if (this.patientsListView.SelectedItems.Count == 0)
				{
					webupdateRec.FirstName = webupdateRec.MiddleName = webupdateRec.LastName = webupdateRec.Title =
						webupdateRec.PreferredName = webupdateRec.Street1 = webupdateRec.Street2 = webupdateRec.City =
						webupdateRec.State = webupdateRec.Zipcode = webupdateRec.Phone = webupdateRec.WorkPhone = 
						webupdateRec.WorkExt = webupdateRec.Fax = webupdateRec.Pager = webupdateRec.OtherPhone = 
						webupdateRec.EmailAddress = webupdateRec.EmployerName = webupdateRec.EmployerCity = 
						webupdateRec.EmployerPhone = webupdateRec.EmployerState = webupdateRec.EmployerStreet1 = 
						webupdateRec.EmployerStreet2 = webupdateRec.EmployerZipcode = webupdateRec.PrimInscarrier =
						webupdateRec.PrimInssubscriber = webupdateRec.PrimMedinscarrier = webupdateRec.PrimMedinssubscriber =
						webupdateRec.SecInscarrier = webupdateRec.SecInssubscriber = webupdateRec.SecMedinscarrier = 
						webupdateRec.SecMedinssubscriber = "";
				}
				else
				{
					// Each list row's Tag holds its WebupdateRecord, so edits made through the
					// dialogs live in that object until posted or reloaded.
					webupdateRec = (WebupdateRecord)patientsListView.SelectedItems[0].Tag;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.StackTrace, e.Message);
				return null;
			}
			return webupdateRec;
		}

		/// <summary>
		/// this call each selection changed in the listview box.
		/// requires each dirived class can call this function and update thier panels.
		/// thats why it is virtual. 
		/// </summary>
		protected virtual bool SetupPanels(bool newSelection, WebupdateRecord webupdateRec)
		{
			try
			{
				// Employer and note panels are updated before the patient panel; failures show the
				// error and return false.
				UpdateEmployerPanel(webupdateRec, newSelection);
				UpdateNotePanel(webupdateRec, newSelection);
				UpdatePatientPanel(webupdateRec);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.StackTrace, e.Message);
				return false;
			}
			return true;
		}

		private bool UpdatePatientPanel(WebupdateRecord webupdateRec)
		{
			bool boolStatus = false;
			WebupdateRecord webDataOrginal = null;
			this.patientButton.Enabled = (webupdateRec != null);
			if (webupdateRec != null)
			{
				webDataOrginal = new WebupdateRecord();
				// The record is reloaded from the database by WebupdId to get the values as
				// uploaded, giving the baseline for the colours; if it cannot be loaded the
				// baseline fields are set to empty.
				if (webDataOrginal.Load<WebupdateRecord>(webupdateRec.WebupdId) == false)
				{
					webDataOrginal.FirstName = webDataOrginal.MiddleName = webDataOrginal.LastName = webDataOrginal.Title =
                        webDataOrginal.PreferredName = webDataOrginal.Street1 = webDataOrginal.Street2 = webDataOrginal.City =
                        webDataOrginal.State = webDataOrginal.Zipcode = webDataOrginal.Phone = webDataOrginal.WorkPhone = 
                        webDataOrginal.WorkExt =  webDataOrginal.Fax = webDataOrginal.Pager = webDataOrginal.OtherPhone =  webDataOrginal.EmailAddress = "";
				}
			}
			// Each label compares the uploaded value, the possibly edited value and the stored
			// patient value; see GetTextLabelColor.
			if (_patient.IsValid)
			{
				this.UpdateSimpleLabel(this.m_lblFirstName, webDataOrginal.FirstName, webupdateRec.FirstName, _patient.FirstName);
				this.UpdateSimpleLabel(this.m_lblMI, webDataOrginal.MiddleName, webupdateRec.MiddleName, _patient.MiddleName);
				this.UpdateSimpleLabel(this.m_lblLastName, webDataOrginal.LastName, webupdateRec.LastName, _patient.LastName);
				this.UpdateSimpleLabel(this.m_lblTitle, webDataOrginal.Title, webupdateRec.Title, _patient.Title);
				this.UpdateSimpleLabel(this.m_lblPrefName, webDataOrginal.PreferredName, webupdateRec.PreferredName, _patient.PreferredName);
				this.UpdateSimpleLabel(this.m_lblStreet, webDataOrginal.Street1, webupdateRec.Street1, _patient.Address.Street);
				this.UpdateSimpleLabel(this.m_lblStreet2, webDataOrginal.Street2, webupdateRec.Street2, _patient.Address.Street2);
				this.UpdateSimpleLabel(this.m_lblCity, webDataOrginal.City, webupdateRec.City, _patient.Address.City);
				this.UpdateSimpleLabel(this.m_lblState, webDataOrginal.State, webupdateRec.State, _patient.Address.State);
				this.UpdateSimpleLabel(this.m_lblZip, webDataOrginal.Zipcode, webupdateRec.Zipcode, _patient.Address.Zip);
				this.UpdateSimpleLabel(this.m_lblHome, webDataOrginal.Phone, webupdateRec.Phone, _patient.Address.Phone);
				this.UpdateSimpleLabel(this.m_lblWork, webDataOrginal.WorkPhone, webupdateRec.WorkPhone, _patient.WorkPhone);
				this.UpdateSimpleLabel(this.m_lblExt, webDataOrginal.WorkExt, webupdateRec.WorkExt, _patient.WorkExt);
				this.UpdateSimpleLabel(this.m_lblFax, webDataOrginal.Fax, webupdateRec.Fax, _patient.Fax);
				this.UpdateSimpleLabel(this.m_lblPager, webDataOrginal.Pager, webupdateRec.Pager, _patient.MobilePhone);
				this.UpdateSimpleLabel(this.m_lblOther, webDataOrginal.OtherPhone, webupdateRec.OtherPhone, _patient.OtherPhone);
				this.UpdateSimpleLabel(this.m_lblEmail, webDataOrginal.EmailAddress, webupdateRec.EmailAddress, _patient.Email_Address);
			}
			return boolStatus;
		}

		private bool UpdateEmployerPanel(WebupdateRecord updatePatientInfo,  bool a_newSelection)
		{
			bool boolStatus = false;

			// Without a valid employer, the baseline and stored values are both empty, so a
			// non-empty incoming name comes out Blue and an empty one Black.
			if (_patient.PatientEmployer == null || _patient.PatientEmployer.IsValid == false)
			{
				UpdateSimpleLabel(m_lblEmpName, "", updatePatientInfo.EmployerName, "");
				UpdateSimpleLabel(m_lblEmpPhone, "", updatePatientInfo.EmployerPhone, "");
			}
			else
			{
				UpdateSimpleLabel(m_lblEmpName, _patient.PatientEmployer.Name, updatePatientInfo.EmployerName, _patient.PatientEmployer.Name);
				UpdateSimpleLabel(m_lblEmpPhone, _patient.PatientEmployer.Phone, updatePatientInfo.EmployerPhone, _patient.PatientEmployer.Phone);
			}
			
			// Only a new selection recomputes the alert flag from the colours; with false the flag
			// chosen in the employer dialog is kept.
			if (a_newSelection)
			{
				if (this.m_lblEmpName.ForeColor != Color.Black || this.m_lblEmpPhone.ForeColor != Color.Black)
				{
					this._createEmployerAlert = true;
					this.employerButton.Enabled = true;
				}
				else
				{
					this._createEmployerAlert = false;
					this.employerButton.Enabled = false;
				}
			}

			// The green label text just reflects the flag, empty when no alert will be posted.
			if (this._createEmployerAlert)
			{
				this.createEmployerAlertLabel.Text = "Create Patient Alert";
			}
			else
			{
				this.createEmployerAlertLabel.Text = "";
			}
			return boolStatus;
		}

		/// <summary>
		/// update notes aplit of info panel
		/// </summary>
		/// <param name="webupdateRec">details of the information update</param>
		/// <param name="newSelection">for the new selection bluild the list </param>
		/// <returns>true if success, false if any error is encowntered</returns>
		private bool UpdateNotePanel(WebupdateRecord webupdateRec,  bool newSelection)
		{
			string noteText = "";
			if (webupdateRec != null)
			{
				noteText = webupdateRec.NoteText;
			}

			// A new selection resets the note target to Patient so a choice made for one record
			// does not carry to the next.
			if ( newSelection )
			{
				this._eNoteRecFlavor = ENoteRecFlavor.Patient;
			}
			this.noteButton.Enabled = (webupdateRec != null);
			this.noteTextLabel.Text = noteText;
			return true;
		}

		// update displayed labels, make each item a different color if they are changed.
		protected void UpdateSimpleLabel(Label a_label, string orginalValue, string currentValue, string orginalPatientRecordValue)
		{
			a_label.ForeColor = GetTextLabelColor(orginalValue, currentValue, orginalPatientRecordValue);
			// A null baseline blanks the label text while the colour is still computed from the
			// three values.
			if (orginalValue != null)
				a_label.Text = currentValue;
			else
				a_label.Text = "";
		}

		/// <summary>
		/// finds the correct color text to draw the element
		/// </summary>
		/// <param name="l_orginalUpdate">the value as it orginaly was uuploaded</param>
		/// <param name="l_currentUpdate">the value as it currently is</param>
		/// <param name="l_currentPatientInfo">the value thats in the current patient record</param>
		private Color GetTextLabelColor(string l_orginalUpdate, string l_currentUpdate, string l_currentPatientInfo)
		{
			Color retColor = Color.Black;
			// Example: uploaded "A", edited "B", stored "A" gives Blue; uploaded "A", unedited
			// "A", stored "C" gives Red; uploaded "A", edited "B", stored "B" gives Black, as does
			// all three equal.
			if (l_orginalUpdate != l_currentUpdate)
			{
				if (l_currentPatientInfo != l_currentUpdate)
				{
					retColor = Color.Blue;
				}
			}
			else
			{
				if (l_currentUpdate != l_currentPatientInfo)
				{
					retColor = Color.Red;
				}
			}
			return retColor;
		}

		/// <summary>
		/// this function adds the correct labels to the label containers for formatting
		/// </summary>
		private void AddLabelsToContainers()
		{
			// The order of adds matches the placeholders of the "{0}, {1} {2}" FormatString set in
			// InitializeComponent: last, first, middle and city, state, zip.
			m_lblNameContainer.Lables.Add( m_lblLastName );
			m_lblNameContainer.Lables.Add( m_lblFirstName );
			m_lblNameContainer.Lables.Add( m_lblMI );

			m_lblCityStateZip.Lables.Add( m_lblCity );
			m_lblCityStateZip.Lables.Add( m_lblState );
			m_lblCityStateZip.Lables.Add( m_lblZip );
		}

		private void UpdatePatientImportListItem(ListViewItem item)
		{
			WebupdateRecord updateRec = (WebupdateRecord)item.Tag;
			item.SubItems[PATIENTNAME_COL_ORDINAL].Text = _patient.Name_LFM;
			item.SubItems[1].Text = _patient.SSN;

			if (_patient.Address != null && _patient.Address.IsValid)
				item.SubItems[2].Text = _patient.Address.Phone;
			else
				item.SubItems[2].Text = "";

			item.SubItems[REQUESTED_COL_ORDINAL].Text = updateRec.Submitted.ToShortDateString();

			// Re-sorting is needed because the edited name can move the row under the name sort
			// key.
			patientsListView.Sort();
		}

		private void PopulatePatientImportListView()
		{

			ListViewItem patientImportListItem;
			Patient patient;
			
			try
			{
				// With zero records the list is left untouched rather than cleared.
				if (this.GetPendingImportCount() != 0)
				{
					this.patientsListView.Items.Clear();
					foreach (WebupdateRecord updateRec in _patientUpdateRecords)
					{
						patient = new Patient(updateRec.PatientId);
						// Records whose patient is not valid get no row, though they stay in the
						// cached collection.
						if (patient.IsValid)
						{
							patientImportListItem = new ListViewItem(patient.Name_LFM);
							patientImportListItem.SubItems.Add(patient.SSN);
							
							if (patient.Address.IsValid)
								patientImportListItem.SubItems.Add(patient.Address.Phone);
							else
								patientImportListItem.SubItems.Add("");

							patientImportListItem.SubItems.Add(updateRec.Submitted.ToString("d"));

						   // The Tag link from row to record is what every handler relies on to
						   // find the record.
						   patientImportListItem.Tag = updateRec;
							patientsListView.Items.Add(patientImportListItem);
						}
					}
					this.patientsListView.Sort();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.StackTrace, e.Message);
			}
		}

		private void CloseAll_Click(object sender, System.EventArgs e)
		{
			// Closes with Abort, but a selected record first goes through the save prompt;
			// choosing Cancel keeps the form open.
			if (this.patientsListView.SelectedItems.Count > 0)
			{
				if (this.CommitPreviousChange(this.patientsListView.SelectedItems[0]) != DialogResult.Cancel)
				{
					this.DialogResult = DialogResult.Abort;
					this.Close();
				}
			}
			else
			{
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
		}

		private void Skip_Click(object sender, System.EventArgs e)
		{
			if (this.patientsListView.SelectedItems.Count > 0)
			{
				if (this.CommitPreviousChange(this.patientsListView.SelectedItems[0]) != DialogResult.Cancel)
				{
					// Same as close-all except the form result is OK instead of Abort.
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
		   }
		}

		private void Post_Click(object sender, System.EventArgs e)
		{
			ListViewItem item;

			if (this.patientsListView.SelectedItems.Count > 0)
			{
				item = this.patientsListView.SelectedItems[0];
				if (PostInformation((WebupdateRecord)item.Tag))
				{
					// After a successful post the row is deleted and its record removed; the skip
					// button becomes Done.
					this.m_btnSkip.Text = "&Done";
					NukeItem(this.patientsListView, item);
				}
			}
		}

		private void ImportInformationBaseForm_Load(object sender, System.EventArgs e)
		{
			// Rows sort newest requested date first, then by name without regard to case.
			ListViewItemComparer lvItemComparer = new ListViewItemComparer();
			lvItemComparer.AddSortColumn(
						new ColumnSortingInfo(REQUESTED_COL_ORDINAL, SortOrder.Descending, 
						ColumnSortingInfo.CompareSense.DateTimeString));
			lvItemComparer.AddSortColumn(
						new ColumnSortingInfo(PATIENTNAME_COL_ORDINAL, SortOrder.Ascending, 
						ColumnSortingInfo.CompareSense.CaseInsensitiveString));
						
			this.patientsListView.ListViewItemSorter = lvItemComparer;
			this.PopulatePatientImportListView();

			// With no rows the form closes with a Cancel result; otherwise selecting the first row
			// fires the selection handler that loads the panels.
			if (this.patientsListView.Items.Count == 0)
			{
				this.Close();
				this.DialogResult = DialogResult.Cancel;
			}
			else
			{
				/// Select First Item
				this.patientsListView.Items[0].Selected = true;
			}
		}

		private void autoCloseTimer_Tick(object sender, System.EventArgs e)
		{
			 // Passing this form as sender reuses the close-all path, including its save prompt
			 // for a selected row.
			 this.CloseAll_Click(this, null);
		}

		private void PatientImport_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			WebupdateRecord updateRec = null;

			if (this.patientsListView.SelectedItems.Count != 0)
			{
				updateRec = (WebupdateRecord)patientsListView.SelectedItems[0].Tag;
				this.m_btnClear.Enabled = true;
				this.m_btnPost.Enabled = true;
				this.m_btnRemove.Enabled = true;
			}
			else
			{
				this.m_btnClear.Enabled = false;
				this.m_btnPost.Enabled = false;
				this.m_btnRemove.Enabled = false;
			}

			// LoadSupportRows must run before SetupPanels because the panels read _patient.
			LoadSupportRows(updateRec);
			this.SetupPanels(true, this.GetWebPatient());
		}

		private void Clear_Click(object sender, System.EventArgs e)
		{
			int selPos;

			if (this.patientsListView.SelectedItems.Count > 0)
			{
				// Get selected Index
				selPos = this.patientsListView.SelectedItems[0].Index;

				// Put the information back the way we orginaly got it.
				// this should always be true.
				_patientUpdateRecords = null;
				// Dropping the cache reloads every record from the database, discarding edits held
				// in the row Tags; the same row index is then reselected if it still exists.
				this.PopulatePatientImportListView();

				if (this.patientsListView.Items.Count > selPos)
				{
					this.patientsListView.Items[selPos].Selected = true;
				}

				if (this.patientsListView.SelectedItems.Count > 0)
				{
					// SetupPanels is called with false so the employer alert flag and note target
					// keep their current values.
					this.SetupPanels(false, this.GetWebPatient());
				}
			}
		}

		private void Remove_Click(object sender, System.EventArgs e)
		{
			ListViewItem item;

			if (this.patientsListView.SelectedItems.Count != 0)
			{
				item = this.patientsListView.SelectedItems[0];
				if (MessageBox.Show("If the information change request is removed, it will no longer be\r\n" +
					"available and all patient information changes will be lost.\r\n\r\n" +
					"Are you sure you want to remove the selected information change request?",
					"WebSync - Remove Information Change Request", MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					// The record is deleted from the database only after a Yes to the warning.
					this.NukeItem(this.patientsListView, item);
					this.m_btnSkip.Text = "Done";
				}
				if (this.patientsListView.SelectedItems.Count > 0)
				{
					this.SetupPanels(false, this.GetWebPatient());
				}
			}
		}

		private void PatientButton_Click(object sender, System.EventArgs e)
		{
			if (patientsListView.SelectedItems.Count > 0)
			{
				WebupdateRecord currentRec = (WebupdateRecord)patientsListView.SelectedItems[0].Tag;
				// A second record is built from the same WebupdId and passed to the dialog next to
				// the edited record held in the row.
				WebupdateRecord orginalRec = new WebupdateRecord(currentRec.WebupdId);
				PatientInformationDialog patientDialog = new PatientInformationDialog(_patient, orginalRec, currentRec);
				if (patientDialog.ShowDialog() != DialogResult.Abort ) 
				{
					// Any result but Abort takes the dialog's changes into the row's record, then
					// refreshes the list row and patient panel.
					patientDialog.GetDialogChanges(ref currentRec);
					UpdatePatientImportListItem(patientsListView.SelectedItems[0]);
					UpdatePatientPanel(currentRec);
				}
			}
		}

		private void NoteButton_Click(object sender, System.EventArgs e)
		{
			if (patientsListView.SelectedItems.Count > 0)
			{
				WebupdateRecord currentRec = (WebupdateRecord) patientsListView.SelectedItems[0].Tag;
				NoteInformationForm noteForm = new NoteInformationForm(currentRec, _eNoteRecFlavor);
				if (noteForm.ShowDialog() != DialogResult.Abort) 
				{
					// The out argument overwrites _eNoteRecFlavor on every call, even when no text
					// change is reported.
					if ( noteForm.GetDialogChanges( currentRec, out _eNoteRecFlavor ) )
					{
						noteTextLabel.Text = currentRec.NoteText;
					}
				}
			}
		}

		private void EmployerButton_Click(object sender, System.EventArgs e)
		{
			if (patientsListView.SelectedItems.Count > 0)
			{
				WebupdateRecord updateRecord = (WebupdateRecord)patientsListView.SelectedItems[0].Tag;
				EmloyerInformationDialog emplDialog = new EmloyerInformationDialog(_patient.PatientEmployer, updateRecord, _createEmployerAlert);
				if ( emplDialog.ShowDialog() != DialogResult.Abort )
				{
					emplDialog.GetDialogChanges(out _createEmployerAlert);
					// Passing false keeps the alert flag just returned by the dialog instead of
					// recomputing it from colours.
					UpdateEmployerPanel(updateRecord, false);
				}
			}
		}

		private bool patientsListView_OnSelectionChanging(ListViewItem a_previousItem, ListViewItem a_newItem)
		{
			// Returns false when the user cancels the save prompt for the row being left.
			if (CommitPreviousChange(a_previousItem) == DialogResult.Cancel)
				return false;
			return true;
		}

		private bool NukeItem(ListView listView, ListViewItem nukeMe)
		{
			bool success = false;
			try
			{

				WebupdateRecord nukeRec = (WebupdateRecord)nukeMe.Tag;
				// Deletes with a null connection, outside any posting transaction, and the delete
				// result is returned; all exceptions are swallowed.
				success = nukeRec.Delete((IConnection)null);
				_patientUpdateRecords.Remove(nukeRec);
				// Removing the last row closes the form with OK.
				if (listView.Items.Count == 1)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					int selPos = nukeMe.Index;
					listView.Items.Remove(nukeMe);
					if (listView.SelectedItems.Count == 0 && listView.Items.Count > 0)
					{
						// Reselects the row now at the same index, or the last one; e.g. with
						// three rows, removing index 2 leaves two and selects index 1.
						while (listView.Items.Count <= selPos)
							selPos--;
						listView.Items[selPos].Selected = true;
					}
					else
					{
						// Reached when a row is still selected after removal or none remain; the
						// action buttons are disabled.
						this.m_btnClear.Enabled = false;
						this.m_btnPost.Enabled = false; ;
						this.m_btnRemove.Enabled = false; ;
					}
				}
			}
			catch { }
			return success;
		}

		private void LoadSupportRows(WebupdateRecord updateRec)
		{
			_patient = null;
			// A null record or PatientId of 0 gives an empty Patient, so later code always has a
			// non-null _patient.
			if (updateRec != null && updateRec.PatientId != 0)
			{
				_patient = new Patient(updateRec.PatientId);
			}
			else
			{
				_patient = new Patient();
			}
		}

		private DialogResult CommitPreviousChange(ListViewItem currentSelection)
		{
			DialogResult saveResults = DialogResult.OK;

			// A null selection returns OK with no prompt.
			if (currentSelection != null)
			{
				WebupdateRecord updateRec = (WebupdateRecord)currentSelection.Tag;
				saveResults = MessageBox.Show("Would you like to save the changes made to " + updateRec.Name_LFM + "?",
					"WebSync - Save Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

				switch (saveResults)
				{
					case DialogResult.Yes:
						// Load the correct support rows for the PostPatientInfo.
						LoadSupportRows(updateRec);
						// Yes reloads _patient for this record, posts it and removes the row on
						// success; the result stays Yes, which callers treat like OK.
						if (PostInformation(updateRec))
							NukeItem(patientsListView, currentSelection);
						break;
					case DialogResult.No:
						try
						{
							// No reloads the record from the database, discarding edits in the
							// object held by the row, and the result becomes OK; load errors only
							// show a message.
							updateRec.Load<WebupdateRecord>(updateRec.WebupdId);
						}
						catch (System.Exception e) 
						{ 
							MessageBox.Show(e.Message);
						}
						saveResults = DialogResult.OK;
						break;
					case DialogResult.Cancel:
						break;
				}
			}
			return saveResults;
		}

		/// <summary>
		/// Builds the layout and wires the handlers, including the list's OnSelectionChanging
		/// prompt and SelectedIndexChanged refresh that drive the review flow.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportInformationBaseForm));
			this.m_pnlPatient = new System.Windows.Forms.Panel();
			this.patientButton = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.m_lblCityStateZip = new Rallato.CustomControl.LabelCollection.LabelContainer();
			this.m_lblExt = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.m_lblEmail = new System.Windows.Forms.Label();
			this.m_lblOther = new System.Windows.Forms.Label();
			this.m_lblPager = new System.Windows.Forms.Label();
			this.m_lblFax = new System.Windows.Forms.Label();
			this.m_lblWork = new System.Windows.Forms.Label();
			this.m_lblHome = new System.Windows.Forms.Label();
			this.m_lblStreet2 = new System.Windows.Forms.Label();
			this.m_lblStreet = new System.Windows.Forms.Label();
			this.m_lblPrefName = new System.Windows.Forms.Label();
			this.m_lblTitle = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_lblNameContainer = new Rallato.CustomControl.LabelCollection.LabelContainer();
			this.m_lblZip = new System.Windows.Forms.Label();
			this.m_lblState = new System.Windows.Forms.Label();
			this.m_lblCity = new System.Windows.Forms.Label();
			this.m_pnlEmployer = new System.Windows.Forms.Panel();
			this.employerButton = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.m_lblEmpPhone = new System.Windows.Forms.Label();
			this.m_lblEmpName = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.createEmployerAlertLabel = new System.Windows.Forms.Label();
			this.m_lblEmpZip = new System.Windows.Forms.Label();
			this.m_lblEmpState = new System.Windows.Forms.Label();
			this.m_lblEmpCity = new System.Windows.Forms.Label();
			this.m_pnlNote = new System.Windows.Forms.Panel();
			this.noteButton = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.noteTextLabel = new System.Windows.Forms.Label();
			this.m_lblMI = new System.Windows.Forms.Label();
			this.m_lblFirstName = new System.Windows.Forms.Label();
			this.m_lblLastName = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_btnRemove = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.m_btnPost = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.m_btnClear = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.m_btnSkip = new System.Windows.Forms.Button();
			this.m_btnCloseAll = new System.Windows.Forms.Button();
			this.patientsListView = new NewListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.m_pnlPatient.SuspendLayout();
			this.m_pnlEmployer.SuspendLayout();
			this.m_pnlNote.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pnlPatient
			// 
			this.m_pnlPatient.BackColor = System.Drawing.Color.Ivory;
			this.m_pnlPatient.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pnlPatient.Controls.Add(this.patientButton);
			this.m_pnlPatient.Controls.Add(this.m_lblCityStateZip);
			this.m_pnlPatient.Controls.Add(this.m_lblExt);
			this.m_pnlPatient.Controls.Add(this.label15);
			this.m_pnlPatient.Controls.Add(this.m_lblEmail);
			this.m_pnlPatient.Controls.Add(this.m_lblOther);
			this.m_pnlPatient.Controls.Add(this.m_lblPager);
			this.m_pnlPatient.Controls.Add(this.m_lblFax);
			this.m_pnlPatient.Controls.Add(this.m_lblWork);
			this.m_pnlPatient.Controls.Add(this.m_lblHome);
			this.m_pnlPatient.Controls.Add(this.m_lblStreet2);
			this.m_pnlPatient.Controls.Add(this.m_lblStreet);
			this.m_pnlPatient.Controls.Add(this.m_lblPrefName);
			this.m_pnlPatient.Controls.Add(this.m_lblTitle);
			this.m_pnlPatient.Controls.Add(this.label14);
			this.m_pnlPatient.Controls.Add(this.label13);
			this.m_pnlPatient.Controls.Add(this.label12);
			this.m_pnlPatient.Controls.Add(this.label11);
			this.m_pnlPatient.Controls.Add(this.label10);
			this.m_pnlPatient.Controls.Add(this.label9);
			this.m_pnlPatient.Controls.Add(this.label8);
			this.m_pnlPatient.Controls.Add(this.label7);
			this.m_pnlPatient.Controls.Add(this.label6);
			this.m_pnlPatient.Controls.Add(this.label5);
			this.m_pnlPatient.Controls.Add(this.m_lblNameContainer);
			this.m_pnlPatient.Location = new System.Drawing.Point(8, 152);
			this.m_pnlPatient.Name = "m_pnlPatient";
			this.m_pnlPatient.Size = new System.Drawing.Size(264, 240);
			this.m_pnlPatient.TabIndex = 1;
			// 
			// patientButton
			// 
			this.patientButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(240)));
			this.patientButton.BorderColor = System.Drawing.SystemColors.ActiveCaption;
			this.patientButton.DefaultScheme = true;
			this.patientButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.patientButton.Hint = "";
			this.patientButton.Location = new System.Drawing.Point(8, 8);
			this.patientButton.Name = "patientButton";
			this.patientButton.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.BlueWhite;
			this.patientButton.Size = new System.Drawing.Size(96, 24);
			this.patientButton.TabIndex = 30;
			this.patientButton.Text = "P&ATIENT INFO";
			this.patientButton.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.BottomLeft;
			this.patientButton.TextColor = System.Drawing.SystemColors.MenuText;
			this.patientButton.Click += new System.EventHandler(this.PatientButton_Click);
			// 
			// m_lblCityStateZip
			// 
			this.m_lblCityStateZip.FormatString="{0}, {1} {2}";
			this.m_lblCityStateZip.Location = new System.Drawing.Point(72, 120);
			this.m_lblCityStateZip.Name = "m_lblCityStateZip";
			this.m_lblCityStateZip.Size = new System.Drawing.Size(176, 16);
			this.m_lblCityStateZip.TabIndex = 29;
			// 
			// m_lblExt
			// 
			this.m_lblExt.Location = new System.Drawing.Point(214, 152);
			this.m_lblExt.Name = "m_lblExt";
			this.m_lblExt.Size = new System.Drawing.Size(49, 16);
			this.m_lblExt.TabIndex = 28;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(232, 136);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(24, 23);
			this.label15.TabIndex = 27;
			this.label15.Text = "Ext.";
			// 
			// m_lblEmail
			// 
			this.m_lblEmail.Location = new System.Drawing.Point(72, 216);
			this.m_lblEmail.Name = "m_lblEmail";
			this.m_lblEmail.Size = new System.Drawing.Size(168, 16);
			this.m_lblEmail.TabIndex = 26;
			// 
			// m_lblOther
			// 
			this.m_lblOther.Location = new System.Drawing.Point(72, 200);
			this.m_lblOther.Name = "m_lblOther";
			this.m_lblOther.Size = new System.Drawing.Size(168, 16);
			this.m_lblOther.TabIndex = 25;
			// 
			// m_lblPager
			// 
			this.m_lblPager.Location = new System.Drawing.Point(72, 184);
			this.m_lblPager.Name = "m_lblPager";
			this.m_lblPager.Size = new System.Drawing.Size(168, 16);
			this.m_lblPager.TabIndex = 24;
			// 
			// m_lblFax
			// 
			this.m_lblFax.Location = new System.Drawing.Point(72, 168);
			this.m_lblFax.Name = "m_lblFax";
			this.m_lblFax.Size = new System.Drawing.Size(168, 16);
			this.m_lblFax.TabIndex = 23;
			// 
			// m_lblWork
			// 
			this.m_lblWork.Location = new System.Drawing.Point(72, 152);
			this.m_lblWork.Name = "m_lblWork";
			this.m_lblWork.Size = new System.Drawing.Size(136, 16);
			this.m_lblWork.TabIndex = 22;
			// 
			// m_lblHome
			// 
			this.m_lblHome.Location = new System.Drawing.Point(72, 136);
			this.m_lblHome.Name = "m_lblHome";
			this.m_lblHome.Size = new System.Drawing.Size(136, 16);
			this.m_lblHome.TabIndex = 21;
			// 
			// m_lblStreet2
			// 
			this.m_lblStreet2.Location = new System.Drawing.Point(72, 104);
			this.m_lblStreet2.Name = "m_lblStreet2";
			this.m_lblStreet2.Size = new System.Drawing.Size(176, 16);
			this.m_lblStreet2.TabIndex = 17;
			// 
			// m_lblStreet
			// 
			this.m_lblStreet.Location = new System.Drawing.Point(72, 88);
			this.m_lblStreet.Name = "m_lblStreet";
			this.m_lblStreet.Size = new System.Drawing.Size(176, 16);
			this.m_lblStreet.TabIndex = 16;
			// 
			// m_lblPrefName
			// 
			this.m_lblPrefName.Location = new System.Drawing.Point(72, 72);
			this.m_lblPrefName.Name = "m_lblPrefName";
			this.m_lblPrefName.Size = new System.Drawing.Size(176, 16);
			this.m_lblPrefName.TabIndex = 15;
			// 
			// m_lblTitle
			// 
			this.m_lblTitle.Location = new System.Drawing.Point(72, 56);
			this.m_lblTitle.Name = "m_lblTitle";
			this.m_lblTitle.Size = new System.Drawing.Size(176, 16);
			this.m_lblTitle.TabIndex = 14;
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label14.Location = new System.Drawing.Point(8, 216);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(48, 16);
			this.label14.TabIndex = 10;
			this.label14.Text = "Email:";
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label13.Location = new System.Drawing.Point(8, 200);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 16);
			this.label13.TabIndex = 9;
			this.label13.Text = "Other:";
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(8, 184);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(48, 16);
			this.label12.TabIndex = 8;
			this.label12.Text = "Mobile:";
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(8, 168);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(48, 16);
			this.label11.TabIndex = 7;
			this.label11.Text = "Fax:";
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(8, 152);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(48, 16);
			this.label10.TabIndex = 6;
			this.label10.Text = "Work:";
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(8, 136);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(48, 16);
			this.label9.TabIndex = 5;
			this.label9.Text = "Home:";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(8, 88);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(64, 16);
			this.label8.TabIndex = 4;
			this.label8.Text = "Address:";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(8, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 16);
			this.label7.TabIndex = 3;
			this.label7.Text = "Preferred:";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 16);
			this.label6.TabIndex = 2;
			this.label6.Text = "Title:";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 40);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 1;
			this.label5.Text = "Name:";
			// 
			// m_lblNameContainer
			// 
			this.m_lblNameContainer.FormatString="{0}, {1} {2}";
			this.m_lblNameContainer.Location = new System.Drawing.Point(72, 40);
			this.m_lblNameContainer.Name = "m_lblNameContainer";
			this.m_lblNameContainer.Size = new System.Drawing.Size(176, 16);
			this.m_lblNameContainer.TabIndex = 1;
			// 
			// m_lblZip
			// 
			this.m_lblZip.Location = new System.Drawing.Point(88, 424);
			this.m_lblZip.Name = "m_lblZip";
			this.m_lblZip.Size = new System.Drawing.Size(80, 16);
			this.m_lblZip.TabIndex = 20;
			// 
			// m_lblState
			// 
			this.m_lblState.Location = new System.Drawing.Point(144, 392);
			this.m_lblState.Name = "m_lblState";
			this.m_lblState.Size = new System.Drawing.Size(24, 16);
			this.m_lblState.TabIndex = 19;
			// 
			// m_lblCity
			// 
			this.m_lblCity.Location = new System.Drawing.Point(48, 344);
			this.m_lblCity.Name = "m_lblCity";
			this.m_lblCity.Size = new System.Drawing.Size(64, 16);
			this.m_lblCity.TabIndex = 18;
			// 
			// m_pnlEmployer
			// 
			this.m_pnlEmployer.BackColor = System.Drawing.Color.Ivory;
			this.m_pnlEmployer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pnlEmployer.Controls.Add(this.employerButton);
			this.m_pnlEmployer.Controls.Add(this.m_lblEmpPhone);
			this.m_pnlEmployer.Controls.Add(this.m_lblEmpName);
			this.m_pnlEmployer.Controls.Add(this.label38);
			this.m_pnlEmployer.Controls.Add(this.label40);
			this.m_pnlEmployer.Controls.Add(this.createEmployerAlertLabel);
			this.m_pnlEmployer.Location = new System.Drawing.Point(8, 392);
			this.m_pnlEmployer.Name = "m_pnlEmployer";
			this.m_pnlEmployer.Size = new System.Drawing.Size(264, 88);
			this.m_pnlEmployer.TabIndex = 2;
			// 
			// employerButton
			// 
			this.employerButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(240)));
			this.employerButton.BorderColor = System.Drawing.SystemColors.Highlight;
			this.employerButton.DefaultScheme = true;
			this.employerButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.employerButton.Hint = "";
			this.employerButton.Location = new System.Drawing.Point(8, 8);
			this.employerButton.Name = "employerButton";
			this.employerButton.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.BlueWhite;
			this.employerButton.Size = new System.Drawing.Size(96, 24);
			this.employerButton.TabIndex = 33;
			this.employerButton.Text = "&EMPLOYER";
			this.employerButton.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.BottomLeft;
			this.employerButton.Click += new System.EventHandler(this.EmployerButton_Click);
			// 
			// m_lblEmpPhone
			// 
			this.m_lblEmpPhone.Location = new System.Drawing.Point(75, 56);
			this.m_lblEmpPhone.Name = "m_lblEmpPhone";
			this.m_lblEmpPhone.Size = new System.Drawing.Size(157, 16);
			this.m_lblEmpPhone.TabIndex = 31;
			// 
			// m_lblEmpName
			// 
			this.m_lblEmpName.Location = new System.Drawing.Point(75, 40);
			this.m_lblEmpName.Name = "m_lblEmpName";
			this.m_lblEmpName.Size = new System.Drawing.Size(173, 16);
			this.m_lblEmpName.TabIndex = 25;
			// 
			// label38
			// 
			this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label38.Location = new System.Drawing.Point(11, 56);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(48, 16);
			this.label38.TabIndex = 24;
			this.label38.Text = "Phone:";
			// 
			// label40
			// 
			this.label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label40.Location = new System.Drawing.Point(11, 40);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(48, 16);
			this.label40.TabIndex = 22;
			this.label40.Text = "Name:";
			// 
			// createEmployerAlertLabel
			// 
			this.createEmployerAlertLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.createEmployerAlertLabel.ForeColor = System.Drawing.Color.Green;
			this.createEmployerAlertLabel.Location = new System.Drawing.Point(144, 72);
			this.createEmployerAlertLabel.Name = "createEmployerAlertLabel";
			this.createEmployerAlertLabel.Size = new System.Drawing.Size(112, 16);
			this.createEmployerAlertLabel.TabIndex = 25;
			this.createEmployerAlertLabel.Text = "Create Patient Alert";
			// 
			// m_lblEmpZip
			// 
			this.m_lblEmpZip.Location = new System.Drawing.Point(200, 472);
			this.m_lblEmpZip.Name = "m_lblEmpZip";
			this.m_lblEmpZip.Size = new System.Drawing.Size(77, 16);
			this.m_lblEmpZip.TabIndex = 30;
			// 
			// m_lblEmpState
			// 
			this.m_lblEmpState.Location = new System.Drawing.Point(152, 472);
			this.m_lblEmpState.Name = "m_lblEmpState";
			this.m_lblEmpState.Size = new System.Drawing.Size(21, 16);
			this.m_lblEmpState.TabIndex = 29;
			// 
			// m_lblEmpCity
			// 
			this.m_lblEmpCity.Location = new System.Drawing.Point(40, 472);
			this.m_lblEmpCity.Name = "m_lblEmpCity";
			this.m_lblEmpCity.Size = new System.Drawing.Size(77, 16);
			this.m_lblEmpCity.TabIndex = 28;
			// 
			// m_pnlNote
			// 
			this.m_pnlNote.BackColor = System.Drawing.Color.Ivory;
			this.m_pnlNote.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pnlNote.Controls.Add(this.noteButton);
			this.m_pnlNote.Controls.Add(this.noteTextLabel);
			this.m_pnlNote.Location = new System.Drawing.Point(272, 152);
			this.m_pnlNote.Name = "m_pnlNote";
			this.m_pnlNote.Size = new System.Drawing.Size(448, 291);
			this.m_pnlNote.TabIndex = 3;
			// 
			// noteButton
			// 
			this.noteButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(240)));
			this.noteButton.BorderColor = System.Drawing.SystemColors.ActiveCaption;
			this.noteButton.DefaultScheme = true;
			this.noteButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.noteButton.Hint = "";
			this.noteButton.Location = new System.Drawing.Point(8, 8);
			this.noteButton.Name = "noteButton";
			this.noteButton.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.BlueWhite;
			this.noteButton.Size = new System.Drawing.Size(96, 24);
			this.noteButton.TabIndex = 4;
			this.noteButton.Text = "&NOTE";
			this.noteButton.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.BottomLeft;
			this.noteButton.Click += new System.EventHandler(this.NoteButton_Click);
			// 
			// noteTextLabel
			// 
			this.noteTextLabel.Location = new System.Drawing.Point(8, 40);
			this.noteTextLabel.Name = "noteTextLabel";
			this.noteTextLabel.Size = new System.Drawing.Size(424, 232);
			this.noteTextLabel.TabIndex = 3;
			// 
			// m_lblMI
			// 
			this.m_lblMI.Location = new System.Drawing.Point(0, 0);
			this.m_lblMI.Name = "m_lblMI";
			this.m_lblMI.Size = new System.Drawing.Size(100, 23);
			this.m_lblMI.TabIndex = 0;
			// 
			// m_lblFirstName
			// 
			this.m_lblFirstName.Location = new System.Drawing.Point(0, 0);
			this.m_lblFirstName.Name = "m_lblFirstName";
			this.m_lblFirstName.Size = new System.Drawing.Size(100, 23);
			this.m_lblFirstName.TabIndex = 0;
			// 
			// m_lblLastName
			// 
			this.m_lblLastName.ForeColor = System.Drawing.Color.Black;
			this.m_lblLastName.Location = new System.Drawing.Point(0, 0);
			this.m_lblLastName.Name = "m_lblLastName";
			this.m_lblLastName.Size = new System.Drawing.Size(100, 23);
			this.m_lblLastName.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Ivory;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.m_btnRemove);
			this.panel1.Controls.Add(this.m_btnPost);
			this.panel1.Controls.Add(this.m_btnClear);
			this.panel1.Location = new System.Drawing.Point(272, 440);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(448, 40);
			this.panel1.TabIndex = 7;
			// 
			// m_btnRemove
			// 
			this.m_btnRemove.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(240)));
			this.m_btnRemove.BorderColor = System.Drawing.Color.Red;
			this.m_btnRemove.DefaultScheme = true;
			this.m_btnRemove.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_btnRemove.Hint = "";
			this.m_btnRemove.Location = new System.Drawing.Point(288, 8);
			this.m_btnRemove.Name = "m_btnRemove";
			this.m_btnRemove.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.BlueWhite;
			this.m_btnRemove.Size = new System.Drawing.Size(64, 24);
			this.m_btnRemove.TabIndex = 2;
			this.m_btnRemove.Text = "&Remove";
			this.m_btnRemove.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.BottomLeft;
			this.m_btnRemove.TextColor = System.Drawing.Color.Red;
			this.m_btnRemove.Click += new System.EventHandler(this.Remove_Click);
			// 
			// m_btnPost
			// 
			this.m_btnPost.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(240)));
			this.m_btnPost.BorderColor = System.Drawing.Color.Green;
			this.m_btnPost.DefaultScheme = true;
			this.m_btnPost.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_btnPost.Hint = "";
			this.m_btnPost.Location = new System.Drawing.Point(208, 8);
			this.m_btnPost.Name = "m_btnPost";
			this.m_btnPost.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.BlueWhite;
			this.m_btnPost.Size = new System.Drawing.Size(48, 24);
			this.m_btnPost.TabIndex = 1;
			this.m_btnPost.Text = "&Post";
			this.m_btnPost.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.BottomLeft;
			this.m_btnPost.TextColor = System.Drawing.Color.Green;
			this.m_btnPost.Click += new System.EventHandler(this.Post_Click);
			// 
			// m_btnClear
			// 
			this.m_btnClear.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(240)));
			this.m_btnClear.BorderColor = System.Drawing.Color.Blue;
			this.m_btnClear.DefaultScheme = true;
			this.m_btnClear.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_btnClear.Hint = "";
			this.m_btnClear.Location = new System.Drawing.Point(80, 8);
			this.m_btnClear.Name = "m_btnClear";
			this.m_btnClear.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.BlueWhite;
			this.m_btnClear.Size = new System.Drawing.Size(96, 24);
			this.m_btnClear.TabIndex = 0;
			this.m_btnClear.Text = "Clear Chan&ges";
			this.m_btnClear.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.BottomLeft;
			this.m_btnClear.TextColor = System.Drawing.Color.Blue;
			this.m_btnClear.Click += new System.EventHandler(this.Clear_Click);
			// 
			// m_btnSkip
			// 
			this.m_btnSkip.Location = new System.Drawing.Point(472, 488);
			this.m_btnSkip.Name = "m_btnSkip";
			this.m_btnSkip.Size = new System.Drawing.Size(120, 23);
			this.m_btnSkip.TabIndex = 8;
			this.m_btnSkip.Text = "&Skip Info Changes";
			this.m_btnSkip.Click += new System.EventHandler(this.Skip_Click);
			// 
			// m_btnCloseAll
			// 
			this.m_btnCloseAll.Location = new System.Drawing.Point(608, 488);
			this.m_btnCloseAll.Name = "m_btnCloseAll";
			this.m_btnCloseAll.Size = new System.Drawing.Size(112, 23);
			this.m_btnCloseAll.TabIndex = 9;
			this.m_btnCloseAll.Text = "&Close All Imports";
			this.m_btnCloseAll.Click += new System.EventHandler(this.CloseAll_Click);
			// 
			// patientsListView
			// 
			this.patientsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader2,
																						 this.columnHeader3,
																						 this.columnHeader4});
			this.patientsListView.FullRowSelect = true;
			this.patientsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.patientsListView.HideSelection = false;
			this.patientsListView.Location = new System.Drawing.Point(8, 8);
			this.patientsListView.MultiSelect = false;
			this.patientsListView.Name = "patientsListView";
			this.patientsListView.Size = new System.Drawing.Size(712, 136);
			this.patientsListView.TabIndex = 0;
			this.patientsListView.UseCompatibleStateImageBehavior = false;
			this.patientsListView.View = System.Windows.Forms.View.Details;
			this.patientsListView.OnSelectionChanging += new NewListView.SelectionChanging(this.patientsListView_OnSelectionChanging);
			this.patientsListView.SelectedIndexChanged += new System.EventHandler(this.PatientImport_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 421;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "SS#";
			this.columnHeader2.Width = 97;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Phone";
			this.columnHeader3.Width = 95;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Requested";
			this.columnHeader4.Width = 93;
			// 
			// ImportInformationBaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(730, 520);
			this.Controls.Add(this.m_btnCloseAll);
			this.Controls.Add(this.m_btnSkip);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_pnlNote);
			this.Controls.Add(this.m_pnlEmployer);
			this.Controls.Add(this.m_pnlPatient);
			this.Controls.Add(this.patientsListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportInformation";
			this.Text = "WebSync - Import Information Changes";
			this.Load += new System.EventHandler(this.ImportInformationBaseForm_Load);
			this.m_pnlPatient.ResumeLayout(false);
			this.m_pnlEmployer.ResumeLayout(false);
			this.m_pnlNote.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
