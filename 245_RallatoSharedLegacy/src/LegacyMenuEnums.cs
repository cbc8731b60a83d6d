namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// WM_COMMAND ids understood by the legacy module windows (see LegacyFuncs.RefreshLegacyWindow and
	/// RefreshLegacyToolbar); the legacy windows' own id values are not in the tree.
	/// </summary>
	public enum EChartMenu
	{
		eWndRefresh
	}

	public enum EStdReportsMenu
	{
		eWndRefresh
	}

	public enum EPracticeFrameMenu
	{
		eWndRefresh
	}
}
