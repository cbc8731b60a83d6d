using System;
using Rallato.Common.TxPresenter;
using Rallato.POAssist;
using Rallato.PORep;

namespace Rallato.Controls.TxPresenter
{
	public static partial class TxCaseHelper
	{
		/// <summary>
		/// The date that a new case's estimates expire, by the setting <see cref="CurrentFDR"/> (278's
		/// interop hands it to the native modules).
		/// </summary>
		public static class CalcFutureDate
		{
			/// <summary>The expiry date of the patient's new case, in parts.</summary>
			public static void GetFutureDateNetWrapper(int patId, ref short year, ref short month, ref short day)
			{
				DateTime date = GetFutureDate(patId, CurrentFDR, DateTime.Today);
				year = (short)date.Year;
				month = (short)date.Month;
				day = (short)date.Day;
			}

			public static DateTime GetFutureDate(int patId, EFutureDateRange range, DateTime today)
			{
				switch (range)
				{
					case EFutureDateRange.ThreeMonthsFromCurrentDate:
						return today.AddMonths(3);
					case EFutureDateRange.OneMonthFromCurrentDate:
						return today.AddMonths(1);
					case EFutureDateRange.BeginningOfNextCalenderYear:
						return new DateTime(today.Year + 1, 1, 1);
					case EFutureDateRange.BeginningOfNextFiscalYear:
						return NextMonthStart(today, RallatoSysCache.Practice.FiscalMonth);
					case EFutureDateRange.BeginningOfNextMonth:
						return new DateTime(today.Year, today.Month, 1).AddMonths(1);
					case EFutureDateRange.PrimInsBenRenewalMonth:
						// The month that the benefits of the patient's primary dental plan renew; a
						// patient without one, or a plan without a renewal month, gets a year.
						InsurancePlan plan = new Patient(patId).PrimaryDentalInsurance;
						short renewMonth = plan.PlanId == 0 ? (short)0 : new InsCarrierRecord(plan.PlanId).RenewMonth;
						return renewMonth >= 1 && renewMonth <= 12 ? NextMonthStart(today, renewMonth) : today.AddYears(1);
					default:
						return today.AddYears(1);
				}
			}

			/// <summary>The first day of the given month after today.</summary>
			private static DateTime NextMonthStart(DateTime today, short month)
			{
				DateTime start = new DateTime(today.Year, month, 1);
				return start > today ? start : start.AddYears(1);
			}
		}
	}
}
