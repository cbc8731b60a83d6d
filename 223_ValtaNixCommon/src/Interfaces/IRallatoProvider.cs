/*
 * Describes a provider as read-only data: name, contact and address strings, a set of external
 * identifier strings, status flags, an integer specialty and a modified timestamp.
 */
using System;

namespace ValtaNix.Common.Interfaces
{
	public interface IRallatoProvider
	{
		string ID { get; }
		string FirstName { get; }
		string LastName { get; }
		string MI { get; }
		string Phone { get; }
		string PhoneExt { get; }
		string TaxID { get; }
		string NationalProviderID { get; }
		string Address_Line1 { get; }
		string Address_Line2 { get; }
		string City { get; }
		string State { get; }
		string Zip_code { get; }
		string State_id { get; }
		string Medicaid_id { get; }
		string Drug_id { get; }
		string Bluecross_id { get; }
		string Prov_num { get; }
		string Other_id { get; }
		bool IsSecondaryProvider { get; }
		bool IsBlueShield { get; }
		bool IsNonPerson { get; }
		bool Inactive { get; }
		/// <summary>
		/// Specialty_id is an int, while the provider's own ID is a string.
		/// </summary>
		int Specialty_id { get; }
		DateTime Automodifiedtimestamp { get; }
	}
}
