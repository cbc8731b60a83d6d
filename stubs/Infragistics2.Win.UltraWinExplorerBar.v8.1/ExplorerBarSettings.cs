// Stand-in for Infragistics' explorer bar settings: the appearances of groups and items (small and
// large images), a group's style and the margins of its item area.
namespace Infragistics.Win.UltraWinExplorerBar
{
	public partial class ExplorerBarAppearances
	{
		public Appearance Appearance { get; set; } = new Appearance();

		public Appearance HeaderAppearance { get; set; } = new Appearance();

		public Appearance ActiveAppearance { get; set; }
	}

	public class ItemAreaMargins
	{
		public int Top { get; set; }

		public int Bottom { get; set; }
	}

	public partial class GroupSettings
	{
		public ExplorerBarAppearances AppearancesSmall { get; } = new ExplorerBarAppearances();

		public ExplorerBarAppearances AppearancesLarge { get; } = new ExplorerBarAppearances();

		public ItemAreaMargins ItemAreaInnerMargins { get; } = new ItemAreaMargins();

		/// <summary>Default takes the bar's group style.</summary>
		public GroupStyle Style { get; set; }
	}

	public partial class ItemSettings
	{
		public ExplorerBarAppearances AppearancesSmall { get; } = new ExplorerBarAppearances();

		public ExplorerBarAppearances AppearancesLarge { get; } = new ExplorerBarAppearances();
	}
}
