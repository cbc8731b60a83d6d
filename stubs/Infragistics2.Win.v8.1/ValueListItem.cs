// Stand-in for Infragistics' ValueListItem: a value and the text shown for it.
namespace Infragistics.Win
{
	public class ValueListItem
	{
		public ValueListItem()
		{
		}

		public ValueListItem(object dataValue, string displayText)
		{
			DataValue = dataValue;
			DisplayText = displayText;
		}

		public object DataValue { get; set; }
		public string DisplayText { get; set; }
		public object Tag { get; set; }

		public override string ToString()
		{
			return DisplayText ?? (DataValue == null ? string.Empty : DataValue.ToString());
		}
	}
}
