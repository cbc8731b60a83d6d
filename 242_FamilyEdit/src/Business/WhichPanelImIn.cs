namespace FamilyEdit.Business
{
	/// <summary>
	/// This class contains the three possible states for the FamilyExpansionFamilyPatientsPanel.  It is used to know which state that the
	/// panel is in at the moment.
	/// </summary>
	public enum WhichPanelImIn
	{
		/// <summary>
		/// Initial State -- Neither Family 1 panel or Family 2 panel is in.
		/// </summary>
		NONE = 0,

		/// <summary>
		///  The Family 1 panel state 
		/// </summary>
		FAMILY1 = 1,

		/// <summary>
		/// The Family 2 panel state
		/// </summary>
		FAMILY2 = 2,
	}
}
