/*
 * Pairs an integer value with display text, which ToString returns so list controls show it.
 */
namespace BRIVINO.ePrescribe.UI.Common {
	public class BasicListItem {
		public int Value { get; set; }
		private string description;

		public override string ToString() {
			return this.description;
		}

		public BasicListItem(int tempValue, string tempDisplay) {
			Value = tempValue;
			description = tempDisplay;
		}
	}
}
