/*
 * Asks the treatment case helper for a patient's future date as a year, month and day, then
 * returns the result of passing them to __DateIn. __LeapYr checks whether a date is February 29 of
 * a leap year.
 */
using Rallato.Controls.TxPresenter;

public partial class TxGetFutureDateWrapper
{
	#region Date-Manipulation Methods Below Are Needed Predecessors

	/// <summary>Is It A Leap Year</summary>

	public short __LeapYr(short year, short month, short day)
	{
		// Only February 29 can give 1: years 2000 and 2024 give 1, year 1900 gives 0, and every
		// other day gives 0.
		if ((day == 29) && (month == 2))
		{
			if (year % 4 == 0)
			{
				if (year % 400 == 0)
					return (1);
				else
					return (year % 100 == 0 ? (short)0 : (short)1);
			}
			else
				return (0);
		}
		else
			return (0);
	}

	#endregion

    public int TxGetFutureDate(int PatId)
    {
        short year;
        short month;
        short day;

        // C# requires ref arguments to be definitely assigned, so these are zeroed before the
        // call.
        month = 0;
        day = 0;
        year = 0;

        // Calculate what the future date should be.
        Rallato.Controls.TxPresenter.TxCaseHelper.CalcFutureDate.GetFutureDateNetWrapper(PatId, ref year, ref month, ref day);        	
		return(__DateIn(year, month, day));
    }
}
