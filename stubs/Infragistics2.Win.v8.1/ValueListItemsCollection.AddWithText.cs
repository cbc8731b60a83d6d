// Stand-in for Infragistics' ValueListItems.Add(value, text), an item with its own display text,
// and Add(item), which adds the caller's own item (a subclass keeps its type).
namespace Infragistics.Win
{
	public partial class ValueListItemsCollection
	{
		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = Add(dataValue);
			item.DisplayText = displayText;
			owner.OnItemsChanged();
			return item;
		}

		public ValueListItem Add(ValueListItem item)
		{
			base.Add(item);
			owner.OnItemsChanged();
			return item;
		}
	}
}
