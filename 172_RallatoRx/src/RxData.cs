using System;
using Rallato.Common.Patient;
using Rallato.POAssist;
using Rallato.PORep.Practice;
using Rallato.PORep.Rx;
using Rallato.PORep.ViewBasedClasses;
using Rallato.Shared.Nondb;

namespace Rallato.Rx
{
	/// <summary>
	/// The text that a printed prescription shows, pulled from one prescription record: the practice
	/// (heading), the prescriber (admin.provider_view, NPI from admin.v_provider), the patient and
	/// the prescription itself, plus the print settings of the "Prescriptions" section
	/// (PrePrintedPaper, PrintDisp). A record that is not there leaves every text empty.
	/// </summary>
	public class RxData
	{
		public RxData()
		{
			Clear();
		}

		public bool PrePrintedPaper { get; set; }
		/// <summary>Print the dispensed amount in words as well.</summary>
		public bool PrintNum { get; set; }
		/// <summary>"True" when the dispensed amount is printed as text (with its words), else "False".</summary>
		public string DispText { get; set; }

		public string Title { get; set; }
		public string ClinicAdd1 { get; set; }
		public string ClinicAdd2 { get; set; }
		public string ClinicCity { get; set; }
		public string ClinicState { get; set; }
		public string ClinicZip { get; set; }
		public string ClinicPhone { get; set; }

		public string ProvFirstname { get; set; }
		public string ProvMidName { get; set; }
		public string ProvLastname { get; set; }
		public string ProvTitle { get; set; }
		public string DEA { get; set; }
		public string StateID { get; set; }
		public string NPI { get; set; }
		public string RxPrescriberNum { get; set; }
		public string ProviderIdNum { get; set; }
		public string OtherID { get; set; }

		public string Firstname { get; set; }
		public string Midname { get; set; }
		public string Lastname { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		public string Phone { get; set; }
		public string DOB { get; set; }
		public string Gender { get; set; }
		public string CanadaRxId { get; set; }
		/// <summary>The kind of the Canadian prescription ID; null when the patient has none.</summary>
		public EPrescriptionType? CanadaRxIdType { get; set; }

		public string Drugname { get; set; }
		public string Disp { get; set; }
		/// <summary>The number that the dispensed amount starts with ("30 tablets" gives 30); 0 when none.</summary>
		public int DispInt { get; set; }
		public string Sig { get; set; }
		public string Refills { get; set; }
		public string RefillText { get; set; }
		/// <summary>"True" when the prescription is to be dispensed as written, else "False".</summary>
		public string AsWritten { get; set; }
		public string RxDate { get; set; }
		/// <summary>The prescription's date with the full year, as the patient block shows it.</summary>
		public string FullRxPatDate { get; set; }
		public string Note { get; set; }

		public void PullData(RxRecord rec)
		{
			Clear();
			PrePrintedPaper = string.Equals(RegFuncs.GetAppSettingsString("Prescriptions", "PrePrintedPaper", "FALSE"), "TRUE", StringComparison.OrdinalIgnoreCase);
			PrintNum = RegFuncs.GetAppSettingsBool("Prescriptions", "PrintDisp", false);
			DispText = PrintNum.ToString();
			if (rec == null)
				return;

			var practice = new PracticeRecord();
			Title = Text(practice.Title);
			ClinicAdd1 = Text(practice.Street);
			ClinicAdd2 = Text(practice.Street2);
			ClinicCity = Text(practice.City);
			ClinicState = Text(practice.State);
			ClinicZip = Text(practice.Zip);
			ClinicPhone = Text(practice.Phone);

			if (!string.IsNullOrWhiteSpace(rec.ProviderId))
			{
				var prov = new ProviderRecord(rec.ProviderId);
				ProvFirstname = Text(prov.First);
				ProvMidName = Text(prov.Initial);
				ProvLastname = Text(prov.Last);
				ProvTitle = Text(prov.Title);
				DEA = Text(prov.DrugId);
				StateID = Text(prov.StateId);
				RxPrescriberNum = Text(prov.RxPrescriberNum);
				ProviderIdNum = Text(prov.ProviderNumber);
				OtherID = Text(prov.OtherId);
				NPI = Text(new v_Provider(rec.ProviderId.Trim()).Npi);
			}

			if (rec.PatientId != 0)
			{
				var pat = new Patient(rec.PatientId);
				Firstname = Text(pat.FirstName);
				Midname = Text(pat.MiddleName);
				Lastname = Text(pat.LastName);
				Address1 = Text(pat.Address.Street);
				Address2 = Text(pat.Address.Street2);
				City = Text(pat.Address.City);
				State = Text(pat.Address.State);
				Zip = Text(pat.Address.Zip);
				Phone = Text(pat.HomePhone);
				DOB = pat.BirthDate == DateTime.MinValue ? string.Empty : pat.BirthDate.ToShortDateString();
				Gender = pat.Gender == ESex.Undefined ? string.Empty : pat.Gender.ToString();
				CanadaRxId = Text(pat.CanadaRxId);
				if (CanadaRxId.Length > 0)
					CanadaRxIdType = pat.CanadaRxIdType;
			}

			Drugname = Text(rec.DrugName);
			Disp = Text(rec.Dispense);
			int digits = 0;
			while (digits < Disp.Length && char.IsDigit(Disp[digits]))
				digits++;
			int dispInt;
			DispInt = int.TryParse(Disp.Substring(0, digits), out dispInt) ? dispInt : 0;
			Sig = Text(rec.Sig);
			Refills = rec.Refills.ToString();
			RefillText = Refills;
			AsWritten = rec.DispenseAsWritten.ToString();
			RxDate = rec.RxDate.ToShortDateString();
			FullRxPatDate = rec.RxDate.ToString("MM/dd/yyyy");
			Note = Text(rec.Note);
		}

		private void Clear()
		{
			DispText = "False";
			Title = ClinicAdd1 = ClinicAdd2 = ClinicCity = ClinicState = ClinicZip = ClinicPhone = string.Empty;
			ProvFirstname = ProvMidName = ProvLastname = ProvTitle = DEA = StateID = NPI = RxPrescriberNum = ProviderIdNum = OtherID = string.Empty;
			Firstname = Midname = Lastname = Address1 = Address2 = City = State = Zip = Phone = DOB = Gender = CanadaRxId = string.Empty;
			CanadaRxIdType = null;
			Drugname = Disp = Sig = Refills = RefillText = AsWritten = RxDate = FullRxPatDate = Note = string.Empty;
			DispInt = 0;
		}

		private static string Text(string value)
		{
			return value == null ? string.Empty : value.Trim();
		}
	}
}
