// Stand-in for Infragistics' Appearance (continued): the text alignment that the designer writes
// by name ("Left", "Center", "Right"; "Top", "Middle", "Bottom").
namespace Infragistics.Win
{
	public partial class Appearance
	{
		public string TextHAlignAsString { get; set; } = "Default";

		public string TextVAlignAsString { get; set; } = "Default";
	}
}
