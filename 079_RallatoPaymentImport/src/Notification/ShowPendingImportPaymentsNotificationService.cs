/*
 * Backs the notification with per-machine app settings, a queued-payment count and a window
 * message. ShowNotificationToday stores a date string. Setting it to true writes yesterday's date
 * and false writes today's. On read, it shows only when today is later than the stored date. A
 * missing value defaults to yesterday, and any parse failure hides the notification.
 * LaunchImportPaymentDialog finds a top-level window by class name and sends it a WM_COMMAND with
 * a fixed command id, doing nothing when no such window exists.
 */
using Rallato.Common.WinInvoke;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.Shared.Nondb;
using System;
using System.Runtime.InteropServices;

namespace Rallato.PaymentImport.Notification
{
	public class ShowPendingImportPaymentsNotificationService : IShowPendingImportPaymentsNotificationService
	{
		private const string SECTION = "LEDGER";
		private const string NAME = "ShowOnlnPmtNotification";
		private const string DATE_FORMAT = "MM/dd/yyyy";
		private const string DisplayOnlinePaymentNotificationRegistryKey = "DisplayOnlinePaymentNotifications";
		private const string DisplayOnlinePaymentNotificationRegistrySection = "LEDGER";
		private const uint WM_COMMAND = 0x0111;
		private const int IMPORT_PAYMENTS_COMMAND_ID = 2281;
		private readonly IOnlinePaymentDao onlinePaymentDao;
		[DllImport("user32.dll", EntryPoint = "FindWindow")]
		private static extern IntPtr FindWindow(string className, string windowName);

		public ShowPendingImportPaymentsNotificationService(IOnlinePaymentDao onlinePaymentDao)
		{
			this.onlinePaymentDao = onlinePaymentDao;
		}

		public bool ShowNotificationToday
		{
			get
			{
				bool show;
				try
				{
					DateTime earlierDate = DateTime.Parse(RegFuncs.GetAppSettingsString(SECTION, NAME, DateTime.Today.AddDays(-1).ToString(DATE_FORMAT)));
					show = DateTime.Today > earlierDate;
				}
				catch
				{
					show = false;
				}
				return show;
			}
			set
			{
				RegFuncs.WriteAppSettings(SECTION, NAME, value ? DateTime.Today.AddDays(-1).ToString(DATE_FORMAT) : DateTime.Today.ToString(DATE_FORMAT));
			}
		}

		/// <summary>
		/// Loads every queued payment just to count them.
		/// </summary>
		public int Count()
		{
			return onlinePaymentDao.LoadPayments().Count;
		}

		public void LaunchImportPaymentDialog()
		{
			IntPtr hWnd = IntPtr.Zero;
			hWnd = FindWindow("Mledger", null);
			if (hWnd != IntPtr.Zero)
			{
				Win32.SendMessage(hWnd, WM_COMMAND, IMPORT_PAYMENTS_COMMAND_ID, 0);
			}
		}
		public bool IsThereAnOverrideToSuppressNotificationsOnThisWorkstation
		{
			get
			{
				// An absent setting defaults to 1; only a stored 0 means notifications are
				// suppressed on this workstation.
				var didUserDecideToSuppressNotifications = (int)RegFuncs.ReadAppSettings(DisplayOnlinePaymentNotificationRegistrySection, DisplayOnlinePaymentNotificationRegistryKey, 1, false);
				return didUserDecideToSuppressNotifications == 0;
			}
		}
	}
}
