/*
 * Read-only message and caption strings shown by the time clock UI, gathered in one abstract class
 * so they are reached only through its static fields and the class itself cannot be instantiated.
 * Each field is static readonly, so it is set once when the type initializes and cannot be
 * reassigned later.
 */
using System.Resources;
using Rallato.Shared.Legacy;

namespace Rallato.TimeClock
{
	///-------------------------------------------------------------------------------------------------
	///
	/// <summary>	Collection of protected strings for use by TimeClock. </summary>
	///
	///
	///-------------------------------------------------------------------------------------------------

	public abstract class TCStrTable
	{
		public static readonly string RallatoTimeClock = "Pelnero Time Clock";
		public static readonly string NoEmployeesMsg = "Pelnero Time Clock could not find any Employees in this database.  Closing Time Clock.";
		public static readonly string AddPunchError = "Error: Unable to add punch.";
		/// <summary>
		/// Only message text: nothing in this class enforces the daily limit it states.
		/// </summary>
		public static readonly string MaxPunchExceeded = "Only 16 punches may be made in a given day.";

		public static readonly string SaveEmployeesData = "Changes have been made to an employee's Time Clock data. Save Changes?";

		public static readonly string LaterPunchesExist = "This punch cannot be saved.  There have been punches recorded in the database on a later time today for the current user.";
		public static readonly string PuchSaveFailed = "This punch cannot be saved.";
		public static readonly string DeletePunchFailed = "Error: Unable to delete selected time punch";
		public static readonly string DeleteNoteFailed = "Error: Note Deletion failed!";

		/// <summary>
		/// The embedded newline splits this confirmation into two lines when displayed.
		/// </summary>
		public static readonly string SaveEmployeeSetup = "All changes that you have made to any employees will be lost.\nAre you sure you wish to cancel?";

		/// <summary>
		/// The inner quotes are escaped so the field label appears quoted in the message.
		/// </summary>
		public static readonly string InvalidPayRate = "A valid \"% of Pay Rate\" must be entered.";
		public static readonly string InvalidWorkWeek = "A valid number of \"Work Week Hours\" must be entered.";
		public static readonly string InvalidWorkDay = "A valid number of \"Work Day Hours\" must be entered.";
		/// <summary>
		/// Ends in a space and names no one, so whatever is concatenated after it reads as the end
		/// of the sentence.
		/// </summary>
		public static readonly string SetupSaveFailed = "Unable to save time clock settings for ";
		public static readonly string InvalidRadioButton = "At least one option \"Work Week Hours\" or \"Work Day Hours\" must be selected.";
		public static readonly string TimeAlreadyExists = "A punch already exists for the time entered.";
	}
}
