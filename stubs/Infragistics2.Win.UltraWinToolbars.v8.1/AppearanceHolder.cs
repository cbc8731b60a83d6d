// Stand-in for Infragistics' holder of a tool's small or large appearance.
namespace Infragistics.Win.UltraWinToolbars
{
	public class AppearanceHolder
	{
		public Infragistics.Win.Appearance Appearance { get; set; } = new Infragistics.Win.Appearance();

		public Infragistics.Win.Appearance AppearanceOnToolbar { get; set; }

		public Infragistics.Win.Appearance AppearanceOnMenu { get; set; }
	}
}
