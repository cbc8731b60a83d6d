/*
 * Loads a fee schedule names record by ID and exposes its display name and schedule ID.
 */
using Rallato.PORep.Finance;

namespace FeeSchedule
{
	public class AutoFeeScheduleViewModel
	{
		FeeScheduleNamesRecord Schedule;

		public string Name
		{
			get { return (Schedule != null ? Schedule.DisplayName : string.Empty); }
		}
		public  int ID
		{
			get { return (Schedule !=null ? Schedule.FeeScheduleId : 0 ); }
		}

		public AutoFeeScheduleViewModel(int feeScheduleID)
		{
			// The ID is cast to short, so it must fit that range.
			Schedule = new FeeScheduleNamesRecord((short)feeScheduleID);
		}
	}
}
