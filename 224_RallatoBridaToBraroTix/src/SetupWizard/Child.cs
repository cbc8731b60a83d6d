namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>
	/// The setup wizard's panes in the order the wizard walks them. The values index the wizard's pane
	/// and menu-name arrays (ten slots), so Close, which is never used as an index, comes last.
	/// </summary>
	public enum Child
	{
		Start,
		WebSync,
		Corr,
		PatUp,
		QuestUp,
		PatFin,
		RefUp,
		InsElig,
		InsTrack,
		Finish,
		Close
	}
}
