// Stand-in for Infragistics' UltraCalendarCombo: a date picker with a drop-down calendar, the
// framework's DateTimePicker.
namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraCalendarCombo : System.Windows.Forms.DateTimePicker
	{
	}
}
