/*
 * Holds the state behind a health history screen for one patient. This state is the patient
 * object, three contact links, and the patient's health history link records. The records are
 * split into condition, allergy and medication lists, with a separate combined prescription list.
 * RepopulateLists is the main load step: it reloads the link records, sorts them by type under the
 * inactive filter, gathers prescriptions from two sources and reloads the contacts. The display
 * properties read this cached state and give empty strings when a patient or contact is absent.
 * Deletes, note saves and the clinical note copy act on records directly, while the cached lists
 * change only on the next RepopulateLists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.HealthHistory;
using Rallato.POAssist;
using Rallato.PORep.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep.Rx;
using Rallato.PORep.Misc;
using Rallato.PORep.Questionaire;
using Rallato.PORep.FamilyFile;
using System.Drawing;
using Rallato.POAssist.eDexEntities;
using EntityLinkRecord = Rallato.POAssist.eDexEntities.EntityLinkRecord;
using Rallato.Persist;

/*----------------------------------------------------------------------
HHFormViewModel

Represents a Patient Selected on the Health History form. Manages a
set of Health History Items, such as allergies, conditions, and medications,
provided such items.

The set also involves:
Emergency Contact
Medical Alert Note
Primary Care Physician
Pharmacy
Questionnaires
----------------------------------------------------------------------*/
namespace HealthHistory
{
	public class HHFormViewModel
	{
		public EntityLinkRecord EmergencyContact
		{ get; set; }
		public EntityLinkRecord PhysicianContact
		{ get; set; }
		public EntityLinkRecord Pharmacy
		{ get; set; }
		private Patient _pat;
		/// <summary>
		/// The three typed lists are filled from _baseItemList by RepopulateLists and hold only the
		/// records that passed its inactive filter.
		/// </summary>
		private EntityCollection<HealthHistLinkRecord> _condList = EntityCollection<HealthHistLinkRecord>.EmptyCollection();
		private EntityCollection<HealthHistLinkRecord> _medList = EntityCollection<HealthHistLinkRecord>.EmptyCollection();
		private EntityCollection<HealthHistLinkRecord> _allergyList = EntityCollection<HealthHistLinkRecord>.EmptyCollection();
		// This is the full set of HHLinkRecords for patient
		private EntityCollection<HealthHistLinkRecord> _baseItemList = EntityCollection<HealthHistLinkRecord>.EmptyCollection();
		/// <summary>
		/// Combined prescription data from two record sources, rebuilt on each RepopulateLists.
		/// </summary>
		private EntityCollection<IPrescriptionData> _prescriptionList = EntityCollection<IPrescriptionData>.EmptyCollection();
		/// <summary>
		/// True by default, so a reload keeps active and inactive records alike; when false only
		/// records whose Status is true reach the typed lists.
		/// </summary>
		private bool _viewInactive = true;
		public HHFormViewModel()
		{
			_pat = null;
		}

		/// <summary>
		/// Assigns the field directly rather than through CurrentPatient, so contacts and lists
		/// stay empty until RepopulateLists is called.
		/// </summary>
		public HHFormViewModel(int patId)
		{
			// Patient Constructor that loads from database by ID.
			_pat = new Patient(patId);
		}
		public Patient CurrentPatient
		{
			get
			{
				return _pat;
			}
			set
			{
				// Contacts reload only when a different patient object is assigned; reassigning
				// the same instance does nothing, assigning null leaves the earlier contacts as
				// they are, and the item lists are not touched here.
				if(_pat != value)
				{
					_pat = value;
					if(_pat != null)
					{
						// Codes 1, 2 and 3 fill the emergency, physician and pharmacy links, the
						// same mapping RepopulateLists uses.
						EmergencyContact = EntityLinkRecord.GetContactForPatientid(null, _pat.PatientId, 1);
						PhysicianContact = EntityLinkRecord.GetContactForPatientid(null, _pat.PatientId, 2);
						Pharmacy = EntityLinkRecord.GetContactForPatientid(null, _pat.PatientId, 3);
					}

				}
			}
		}
			
		/// <summary>
		/// Swaps in a fresh instance loaded by the same id, bypassing the setter, so contacts and
		/// lists keep their current values; does nothing without a valid patient.
		/// </summary>
		public void ReloadPat()
		{
			if(_pat != null && _pat.IsValid)
				_pat = new Patient(_pat.PatientId);
		}
		public string PatientNameString
		{
			get
			{
				string rv = string.Empty;
				if(_pat != null)
					if(_pat.IsValid)
						rv = _pat.Name_LFMP_Chart;
				return rv;
			}
		}

		public string PatientNameStringWithoutChart
		{
			get
			{
				string rv = string.Empty;
				if (_pat != null)
					if (_pat.IsValid)
						rv = _pat.Name_LFM;
				return rv;
			}
		}

		public List<HealthHistLinkRecord> CondList
		{
			get
			{
				return _condList;
			}
		}
		public List<HealthHistLinkRecord> MedList
		{
			get
			{
				return _medList;
			}
		}
		public List<HealthHistLinkRecord> AllergyList
		{
			get
			{
				return _allergyList;
			}
		}

		public EntityCollection<HealthHistLinkRecord> BaseItemList
		{
			get
			{
				return _baseItemList;
			}
			set
			{
				_baseItemList = value;
			}
		}

		public EntityCollection<IPrescriptionData> PrescriptionList
		{
			get
			{
				return _prescriptionList;
			}
		}

		public string MedAlertNote
		{
			get
			{
				string rv = String.Empty;
				// Each \n becomes \r\n for display, so "a\nb" reads back as "a\r\nb"; empty when
				// there is no valid patient or no note.
				if(_pat != null)
					if(_pat.IsValid)
						if(_pat != null && _pat.MedAlertNote != null)
							rv = _pat.MedAlertNote.Replace("\n", "\r\n");
				return rv;
			}
			set
			{
				if(_pat != null)
					if(_pat.IsValid)
						if(_pat.MedAlertNote != value)
						{
							_pat.MedAlertNote = value;
							// The record is keyed by the patient id both in its constructor and in
							// NoteId.
							MedAlertNoteRecord rec = new MedAlertNoteRecord(_pat.PatientId);
							rec.NoteText = _pat.MedAlertNote;
							rec.NoteId = _pat.PatientId;
							// Empty or whitespace text deletes the saved note; otherwise Update is
							// tried and Insert is the fallback when Update reports false, and if
							// both fail the error only goes to the console while the patient
							// object keeps the new text.
							if(string.IsNullOrWhiteSpace(value))
								rec.Delete();
							else
							{
								var rv = rec.Update();
								if(!rv)
									rv = rec.Insert();
								if(!rv)
									Console.WriteLine("Error while trying to save a HealthHistory Note");
							}
							// Runs on every change, deletion included.
							_pat.UpdateMedicalAlertFlags(null);
						}
			}
		}

		public Image PatientPicture
		{
			get
			{
				// Unlike the name properties, this checks only for null, not IsValid.
				if(_pat != null)
					return _pat.GetPatientPicture(100, 120, false);
				return null;
			}
		}

		public List<QResponseSetRecord> PQResponseSets
		{
			get
			{
				// A new collection is built on every read.
				EntityCollection<QResponseSetRecord> rv = EntityCollection<QResponseSetRecord>.EmptyCollection();
				if(_pat != null)
					if(_pat.IsValid)
					{
						QResponseSetRecord.LoadByPatient(null, _pat.PatientId);
						// Check user option
						string[] formIdArray = { "" };
						char[] delimiter = new char[] { ',' };
						// Options to determine what Questionnaire forms are shown
						OptionsRecord formDisplayOptionRecord = new OptionsRecord("HealthHistory", "QuestionaireForms", String.Empty);
						String formDisplayOption = formDisplayOptionRecord.Optionvalue;
						formIdArray = formDisplayOption.Split(delimiter);
						EntityCollection<QResponseSetRecord> tempRv = QResponseSetRecord.LoadByPatient(null, _pat.PatientId);
						if(formDisplayOption == "default")
							rv.AddRange(tempRv);
						else
						{
							foreach(QResponseSetRecord formRec in tempRv)
							{
								if(formDisplayOption != "All")
								{
									if(!formIdArray.Contains(formRec.FormId.ToString()))
										continue;
								}
								rv.Add(formRec);
							}
						}
					}		
				return rv;
			}
		}
		public bool ViewInactive
		{
			get
			{
				return _viewInactive;
			}
			set
			{
				_viewInactive = value;
			}
		}

		public string EmergencyContactName
		{
			get
			{
				// Each contact display property returns an empty string when its contact is
				// missing.
				if(EmergencyContact == null)
					return String.Empty;
				return EmergencyContact.FullName;
			}
		}
		public string EmergencyContactRelationship
		{
			get
			{
				if(EmergencyContact == null)
					return String.Empty;
				return EmergencyContact.Relationship;
			}
		}
		public string EmergencyContactPhone
		{
			get
			{
				if(EmergencyContact == null)
					return String.Empty;
				return EmergencyContact.MobilePhone;
			}
		}
		public string PrimaryCarePhysicianName
		{
			get
			{
				if(PhysicianContact == null)
					return String.Empty;
				return PhysicianContact.FullName;
			}
		}
		public string PrimaryCarePhysicianSpeciality
		{
			get
			{
				// Speciality comes from the linked Record, so that is checked for null too.
				if(PhysicianContact == null || PhysicianContact.Record == null)
					return String.Empty;
				return PhysicianContact.Record.MedicalSpecialtyStr;
			}
		}
		public string PrimaryCarePhysicianPhone
		{
			get
			{
				if(PhysicianContact == null)
					return String.Empty;
				return PhysicianContact.WorkPhone;
			}
		}
		public string PharmacyName
		{
			get
			{
				if(Pharmacy == null)
					return String.Empty;
				return Pharmacy.FullName;
			}
		}
		public string PharmacyLocation
		{
			get
			{
				if(Pharmacy == null)
					return String.Empty;
				return Pharmacy.Location;
			}
		}
		public string PharmacyPhone
		{
			get
			{
				if(Pharmacy == null)
					return String.Empty;
				return Pharmacy.WorkPhone;
			}
		}

		public string PharmacyFax
		{
			get
			{
				if(Pharmacy == null)
					return String.Empty;
				return Pharmacy.Fax;
			}
		}

		public void RepopulateLists()
		{
			// Clearing first means an absent or invalid patient leaves every list empty rather
			// than showing the previous patient's items.
			this.CondList.Clear();
			this.MedList.Clear();
			this.AllergyList.Clear();
			this.BaseItemList.Clear();
			_prescriptionList.Clear();
			if(_pat != null)
				if(_pat.IsValid)
					this.BaseItemList = HealthHistLinkRecord.LoadByPat(_pat.PatientId);
			// A null result from LoadByPat takes the else branch, which leaves the typed lists
			// empty.
			if(BaseItemList != null)
			{
				foreach(HealthHistLinkRecord rec in BaseItemList)
				{
					// With _viewInactive false, a condition whose Status is false is skipped;
					// records of any type besides the three below are never placed in a list.
					if(_viewInactive || rec.Status)
					{
						switch(rec.Type)
						{
							case Rallato.PORep.HealthHistory.HHTYPE.Condition:
								this.CondList.Add(rec);
								break;
							case Rallato.PORep.HealthHistory.HHTYPE.Allergy:
								this.AllergyList.Add(rec);
								break;
							case Rallato.PORep.HealthHistory.HHTYPE.Medication:
								this.MedList.Add(rec);
								break;
						}
					}
				}
			}
			else
			{
				CondList.Clear();
				AllergyList.Clear();
				MedList.Clear();
			}
			if(_pat != null)
				if(_pat.IsValid)
				{
					// Rx records come first, then eRx medicines, all as IPrescriptionData.
					_prescriptionList.AddRange(RxRecord.LoadPatientPrescriptions(_pat.PatientId));
					_prescriptionList.AddRange(eRxMedicineRecord.LoadAllMedForPat(null, _pat.PatientId));
					// Get Emergency Contact
					EmergencyContact = EntityLinkRecord.GetContactForPatientid(null, _pat.PatientId, 1);
					//get PCP COntact
					PhysicianContact = EntityLinkRecord.GetContactForPatientid(null, _pat.PatientId, 2);
					//load pharmacy record
					Pharmacy = EntityLinkRecord.GetContactForPatientid(null, _pat.PatientId, 3);
				}
		}
		/// <summary>
		/// Removes the record from storage only; the cached lists keep it until RepopulateLists
		/// runs.
		/// </summary>
		internal void DeleteRec(HealthHistLinkRecord rec)
		{
			rec.Delete<HealthHistLinkRecord>();
		}
		/// <summary>
		/// Builds the text from the cached lists, so it reflects the last RepopulateLists; if that
		/// ran with _viewInactive false, inactive items are already gone and includeInactive cannot
		/// restore them.
		/// </summary>
		internal string GetCopyToClinicalNote(bool includeInactive)
		{
			StringBuilder sb = new StringBuilder("-----Health History-----\n");
			sb.Append("Conditions:\n");
			if(CondList != null && CondList.Count > 0)
			{
				int numActive = 0;
				// With two conditions, one inactive, and includeInactive false, one line is
				// appended, numActive ends at 1 and no None Reported line is added.
				foreach(HealthHistLinkRecord rec in CondList)
				{
					if(includeInactive || rec.Status)
					{
						sb.Append(rec.ToClinicalNoteString());
						numActive++;
					}
				}
				if(numActive == 0)
					sb.Append("\tNone Reported\n");
				sb.Append("\n");
			}
            else
            { 
                sb.Append("\tNone Reported\n\n");
            }
			sb.Append("Allergies:\n");
			if(AllergyList != null && AllergyList.Count > 0)
			{
				int numActive = 0;
				foreach(HealthHistLinkRecord rec in AllergyList)
				{
					if(includeInactive || rec.Status)
					{
						sb.Append(rec.ToClinicalNoteString());
						numActive++;
					}
				}
				if(numActive == 0)
					sb.Append("\tNone Reported\n");
				sb.Append("\n");
			}
            else
            { 
                sb.Append("\tNone Reported\n\n");
            }
			sb.Append("Self Reported Medications:\n");
			// Medications list only active records whatever includeInactive says; if every one is
			// inactive the heading is followed by a blank line, and an empty list ends with a
			// single newline.
			if(MedList.Count > 0)
			{
				foreach(HealthHistLinkRecord rec in MedList)
				{
					if(rec.Status)
						sb.Append(rec.ToClinicalNoteString());
				}
				sb.Append("\n");
			}
			else
			{
				sb.Append("\tNone Reported\n");
			}
			// The note is read through the MedAlertNote getter, so its line breaks are \r\n; the
			// section is left out when the note is empty.
			if(MedAlertNote.Length > 0)
				sb.Append("Health History Note:\n\t" + MedAlertNote + "\n\n");
			return sb.ToString();
		}
		/// <summary>
		/// Needs a current patient; both dates use ServerTime.Now and the provider is the patient's
		/// primary provider.
		/// </summary>
		internal void CopyToClinicalNote(bool includeInactive)
		{
			ClinicalNoteRecord rec = new ClinicalNoteRecord();
			rec.PatientId = _pat.PatientId;
			rec.ProviderId = _pat.PrimaryProviderId;
			rec.CreateDate = ServerTime.Now;
			rec.Text = this.GetCopyToClinicalNote(includeInactive);
			rec.EntryDate = ServerTime.Now;
			ClinicalNoteContainer cont = new ClinicalNoteContainer(rec);
			cont.DbAdd(CurrentPatient);
		}
		internal void ClearEC()
		{
			// Deletes only a link with a nonzero Patientid, then nulls the property so the
			// emergency contact fields read empty; the physician and pharmacy versions below
			// follow the same rule.
			if(EmergencyContact != null && EmergencyContact.Patientid != 0)
			{
				EmergencyContact.Delete();
				EmergencyContact = null;
			}
		}
		internal void ClearPhysician()
		{
			if(PhysicianContact != null && PhysicianContact.Patientid != 0)
			{
				PhysicianContact.Delete();
				PhysicianContact = null;
			}
		}
		internal void ClearPharmacy()
		{
			if(Pharmacy != null && Pharmacy.Patientid != 0)
			{
				Pharmacy.Delete();
				Pharmacy = null;
			}
		}
	}
}
