/*
 * Describes a patient as read-only data plus two write operations. Scalar keys such as GuarID,
 * PriProviderID, EmployerID, the insured IDs and NextApptID sit beside properties that return the
 * linked object. Callers can either read the raw key or go straight to the guarantor, providers,
 * insurances, employer and appointments. Only AppendPatientNote and AddOfficeJournalEntry change
 * anything, and both report success as a bool.
 */
using Rallato.Common.Misc;
using Rallato.Common.Patient;
using System;
using System.Collections.Generic;

namespace ValtaNix.Common.Interfaces
{
	public interface IRallatoPatient
	{
		int PatID { get; }
		string GUID { get; }
		string LastName { get; }
		string FirstName { get; }
		string MI { get; }
		string PreferredName { get; }
		string Salutation { get; }
		string Title { get; }
		/// <summary>
		/// GuarID and GuarGUID mirror PatID and GUID for the guarantor, whose full record is
		/// reachable through Guarantor.
		/// </summary>
		int GuarID { get; }
		string GuarGUID { get; }
		string Address_Line1 { get; }
		string Address_Line2 { get; }
		string City { get; }
		string State { get; }
		string Zipcode { get; }
		string HomePhone { get; }
		string WorkPhone { get; }
		string WorkExt { get; }
		string OtherPhone { get; }
		string MobilePhone { get; }
		string ChartNum { get; }
		string SSN { get; }
		/// <summary>
		/// Provider IDs are strings, matching IRallatoProvider.ID.
		/// </summary>
		string PriProviderID { get; }
		string PriProviderLastName { get; }
		string PriProviderFirstName { get; }
		string SecProviderID { get; }
		string SecProviderLastName { get; }
		string SecProviderFirstName { get; }
		/// <summary>
		/// Gender and Status each come twice, as a raw int and as an enum from the imported
		/// Rallato.Common namespaces (ESex, EPatientStatus).
		/// </summary>
		int Gender { get; }
		ESex GenderEnum { get; }
		int Status { get; }
		EPatientStatus StatusEnum { get; }
		DateTime BirthDate { get; }
		DateTime FirstVisitDate { get; }
		DateTime LastVisitDate { get; }
		DateTime LastMissedAppt { get; }
		int NumberOfMissedAppts { get; }
		string Email { get; }
		string Fax { get; }
		string Note { get; }
		string GuarNote { get; }
		byte PrivacyFlags { get; }
		int EmployerID { get; }
		int PriDentalInsuredID { get; }
		int PriMedicalInsuredID { get; }
		int SecDentalInsuredID { get; }
		int SecMedicalInsuredID { get; }
		string DriversLicense { get; }
		int NextApptID { get; }
		DateTime NextApptDate { get; }
		string FormatName_LFM { get; }
		string FormatName_LFMP { get; }


		/// <summary>
		/// The guarantor is typed as IRallatoPatient, so it can be walked like any other patient.
		/// </summary>
		IRallatoPatient Guarantor { get; }
		IRallatoProvider PrimaryProvider { get; }
		IRallatoProvider SecondaryProvider { get; }
		IRallatoAppointment NextAppt { get; }
		List<IRallatoAppointment> FutureAppointments { get; }

		/// <summary>
		/// Four insurance slots, dental and medical by primary and secondary, each pairing with one
		/// of the int insured IDs above.
		/// </summary>
		IRallatoInsurance PrimaryDentalInsurance { get; }
		IRallatoInsurance SecondaryDentalInsurance { get; }
		IRallatoInsurance PrimaryMedicalInsurance { get; }
		IRallatoInsurance SecondaryMedicalInsurance { get; }
		IRallatoEmployer EmployedBy { get; }
		bool AppendPatientNote(string text);
		bool AddOfficeJournalEntry(Rallato.Common.Contacts.EOfficeJournalTypes type, string providerId, DateTime contactDate, string contactDescription, string noteText);
	}
}
