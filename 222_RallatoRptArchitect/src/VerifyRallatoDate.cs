using System;
using System.Windows.Forms;
using System.Globalization;

namespace Rallato.RptArchitect
{
	/// <summary>
	/// Summary description for VerifyRallatoDate.
	/// </summary>
	public class VerifyRallatoDate
	{
		private string _editDateFrom;
		private string _editDateTo;
		private DateTime _DateFrom;
		private DateTime _DateTo;

		/// <summary>
		/// Resolves culture specific dates
		/// </summary>
		/// <param name="dateFrom">From date</param>
		/// <param name="dateTo">To date</param>
		public VerifyRallatoDate(string dateFrom, string dateTo)
		{
			_editDateFrom = dateFrom;
			_editDateTo = dateTo;
		}

		/// <summary>
		/// Read the From date entered in the application
		/// </summary>
		public string strDateFrom{get{return _editDateFrom;}}

		/// <summary>
		/// Read the to date entered in the application
		/// </summary>
		public string strDateTo{get{return _editDateTo;}}

		/// <summary>
		/// Culture specific From date
		/// </summary>
		public DateTime DateFrom{get{return _DateFrom;}}

		/// <summary>
		/// Culture specific To date
		/// </summary>
		public DateTime DateTo{get{return _DateTo;}}


		/// <summary>
		/// Sets the dates for proper avaliabilty of the 
		/// Slashes between the dates
		/// </summary>
		/// <returns><see langword="true"/> if slashes exist between the dates <see langword="false"/> otherwise</returns>
		public bool VerifySlashes()
		{
			// The To date is checked only if the From date passes. _editDateFrom is already
			// rewritten when the To date fails.
			bool SlashesVerified = false;
			string OutDate;
			if(AddMissingSlashes(_editDateFrom, out OutDate))
			{
				_editDateFrom = OutDate;
				if(AddMissingSlashes(_editDateTo, out OutDate))
				{
					_editDateTo = OutDate;
					SlashesVerified = true;
				}
			}
			return SlashesVerified;
		}

		/// <returns><see langword="true"/> if successFully executed method <see langword="false"/> otherwise</returns>
		public bool AddMissingSlashes(string sDate, out string OutDate)
		{
			// Slashes are inserted only into 6- or 8-character strings that have none. Index 4
			// goes first so that index 2 still refers to the original text: 123456 becomes
			// 12/34/56, and 12345678 becomes 12/34/5678. A null sDate throws.
			bool AddSlashes = false;
			if(sDate.IndexOf('/') < 0)
			{
				if(sDate.Length == 6 || sDate.Length == 8)
				{
					sDate = sDate.Insert(4,"/");
					sDate = sDate.Insert(2,"/");
					AddSlashes = true;
				}		
			}
			// Any result of 6 to 10 characters is accepted, slashed or not, as is the all-dates
			// text.
			if(sDate.Length > 5 && sDate.Length < 11)
				AddSlashes = true;
			if(sDate == StringManager.GetString("AllString"))
				AddSlashes = true;
			OutDate = sDate;
			return AddSlashes;
		}

		/// <summary>
		/// Verifies that the dates are valid
		/// 
		/// </summary>
		/// <param name="FromControl">Control object</param>
		/// <param name="ToControl">Control object</param>
		/// <param name="AllowAllString">String passed</param>
		/// <returns><see langword="true"/> if legal data found <see langword="false"/> otherwise</returns>
		public bool AreDatesValid(Control FromControl, Control ToControl, bool AllowAllString)
		{
			bool DatesValid = false;
			bool fromOK= false;
			try
			{
				// Checks run in order: slashes, From, To, then the parsed range. Exceptions are
				// swallowed and count as invalid. fromOK decides which control gets focus.
				if(VerifySlashes())
					if(IsValidDate(_editDateFrom, AllowAllString))
					{
						fromOK = true;
						if(IsValidDate(_editDateTo, AllowAllString))
						{
							DatesValid = true;
						}
					}
			}
			catch(System.Exception ex)
			{
				ex.Message.ToString();
			}
			// The range is checked only when both dates pass, and that check shows its own
			// message.
			if(!DatesValid)
			{
				MessageBox.Show(
					StringManager.GetString("InvalidDate"),
					StringManager.GetString("PelneroDentalSystems"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
				if(!fromOK)
					FromControl.Focus();
				else 
					ToControl.Focus();
			}
			else
				DatesValid = IsDateRangeValid(FromControl, AllowAllString);
			return DatesValid;
		}

		/// <summary>
		/// Checks if a date range is valid
		/// </summary>
		/// <param name="FromControl">Control object</param>		
		/// <param name="AllowAllString">String passed</param>
		/// <returns><see langword="true"/> if legal data found <see langword="false"/> otherwise</returns>
		public bool IsDateRangeValid(Control FromControl, bool AllowAllString)
		{
			bool IsRangeValid = false;
			try
			{
				// The all-dates text maps to fixed early and late bounds, so an open end always
				// contains the other date.
				if(AllowAllString && _editDateFrom == StringManager.GetString("AllString"))
				{
					_DateFrom = new DateTime(1770,1,1);
				}
				else
				{
					// DateTime.Parse reads the text with the invariant culture, month first. A failure is caught
					// and reported as an invalid range.
					_DateFrom = DateTime.Parse(_editDateFrom, CultureInfo.InvariantCulture);
				}
				if(AllowAllString && _editDateTo == StringManager.GetString("AllString"))
				{
					_DateTo = new DateTime(2170,1,1);
				}
				else
				{
					_DateTo = DateTime.Parse(_editDateTo, CultureInfo.InvariantCulture);
				}
				// Equal dates form a valid range.
				if(_DateFrom <= _DateTo)
				{
					IsRangeValid = true;
				}
			}
			catch(System.Exception ex)
			{
				ex.Message.ToString();
			}
			if(!IsRangeValid)
			{
				MessageBox.Show(
					StringManager.GetString("InvalidDateRange"),
					StringManager.GetString("PelneroDentalSystems"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
				FromControl.Focus();
			}
			return IsRangeValid;
		}
		/// <summary>
		/// ChecksIfa date matches the ranges
		/// </summary>
		/// <param name="editDate">editDate to check</param>
		/// <param name="AllowAllString">is a validt string</param>
		/// <returns><see langword="true"/> if legal data found <see langword="false"/> otherwise</returns>
		public bool IsValidDate(string editDate, bool AllowAllString)
		{
			bool IsValidDate = false;
			if(AllowAllString && editDate == StringManager.GetString("AllString"))
			{
				return true;
			}
			// Expects month/day/year: the month before the first slash and the day between the
			// slashes. A year of -1 means none could be read.
			int Day = GetDay(editDate);
			int Month = GetMonth(editDate);
			int Year = GetYear(editDate);
			// Day 29 in February fails the first test and reaches the leap-year check. Days 30 and
			// 31 in February fall through as invalid.
			if(Day > 0 && Month > 0 && Month <= 12 && Year > -1)
			{
					//Validate if month is February
				if(Month == 2 && Day <= 28)
				{
					IsValidDate = true;
					
				}
					//Validate if month in January, March, May, July, August, October or December
				else if(((Month == 1) || (Month == 3) || (Month == 5) || (Month == 7) || 
					(Month == 8) || (Month == 10) || (Month == 12)) && Day <= 31)
				{
					IsValidDate = true;

				}
					//Validate if month in April, June, September, November 
				else if(((Month == 4) || (Month == 6) || (Month == 9) || (Month == 11)) 
					&& Day <= 30)
				{
					IsValidDate = true;
				}
					//Validate if date is 29 february
				else if(Month == 2 && Day == 29)
					IsValidDate = IsLeapYear(Year,Month,Day);
			}
			return IsValidDate;
		}
		/// <summary>
		/// Checks If a given year is a leap year or not
		/// </summary>
		/// <param name="year">Year Passed</param>
		/// <param name="month">Month passed</param>
		/// <param name="day">Day passed</param>
		/// <returns><see langword="true"/> if legal data found <see langword="false"/> otherwise</returns>
		public bool IsLeapYear(int year, int month, int day)
		{
			// A year is leap if divisible by 4 and not by 100, unless divisible by 400. The year
			// is tested as written, so a two-digit 00 counts as leap. Any day other than 29
			// February returns false.
			if(day == 29 && month == 2)
			{
				if(year % 4== 0)
					if(year % 400 == 0)
						return true;
					else if(year % 100 !=0)
						return true;
					else
						return false;
				else
					return false;
			}
			else
				return false;
		}
		/// <summary>
		/// Gets the day from date 
		/// </summary>
		/// <param name="editDate">Date from which the day has to be returned</param>
		/// <returns>the day from a given date</returns>
		public int GetDay(string editDate)
		{
			int Day = 0;
			try
			{					
				
				//get the location of  first '/'
				int Index1 = editDate.IndexOf('/');
				//get the location of second '/'
				int Index2 = editDate.IndexOf('/', Index1 + 1);

				// The first slash must be at index 1 or 2. A missing second slash gives -1 and
				// fails the next test, as do two adjacent slashes; in both cases the day stays 0.
				if(Index1 == 1 || Index1 == 2)
				{
					if((Index1+1) <= (Index2-1))
					{
						//Substring between the two '/' char
						string DayString = editDate.Substring(Index1 + 1, Index2-Index1-1);
						if(IsStringNumeric(DayString))
							Day = int.Parse(DayString);
					}
				}
			}
			catch(System.Exception ex)
			{
				ex.Message.ToString();
			}
			return Day;
		}
		/// <summary>
		/// Gets the Month from a date string
		/// </summary>
		/// <param name="editDate">Date from which the Month has to be returned</param>
		/// <returns>the month from a given string</returns>
		public int GetMonth(string editDate)
		{
			int Month = 0;
			try
			{
				
				//get the location of  first '/'
				int Index1 = editDate.IndexOf('/');
				// Only a one- or two-digit month is read; anything else yields 0.
				if(Index1 == 1 || Index1 == 2)
				{
					string MonthString = editDate.Substring(0, Index1);
					if(IsStringNumeric(MonthString))
						Month = int.Parse(MonthString);
				}
			}
			catch(System.Exception ex)
			{
				ex.Message.ToString();
			}
			return Month;
		}		
		/// <summary>
		/// Gets the Year from a date string
		/// </summary>
		/// <param name="editDate">Date from which the Year has to be returned</param>
		/// <returns>the year from a given string</returns>
		public int GetYear(string editDate)
		{
			int Year = -1; //since 0 is a valid year

			try
			{
				
				//get the location of  first '/'
				int Index1 = editDate.IndexOf('/');
				//get the location of second '/'
				int Index2 = editDate.IndexOf('/', Index1 + 1);
				// Index2 of at least 3 requires a month and day, separated by a slash, before it;
				// -1 (no second slash) fails. A trailing slash leaves an empty year that passes
				// IsStringNumeric, makes int.Parse throw, and returns -1.
				if(Index2 >= 3 && Index2 < editDate.Length)
				{
					string YearString = editDate.Substring(Index2 + 1, editDate.Length-Index2-1);
					if(IsStringNumeric(YearString))
						Year = int.Parse(YearString);
				}
			}
			catch(System.Exception ex)
			{
				ex.Message.ToString();
			}
			return Year;
		}
		/// <summary>
		/// Checks if a string is numeric or not
		/// </summary>
		/// <param name="myString">String passed</param>
		/// <returns><see langword="true"/> if numeric <see langword="false"/> otherwise</returns>
		public bool IsStringNumeric(string myString)
		{
			// Accepts ASCII digits only, so signs and spaces fail, but an empty string counts as
			// numeric. Too many digits make int.Parse overflow in GetDay, GetMonth and GetYear,
			// which catch it.
			bool IsNumeric = false;
			if(myString != null)
			{				
				int Index;
				bool NotNumeric = false;
				for(Index = 0; Index < myString.Length; Index ++)
				{
					if(!((myString[Index] >= '0') && (myString[Index] <= '9')))
						NotNumeric = true;
				}
				if(!NotNumeric) IsNumeric = true;
			}
			return IsNumeric;
		}
	}
}
