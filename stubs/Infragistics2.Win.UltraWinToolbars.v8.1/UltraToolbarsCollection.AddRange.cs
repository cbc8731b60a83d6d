// Stand-in for the designer's way of adding a manager's toolbars.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsCollection
	{
		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar toolbar in toolbars)
				Add(toolbar);
		}
	}
}
