/*
 * Describes a lab as read-only identity, address and contact strings, keyed by an integer LabID.
 */
namespace ValtaNix.Common.Interfaces
{
	public interface IRallatoLab
	{
		int LabID { get; }
		string Name { get; }
		string Address_Line1 { get; }
		string Address_Line2 { get; }
		string City { get; }
		string State { get; }
		string Zip { get; }
		string Phone { get; }
		string PhoneExt { get; }
		string Contact { get; }
		string Email { get; }
		string Fax { get; }
	}
}
