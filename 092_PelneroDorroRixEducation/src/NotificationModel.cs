/*
 * Carries dialog state between the use case and the view model: pages, indicators, the checkbox
 * override and the user's show choice.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Pelnero.DorroRix.Education

{
	public class NotificationModel
	{
		/// <summary>
		/// Starts true, so the stored flag stays on unless the user ticks the checkbox.
		/// </summary>
		public bool ShowNotification { get; set; } = true;
		public List<Image> Pages { get; set; }
		public List<Image> PageIndicators { get; set; }
		public bool ShowCheckBoxOverride { get; set; }
	}
}
