// Stand-in for Infragistics' ComboBoxTool.SelectedItem: the chosen entry of the value list.
namespace Infragistics.Win.UltraWinToolbars
{
	public partial class ComboBoxTool
	{
		public object SelectedItem
		{
			get
			{
				int index = SelectedIndex;
				return index < 0 ? null : ValueList.ValueListItems[index];
			}
			set { SelectedIndex = ValueList.ValueListItems.IndexOf(value as ValueListItem); }
		}
	}
}
