using System;
using System.Collections.Generic;
using System.Text;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>
	/// A practice patient as the account-request import matches it against a web request: the patient
	/// row with its address (the address columns come from the patient's address row).
	/// </summary>
	[TableMapping("Patient")]
	public class PelneroPatientRecord : Persistent
	{
		private int _patientId;
		private int _guarantorId;
		private string _lastName;
		private string _firstName;
		private string _middleName;
		private string _ssn;
		private string _emailAddress;
		private int _addressId;
		private AddressRecord _address;

		public PelneroPatientRecord() { }

		public PelneroPatientRecord(int patientId) { Load<PelneroPatientRecord>(patientId); }

		[ColumnMapping("PatId"), KeyColumn]
		public int PatientId { get { return _patientId; } set { if (_patientId != value) { KeyValueChanged = true; Dirty = true; _patientId = value; } } }

		[ColumnMapping("GuarId")]
		public int GuarantorId { get { return _guarantorId; } set { if (_guarantorId != value) { Dirty = true; _guarantorId = value; } } }

		[ColumnMapping("LastName")]
		public string LastName { get { return _lastName; } set { if (_lastName != value) { Dirty = true; _lastName = value; } } }

		[ColumnMapping("FirstName")]
		public string FirstName { get { return _firstName; } set { if (_firstName != value) { Dirty = true; _firstName = value; } } }

		[ColumnMapping("MI")]
		public string MiddleName { get { return _middleName; } set { if (_middleName != value) { Dirty = true; _middleName = value; } } }

		[ColumnMapping("SSN")]
		public string SSN { get { return _ssn; } set { if (_ssn != value) { Dirty = true; _ssn = value; } } }

		[ColumnMapping("EMailAddr")]
		public string EmailAddress { get { return _emailAddress; } set { if (_emailAddress != value) { Dirty = true; _emailAddress = value; } } }

		[ColumnMapping("AddrId")]
		public int AddressId { get { return _addressId; } set { if (_addressId != value) { Dirty = true; _addressId = value; _address = null; } } }

		private AddressRecord Address
		{
			get
			{
				if (_address == null)
					_address = _addressId != 0 ? new AddressRecord(_addressId) : new AddressRecord();
				return _address;
			}
		}

		public string Street { get { return Address.Street ?? string.Empty; } }
		public string Street2 { get { return Address.Street2 ?? string.Empty; } }
		public string City { get { return Address.City ?? string.Empty; } }
		public string State { get { return Address.State ?? string.Empty; } }
		public string ZipCode { get { return Address.Zip ?? string.Empty; } }
		public string Phone { get { return Address.Phone ?? string.Empty; } }

		/// <summary>"Last, First M." as the match list shows it.</summary>
		public string Name_LFM
		{
			get
			{
				string name = LastName + ", " + FirstName + " ";
				if (!string.IsNullOrEmpty(MiddleName))
					name += MiddleName + ".";
				return name.Trim();
			}
		}

		/// <summary>
		/// The patients that match every criterion given (an empty criterion is left out): names, e-mail and
		/// address parts match from their start, ignoring case; SSN and phone match on their digits.
		/// The guarantor name matches the guarantor's last name. No criterion at all matches nobody.
		/// </summary>
		public static EntityCollection<PelneroPatientRecord> AdvancedFilterLoad(string ssn, string firstName, string lastName, string phone,
			string email, string guarantorName, string street1, string street2, string city)
		{
			var where = new List<string>();
			var values = new List<object>();
			Action<string, string> like = (column, value) =>
			{
				if (string.IsNullOrEmpty(value)) return;
				where.Add("UPPER(" + column + ") LIKE ?");
				values.Add(value.Trim().ToUpper() + "%");
			};
			Action<string, string> digits = (column, value) =>
			{
				string d = OnlyDigits(value);
				if (d.Length == 0) return;
				where.Add("REPLACE(REPLACE(REPLACE(REPLACE(" + column + ", '-', ''), '(', ''), ')', ''), ' ', '') = ?");
				values.Add(d);
			};
			digits("p.SSN", ssn);
			like("p.FirstName", firstName);
			like("p.LastName", lastName);
			digits("a.Phone", phone);
			like("p.EMailAddr", email);
			like("g.LastName", guarantorName);
			like("a.Street1", street1);
			like("a.Street2", street2);
			like("a.City", city);
			if (where.Count == 0)
				return EntityCollection<PelneroPatientRecord>.EmptyCollection();

			string sql = "SELECT p.PatId, p.GuarId, p.LastName, p.FirstName, p.MI, p.SSN, p.EMailAddr, p.AddrId FROM Patient p"
				+ " LEFT OUTER JOIN Address a ON a.AddrId = p.AddrId LEFT OUTER JOIN Patient g ON g.PatId = p.GuarId WHERE "
				+ string.Join(" AND ", where) + " ORDER BY p.LastName, p.FirstName";
			return EntityCollection<PelneroPatientRecord>.LoadBySqlStatement(null, sql, values.ToArray());
		}

		private static string OnlyDigits(string value)
		{
			var sb = new StringBuilder();
			foreach (char c in value ?? string.Empty)
				if (char.IsDigit(c)) sb.Append(c);
			return sb.ToString();
		}
	}
}
