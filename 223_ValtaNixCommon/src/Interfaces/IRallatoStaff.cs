using System;

namespace ValtaNix.Common.Interfaces
{
	/// <summary>
	/// An interface that represents the Staff entity.
	/// </summary>
	public interface IRallatoStaff
	{
		/// <summary>
		/// A string ID, the same type as IRallatoProvider.ID. Other fields mirror the provider's
		/// address and status fields.
		/// </summary>
		string ID { get; }
		string Suffix { get; }
		string FirstName { get; }
		string LastName { get; }
		string MI { get; }
		string Phone { get; }
		string PhoneExt { get; }
		string Address_Line1 { get; }
		string Address_Line2 { get; }
		string City { get; }
		string State { get; }
		string Zip_code { get; }
		bool IsNonPerson { get; }
		bool Inactive { get; }
		DateTime Automodifiedtimestamp { get; }
	}
}
