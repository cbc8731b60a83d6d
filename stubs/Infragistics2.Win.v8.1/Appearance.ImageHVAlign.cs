// Stand-in for Infragistics' Appearance (continued): where the image sits in the element, kept as set.
namespace Infragistics.Win
{
	public partial class Appearance
	{
		public HAlign ImageHAlign { get; set; } = HAlign.Default;

		public VAlign ImageVAlign { get; set; } = VAlign.Default;
	}
}
