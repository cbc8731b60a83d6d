/*
 * Settings for the record-locking tasks: a time unit, a count and the lock flavor, serialized by
 * SimpleDateOffsetManager. GetRelativeDate negates the count and passes it, with today's date, to
 * RecurrancePatternExtensionHelper to get the lock date. The defaults are 1 month.
 */
namespace Rallato.Office.API.Managers
{
	using System;
	using Rallato.Common.PartnerComponents;
	using Rallato.Common.RecurringTasks;
	using Rallato.Controls.Core.DataProviders;
	using Rallato.Controls.Core.DateRecurrance;

	public class RelativeDateOffset : IRelativeDateOffsetData
	{
		public RelativeDateOffset()
		{
			InternvalOffset = ERelativeDateOffset.Months;
			IntervalValue = 1;
		}

		public ERelativeDateOffset InternvalOffset { get; set; }

		public int IntervalValue { get; set; }

		public ELockFormFlavor Flavor { get; set; }

		public DateTime GetRelativeDate
		{
			get
			{
				DateTime endDate = DateTime.Today;
				int intervalValue = -1 * IntervalValue;

				return RecurrancePatternExtensionHelper.GetOffsetToFutureDate(InternvalOffset, intervalValue, endDate);
			}
		}
	}

}
