using System.Drawing;

namespace Rallato.Shared
{
	/// <summary>
	/// The indicator images that a chart engine draws on one tooth (image indicators of 197 among
	/// them); a null icon draws nothing.
	/// </summary>
	public class ToothIcons
	{
		public Image LeftIcon { get; set; }
		public Image MidLeftIcon { get; set; }
		public Image MidRightIcon { get; set; }
		public Image RightIcon { get; set; }
	}
}
