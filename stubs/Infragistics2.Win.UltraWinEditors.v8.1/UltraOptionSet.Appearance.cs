// Stand-in for Infragistics' UltraOptionSet (continued): the OS theme switch and the items'
// appearance, which the plain radio buttons keep as set.
namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraOptionSet
	{
		public DefaultableBoolean UseOsThemes { get; set; }

		public Appearance ItemAppearance { get; set; }
	}
}
