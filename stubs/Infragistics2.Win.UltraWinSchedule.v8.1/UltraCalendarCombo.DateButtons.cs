// Stand-in for Infragistics' UltraCalendarCombo (continued): the buttons under its drop-down
// calendar (such as Today) and its height when it does not size itself.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraCalendarCombo
	{
		public List<CalendarCombo.DateButton> DateButtons { get; } = new List<CalendarCombo.DateButton>();

		public int NonAutoSizeHeight
		{
			get { return Height; }
			set { Height = value; }
		}
	}
}

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>A button under the drop-down calendar; the plain picker has Today's on its own.</summary>
	public class DateButton
	{
		public string Caption { get; set; } = "Today";
	}
}
