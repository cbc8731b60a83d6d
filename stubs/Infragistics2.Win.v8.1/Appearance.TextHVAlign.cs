// Stand-in for Infragistics' Appearance (continued): the text alignment as enum values; the
// *AsString properties read and write the same setting by name.
namespace Infragistics.Win
{
	public partial class Appearance
	{
		public HAlign TextHAlign
		{
			get { return ParseOr(TextHAlignAsString, HAlign.Default); }
			set { TextHAlignAsString = value.ToString(); }
		}

		public VAlign TextVAlign
		{
			get { return ParseOr(TextVAlignAsString, VAlign.Default); }
			set { TextVAlignAsString = value.ToString(); }
		}

		private static T ParseOr<T>(string name, T fallback) where T : struct
		{
			T value;
			return System.Enum.TryParse(name, out value) ? value : fallback;
		}
	}
}
