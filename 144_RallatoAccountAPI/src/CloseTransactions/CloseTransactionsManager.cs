/*
 * Registers a recurring task that moves ledger transactions older than a chosen number of months
 * into history. The settings are a single byte holding the month offset. GetRunSettingsString gets
 * that offset interactively through CloseTransactionsForm, and GetMonthEndRunSettingsString
 * derives it from a month-end date. ProcessTask reads it back with ParseSettingsData and subtracts
 * that many months from the server time. It then passes the resulting month and year to the native
 * Ledger.dll routine, together with the host's progress and log callbacks as function pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Common.Security;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;
using System.Windows.Forms;
using Rallato.AccountAPI.Properties;
using Rallato.PORep.Finance;

namespace Rallato.AccountAPI.CloseTransactions
{
	public class CloseTransactionsManager : IRecurringTaskRegisterable, IRecurringTaskManager, IMonthEndRTask
	{
		#region IRecurringTaskRegisterable Members

		public string Category
		{
			get { return("Move to History"); }
		}

		public string Description
		{
			get { return("Move Transactions to History."); }
		}

		public string GUID
		{
			get { return("A7DE044C-2356-472D-B312-9DA51AA8D184"); }
		}

		public Bitmap IconImage
		{
			get { return(global::Rallato.AccountAPI.Properties.Resources.Close_transactions_month_32); }
		}

		public string Title
		{
			get { return("Close Transactions"); }
		}

		public decimal Version
		{
			get { return(1.0M); }
		}

		#endregion

		#region IRecurringTaskManager Members
		public short Priority { get { return(1); } }
		public object AllocateHWnd { get; private set; }

		protected virtual DateTime GetServerDateTime()
		{
			return Connection.GetTheServerTime();
		}

		/// <summary>
		/// Seeds the dialog with the previously saved offset, or 1 when none was saved, and on OK
		/// returns the new offset packed as one byte. On Cancel, settingsData stays null and the
		/// result is false.
		/// </summary>
		public bool GetRunSettingsString(byte[] lastSettings, out byte[] settingsData, out string lineDescription)
		{
			bool okay = false;
			settingsData = null;
			lineDescription = string.Empty;
			int inital_offset = ParseSettingsData(lastSettings);
			int offset = 0;

			if(CloseTransactionsForm.Launch(inital_offset,out offset,out lineDescription) == System.Windows.Forms.DialogResult.OK)
			{
				okay = true;
				settingsData = new byte[]{(byte)offset};
			}//end if:[results are ok]

			return okay;
		}//end method:GetRunSettingsString()

        public bool GetMonthEndRunSettingsString(DateTime closeMonthDate, out byte[] settingsData, out string lineDescription)
        {
			bool okay = false;
			settingsData = null;
			lineDescription = string.Empty;

            DateTime serverDateTime = GetServerDateTime();
			// Months are counted as year*12+month so the difference spans year boundaries: a
			// server month of January against a close month of December of the prior year gives 1,
			// and a close month equal to or after the server month returns false.
			int serverMonth = serverDateTime.Year * 12 + serverDateTime.Month;
			int endingMonth = closeMonthDate.Year * 12 + closeMonthDate.Month;
			int selectionMonth = serverMonth - endingMonth;
			//Only return results if the ending month is in the past.
			if (selectionMonth > 0)
			{
				okay = true;
				settingsData = new byte[] { (byte)selectionMonth};
				if (selectionMonth == 1)
				{
					lineDescription = "Close transactions older than 1 Month(s) ago.";
				}
				else
				{
					lineDescription = String.Format("Close transactions older than {0} Month(s) ago.", selectionMonth);
				}
			}//end if:
            return okay;
        }

		public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
		{
			int month_offset = ParseSettingsData(settingsData);
            DateTime serverTime = Connection.GetTheServerTime().AddMonths(-1 * month_offset);
            // Each delegate is held by a GCHandle for the length of the native call, so the
            // garbage collector cannot collect it while Ledger.dll holds its function pointer.
            // Both handles are freed as soon as the call returns.
            GCHandle lifePulseCallbackHandle = GCHandle.Alloc(stillAliveCallback);
            IntPtr  LifePulseCallbackPtr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate<LifePulse>(stillAliveCallback);
            GCHandle addLogCallbackHandle = GCHandle.Alloc(addLogEntryCallback);
            IntPtr AddLogCallbackPtr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate<AddLogData>(addLogEntryCallback);
            // Only a native return value of 1 counts as success.
            bool results = LEDGER_CloseTransactionsToDate(serverTime.Month, serverTime.Year, LifePulseCallbackPtr, AddLogCallbackPtr) == 1 ? true : false;
            lifePulseCallbackHandle.Free();
            addLogCallbackHandle.Free();
			return results;
		}//end method:ProcessTask

		public bool CheckUserRights()
		{
			return(Password.CheckRights(EPermission.Administrator));
		}

		private int ParseSettingsData(byte[] settingsData)
		{
			if(settingsData != null && settingsData.Length > 0)
			{
				// Returns the first byte as the offset, from 0 to 255, and null or empty data
				// falls back to 1 month.
				return settingsData[0];
			}
			return 1;//Return default 1 month offset.
		}

        [DllImport("Ledger.dll", EntryPoint = "LEDGER_CloseTransactionsToDate", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int LEDGER_CloseTransactionsToDate(int Month, int Year,
            IntPtr pulseCallback, IntPtr logCallBack);


		#endregion
	}
}
