/*
 * Describes a referral source as read-only data: name, email, phone and address strings, email
 * flags, a specialty as both ID and text, a note and a modified timestamp.
 */
using Rallato.Common.Referral;
using System;

namespace ValtaNix.Common.Interfaces
{
	public interface IRallatoReferral
	{
		string FirstName { get; }
		string LastName { get; }
		string MI { get; }
		string Email { get; }
		string Email2 { get; }
		string Contact { get; }
		bool IsNonPerson { get; }
		string Salutation { get; }
		string Title { get; }
		bool SendEmail { get; }
		bool UseEmail { get; }
		int SpecialtyID { get; }
		int ReferralID { get; }
		/// <summary>
		/// Typed with EReferralType from Rallato.Common.Referral rather than as a raw int.
		/// </summary>
		EReferralType ReferralType { get; }
		string Note { get; }
		string Address_Line1 { get; }
		string Address_line2 { get; }
		string City { get; }
		string State { get; }
		string Zip { get; }
		string Phone { get; }
		string Phone_ext { get; }
		string OtherPhone { get; }
		string Fax { get; }
		string SpecialtyText { get; }
		DateTime Automodifiedtimestamp { get; }
	}
}
