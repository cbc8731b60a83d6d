// Stand-in for Infragistics' UltraGridColumn: a grid column by its key.
namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridColumn
	{
		public UltraGridColumn(string key) { Key = key; }
		public string Key { get; }
		public bool Hidden { get; set; }
		public bool IsVisibleInLayout => !Hidden;
	}
}
