// Stand-in for an appearance's image alpha setting (whether the image is drawn see-through), kept as set.
namespace Infragistics.Win
{
	public partial class Appearance
	{
		public Alpha ImageAlpha { get; set; }
	}
}
