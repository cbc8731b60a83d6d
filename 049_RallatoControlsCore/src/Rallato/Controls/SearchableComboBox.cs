// The suite's own searchable combo box (not in the tree): a drop-down list whose items can be found by
// typing the start of their text.
using System.Windows.Forms;

namespace Rallato.Controls
{
	public class SearchableComboBox : ComboBox
	{
		public SearchableComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDown;
			AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			AutoCompleteSource = AutoCompleteSource.ListItems;
		}
	}
}
