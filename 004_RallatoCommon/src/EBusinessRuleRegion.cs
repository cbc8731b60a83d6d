namespace Rallato.Common
{
	/// <summary>
	/// Undefined is 0, so a default-initialized field reads as Undefined, not USA.
	/// </summary>
	public enum EBusinessRuleRegion
	{
		Undefined = 0,
		USA = 1,
		Canada = 2,
		Australia = 3,
		Ireland = 4,
		// The Patient Visit form (182) hides the medical insurance choices for this region.
		UnitedKingdom = 5,
		// The treatment case report (215) names the patient's id SIN for this region.
		Korea = 6,
		// The Appointment List (161) drops BridaTo and VALDETIA from its toolbars for Denmark, gives Banner
		// practices their own support number and DentalTeamSolutions practices their own help topic.
		Denmark = 7,
		Banner = 8,
		DentalTeamSolutions = 9
	}
}
