using System;
using Rallato.Office.API.Managers;
using System.IO;

namespace Rallato.Controls.Office
{
	/// <summary>
	/// Misc helpers.
	/// </summary>
	public class Utilities
	{
		#region SettingToBool
		/// <summary>
		/// Converts DB setting to boolean.
		/// </summary>
		/// <param name="setting">Setting value.</param>
		/// <returns>Boolean value.</returns>
		public static bool SettingToBool(string setting)
		{
			// Only the exact text "1" counts as true. Null, "true" and " 1" all return false.
			return string.Compare(setting, "1") == 0;
		}
		#endregion

		#region GetBillingType
		/// <summary>
		/// Gets the billing type.
		/// </summary>
		/// <param name="billingTypeText">Billing type.</param>
		/// <param name="isTypeFrom">If set to true [is type from].</param>
		/// <returns>An appropriate billing type.</returns>
		public static byte GetBillingType(string billingTypeText, bool isTypeFrom)
		{
			byte rType = 0;

			if (string.IsNullOrWhiteSpace(billingTypeText) || (string.Compare(billingTypeText, "<ALL>") == 0))
			{
				if (isTypeFrom)
				{
					rType = 1;
				}
				else
				{
					rType = 99;
				}
			}
			else
			{
				// If parsing fails, rType stays 0. Text over 255, negative numbers or non-numeric
				// text all return 0.
				byte.TryParse(billingTypeText, out rType);
			}

			return rType;
		}

		/// <summary>
		/// Gets the billing type.
		/// </summary>
		/// <param name="billType">Billing type (null if all).</param>
		/// <param name="isTypeFrom">If set to true [is type from].</param>
		/// <returns>Billing type.</returns>
		public static byte GetBillingType(byte? billType, bool isTypeFrom)
		{
			byte rType = 0;

			// Zero, null and values above 99 all mean "all", giving the 1..99 range.
			if (!billType.HasValue || billType == 0 || billType > 99)
			{
				if (isTypeFrom)
				{
					rType = 1;
				}
				else
				{
					rType = 99;
				}

				return rType;
			}

			rType = billType.Value;

			return rType;
		}
		#endregion

		#region GetSettingsString

		/// <summary>
		/// Gets the settings string.
		/// </summary>
		/// <param name="input">Input string.</param>
		/// <param name="forStart">If set to <c>true</c> [for start].</param>
		/// <param name="size">Column size.</param>
		/// <returns>
		/// Value to check in With clause.
		/// </returns>
		public static string GetSettingsString(string input, bool forStart, int size)
		{
			string output = input;

			if (string.Compare(input, "<ALL>") == 0)
			{
				if (forStart)
				{
					// A single space sorts before any printable character, so it serves as the
					// lowest start bound.
					output = " ";
				}
				else
				{
					// Tildes sort after letters and digits in ordinal order, so this acts as an
					// upper bound for the range. A size of 59 yields 58 tildes.
					output = new string('~', size - 1);
				}
			}

			return output;
		}
		#endregion

		#region GetMoneyFromString
		/// <summary>
		/// Gets the money from string.
		/// </summary>
		/// <param name="input">Input string.</param>
		/// <param name="forStart">If set to <c>true</c> [for start].</param>
		/// <returns>
		/// Value to check in With clause.
		/// </returns>
		public static int GetMoneyFromString(string input, bool forStart)
		{
			int output = 0;

			if (string.Compare(input, "<ALL>") == 0)
			{
				if (forStart)
				{
					output = 0;
				}
				else
				{
					output = -99999999;
				}
			}
			else
			{
				// Text that is not a whole number returns 0.
				int.TryParse(input, out output);
			}

			return output;
		}
		#endregion

		#region AddTrailingTildes
		/// <summary>
		/// Adds the trailing tildes.
		/// </summary>
		/// <param name="input">Input string.</param>
		/// <returns>
		/// GUID with ~ appended (by default).
		/// </returns>
		public static string AddTrailingTildes(string input)
		{
			// Pads to a total of 59 characters. Input already 59 or longer comes back unchanged,
			// and null input throws.
			return input.PadRight(59, '~');
		}
		#endregion

		#region GetCapitalizedLastName
		/// <summary>
		/// Gets the capitalized last name.
		/// </summary>
		/// <param name="input">Input string.</param>
		/// <param name="forStart">If set to <c>true</c> [for start].</param>
		/// <returns>
		/// Just the last name, uppercase.
		/// </returns>
		public static string GetCapitalizedLastName(string input, bool forStart)
		{
			string name = input;
			// Split runs before the "<ALL>" check, so a null input throws here. Split always
			// returns at least one element, so names[0] is the text before the first comma. For
			// example, "Smith, John" becomes "SMITH".
			string[] names = input.Split(',');

			if (string.Compare(input, "<ALL>") == 0)
			{
				// 59 matches the width used by AddTrailingTildes, so the "all" end bound has the
				// same length as padded keys.
				name = GetSettingsString(input, forStart, 59);
			}
			else if (names.Length > 0)
			{
				name = names[0];
			}

			return name.ToUpper();
		}
		#endregion

		#region GetPriorDate
		/// <summary>
		/// Gets the prior date.
		/// </summary>
		/// <param name="today">Todays date.</param>
		/// <param name="offset">Offset enum value.</param>
		/// <param name="units">How many units.</param>
		/// <returns>
		/// An appropriate date.
		/// </returns>
		public static DateTime GetPriorDate(DateTime today, Rallato.Common.RecurringTasks.ERelativeDateOffset offset, int units)
		{
			DateTime dateToReturn;

			dateToReturn = Rallato.Common.RecurringTasks.RecurrancePatternExtensionHelper.GetOffsetToPriorDate(offset, units, today);

			
			return dateToReturn;
		}
		#endregion

		#region GetAsOfDate
		/// <summary>
		/// Gets the as of date.
		/// </summary>
		/// <param name="today">Today.</param>
		/// <param name="offset">Offset enum value.</param>
		/// <param name="units">How many units.</param>
		/// <returns>
		/// An appropriate date.
		/// </returns>
		public static DateTime GetAsOfDate(DateTime today, Rallato.Common.RecurringTasks.ERelativeDateOffset offset, int units)
		{
			DateTime dateToReturn;

			dateToReturn = Rallato.Common.RecurringTasks.RecurrancePatternExtensionHelper.GetOffsetToFutureDate(offset, units, today);

			return dateToReturn;
		}
		#endregion

		#region GetIndexForEAgingSortOptions
		/// <summary>
		/// Gets the index for e aging sort options.
		/// </summary>
		/// <param name="option">The option.</param>
		/// <returns>
		/// Drop down index.
		/// </returns>
		public static int GetIndexForEAgingSortOptions(EAgingSortOptions option)
		{
			int output = 0;

			// This mapping must mirror GetEAgingSortOptionsForIndex. Unlisted options fall back to
			// index 0.
			switch (option)
			{
				case EAgingSortOptions.ByGuarantorName:
					output = 0;
					break;
				case EAgingSortOptions.ByLargestToSmallest:
					output = 1;
					break;
				case EAgingSortOptions.ByOver90ToCurrentBalance:
					output = 2;
					break;
			}

			return output;
		}
		#endregion

		#region GetEAgingSortOptionsForIndex
		/// <summary>
		/// Gets the e aging sort options for index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>
		/// Option based on drop down index.
		/// </returns>
		public static EAgingSortOptions GetEAgingSortOptionsForIndex(int index)
		{
			EAgingSortOptions option = EAgingSortOptions.ByGuarantorName;

			// Indexes outside 0..2 fall back to ByGuarantorName.
			switch (index)
			{
				case 0:
					option = EAgingSortOptions.ByGuarantorName;
					break;
				case 1:
					option = EAgingSortOptions.ByLargestToSmallest;
					break;
				case 2:
					option = EAgingSortOptions.ByOver90ToCurrentBalance;
					break;
			}

			return option;
		}
		#endregion

		#region IsValidFileName
		/// <summary>
		/// Determines whether [is valid file name] [the specified file name].
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="endsWithTxt">if set to <c>true</c> [ends with text].</param>
		/// <returns>
		///   <c>true</c> if [is valid file name] [the specified file name]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsValidFileName(string fileName, out bool endsWithTxt)
		{
			bool isValid = true;
			endsWithTxt = true;

			// An invalid character clears isValid but leaves endsWithTxt true, so callers can tell
			// a bad character from a bad extension.
			if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				isValid = false;
			}

			string test = fileName.ToLower();
			// A name must be at least 5 characters, so ".txt" alone fails and "a.txt" passes. A
			// name that is too short also reports endsWithTxt as false.
			if (fileName.Length < 5 || !test.EndsWith(".txt"))
			{
				isValid = false;
				endsWithTxt = false;
			}

			return isValid;
		}
		#endregion
	}
}
