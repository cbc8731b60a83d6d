/*
 * Byte kinds of link between entities, such as emergency or physician contacts, pharmacies, and
 * several adjustment and payment links.
 */
namespace Rallato.Common
{
	public enum EntityLinkType : byte
	{
		Undefined                   = 0,
		EmergencyContact            = 1,
		PhysicianContact            = 2,
		Pharmacy                    = 3,
		PlaceHolder					= 4,
		OffsettingAdjustments       = 5,
		FamilyEditAdjustment		= 6,
        AccountSubmissionPayment    = 7,
	}
}
