// Stand-in for Infragistics' text alignment enums, as Appearance.TextHAlign and TextVAlign take them.
namespace Infragistics.Win
{
	public enum HAlign
	{
		Default,
		Left,
		Center,
		Right
	}

	public enum VAlign
	{
		Default,
		Top,
		Middle,
		Bottom
	}
}
