/*
 * Hosts an embedded browser form that walks a user through an external credit site to take a
 * payment or refund, then reads the transaction result back. Callers go through the static
 * SetupForm or ProcessRefund, or through the public constructor followed by
 * ValidatePaymentWithCareCredit. The constructor checks connectivity and security. SetupForm then
 * obtains a token, sends prefill data, authenticates and shows the form modally, and the
 * controller's pullback afterwards yields the transaction details. The Navigating handler keeps
 * the user on the flow the landingPage field allows, closing the form hands off to the controller,
 * and WinInetHelper adjusts browser settings with a null handle around each session.
 */
namespace CareCredit
{
	using System;
	using System.Linq;
	using System.Windows.Forms;
	using CareCreditAPI;
	using Rallato.PORep.Misc;
	using Rallato.POAssist;
	using Rallato.Persist.Common;
	using Rallato.Persist.Core;
	using Rallato.Shared.Nondb;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// SecurityIsValid is set by the constructor and must be checked before
	/// ValidatePaymentWithCareCredit is called, as the static callers do.
	/// </summary>
	public interface ILaunchCareCreditSite
	{
		bool SecurityIsValid { get; set; }
		bool ValidatePaymentWithCareCredit(int patId, double paymentAmt, out TransactionDetails details);

	}
	public static class WinInetHelper
	{
		[DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
		static extern bool InternetSetOption(int hInternet, int dwOption, nint lpBuffer, int dwBufferLength);

		/// <summary>
		/// Passes a fixed option code and value to SetOption; the result is the native call's
		/// success flag, which the callers here ignore.
		/// </summary>
		public static bool SupressCookiePersist()
		{
			return SetOption(81, 3);
		}

		public static bool EndBrowserSession()
		{
			// Sends an option with no value, so SetOption passes a zero pointer and a zero length.
			return SetOption(42, option: null);
		}

		private static bool SetOption(int settingCode, int? option)
		{
			nint optionPtr = IntPtr.Zero;
			int optionSize = 0;
			if (option.HasValue)
			{
				// A value is marshalled as a 4-byte int in unmanaged memory, because the native
				// call takes a pointer and a byte length rather than a managed int.
				optionSize = 4;
				optionPtr = Marshal.AllocCoTaskMem(optionSize);
				Marshal.WriteInt32(optionPtr, option.Value);
			}
			bool retVal = InternetSetOption(0, settingCode, optionPtr, optionSize);
			// Freed after the call whatever it returned; when option was null nothing was
			// allocated and the pointer is still zero.
			if (optionPtr != IntPtr.Zero)
			{
				Marshal.FreeCoTaskMem(optionPtr);
			}
			return retVal;
		}
	}

	public class LaunchCareCreditSite : Form, ILaunchCareCreditSite
	{
		private const string NO_INTERNET_CONN_CONFIRMED_TRANSACTION = "The internet connection has been lost. The CareCredit transaction may not have been completed, and should be confirmed before trying the transaction again.";
		private const string NO_INTERNET_CONNECTION = "Unable to connect to the internet. Please check the internet connection and try again, or process the transaction manually.";
		private const string NO_INTERNET_CONNECTION_CAPTION = "No internet connection";
		private const string NO_SHOW_KEY = "DoNotShowCareCreditNoticeDialog";

		/// <summary>
		/// Which page the session opened on; the navigation filter reads it and resets it to
		/// CareCreditSite once a refund is submitted.
		/// </summary>
		private LandingPage landingPage;
		private CareCreditController controller;
		private IContainer components;
		private WebBrowser webBrowserCtr;
		public bool SecurityIsValid { get; set; }

		public LaunchCareCreditSite(LandingPage landingPage)
		{
			// Returning here skips InitializeComponent, so SecurityIsValid keeps its default of
			// false and the static callers never show the form.
			if (!InternetConnectionChecker.IsConnected())
			{
				MessageBox.Show(NO_INTERNET_CONNECTION, NO_INTERNET_CONNECTION_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Both the static check and the controller built from stored credentials must pass;
			// failing either falls through to the error message and Close.
			if (CareCreditController.SecurityCheck())
			{
				InitializeComponent();
				controller = new CareCreditController(GetAuthenticationInfo());
				if (controller.SecurityIsValid)
				{
					FormClosed += FormClosedHandler;
					webBrowserCtr.ScriptErrorsSuppressed = true;
					this.landingPage = landingPage;
					WinInetHelper.SupressCookiePersist();
					SecurityIsValid = true;
					return;
				}
			}
			SecurityIsValid = false;
			MessageBox.Show("Security check failed. EXE and DLL security certificates do not match.", "Security Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			Close();
		}

		/// <summary>
		/// Used only for pop-up documents: shows the given URL in a new form without a controller,
		/// a landing page or the close handler.
		/// </summary>
		private LaunchCareCreditSite(string targetUrl)
		{
			InitializeComponent();
			webBrowserCtr.ScriptErrorsSuppressed = true;
			webBrowserCtr.Navigate(targetUrl);
		}

		public bool ValidatePaymentWithCareCredit(int patId, double paymentAmt, out TransactionDetails details)
		{
			bool isSuccessful = false;
			details = null;
			try
			{
				// SetupForm returns None when authorization or prefill fails, the browser dialog's
				// result when it was shown, or the NoMidOnFileForm result.
				DialogResult dlgResult = this.SetupForm(patId, paymentAmt);
				// Abort is set by the Navigating handler on a timeout page. If the warning then
				// returns Retry, a new general-site form is opened and this call reports failure.
				if (DialogResult.Abort == dlgResult)
				{
					var warning = new CareCreditWarning(landingPage);
					if (DialogResult.Retry == warning.ShowDialog())
					{
						SetupForm(patId);
						return isSuccessful;
					}
				}

				// The pullback is read for every other dialog outcome; details are set only when
				// it reports an executed transaction, using the first entry, and approval is
				// judged against the landing page.
				PullbackResponse pullback = controller.GetCareCreditResponse();
				LogCareCreditData();
				if (pullback.TransactionExecuted())
				{
					details = pullback.TransactionDetails.First();
					isSuccessful = details.IsTransactionApproved(landingPage);
				}
				WinInetHelper.EndBrowserSession();
			}
			catch (Exception ex)
			{
				// Any exception leaves details null and returns false after the message.
				Console.WriteLine("Error processing ValidatePaymentWithCareCredit() Log: " + ex.Message);
				MessageBox.Show("Error processing ValidatePaymentWithCareCredit", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return isSuccessful;
		}

		private void LogCareCreditData()
		{
			// Writes four log rows through one stored procedure, reusing one parameter array and
			// changing only the label and data between calls.
			if (CareCreditHelper.IsCareCreditLoggingOn())
			{
				SPParamTuple[] paramList = new SPParamTuple[5];
				paramList[0] = new SPParamTuple("@LogType", 14);
				paramList[1] = new SPParamTuple("@Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
				paramList[2] = new SPParamTuple("@Status", 0);
				paramList[3] = new SPParamTuple("@File", "OAuth");
				paramList[4] = new SPParamTuple("@Data", controller.GetOAuthLogString());

				try
				{
					IConnection conn = Manager.GetNewConnection();
					conn.ExecuteStoredProc("call admin.p_sp_addlogfileentry(?,?,?,?,?)", paramList);

					// If any call throws, the remaining rows are skipped, and the catch prints
					// paramList[3], which holds the label assigned last.
					paramList[3].Value = "Prefill";
					paramList[4].Value = controller.GetPrefillLogString();
					conn.ExecuteStoredProc("call admin.p_sp_addlogfileentry(?,?,?,?,?)", paramList);

					paramList[3].Value = "Authentication";
					paramList[4].Value = controller.GetAuthenticationLogString();
					conn.ExecuteStoredProc("call admin.p_sp_addlogfileentry(?,?,?,?,?)", paramList);

					paramList[3].Value = "Pullback";
					paramList[4].Value = controller.GetPullbackLogString();
					conn.ExecuteStoredProc("call admin.p_sp_addlogfileentry(?,?,?,?,?)", paramList);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Unable to write the log for CareCredit", "Warning");
					Console.WriteLine("Exception writing " + paramList[3]?.ToString() + " Log: " + ex.Message);
				}
			}
		}

		private DialogResult SetupForm(int patId, double paymentAmt)
		{
			DialogResult dlgResult = DialogResult.None;
			if (CareCreditHelper.IsMidInDatabase())
			{
				OAuthResponse response = null;
				// ResetOAuthToken fills response by reference; null means no token, so the method
				// returns None without showing the browser.
				controller.ResetOAuthToken(ref response);
				if (response == null)
				{
					MessageBox.Show("Unable to obtain Authorization.\nResetOAuthToken returned null", "Security Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					Console.WriteLine("Unable to obtain Authorization.  ResetOAuthToken returned null");// for logging
					return dlgResult;
				}

				// A patId of 0 means no patient, so the prefill record is built with a null
				// patient.
				Patient patient = patId != 0 ? new Patient(patId) : null;
				var prefillRecord = CareCreditHelper.PreparePrefillRecord(patient, landingPage, paymentAmt);
				// The browser is shown only after prefill succeeds; ShowDialog blocks until the
				// Navigating handler or the user closes the form.
				if (controller.PrefillService(prefillRecord))
				{
					controller.Authenticate();
					webBrowserCtr.Navigate(controller.GetCareCreditUri());
					dlgResult = ShowDialog();
				}
			}
			else
			{
				var noMidForm = new NoMidOnFileForm();
				dlgResult = noMidForm.ShowDialog();
			}
			return dlgResult;
		}

		/// <summary>
		/// Opens the site on its general landing page with an amount of 0 and logs the exchange;
		/// nothing is returned to the caller.
		/// </summary>
		public static void SetupForm(int patId)
		{
			LaunchCareCreditSite ccSite = new LaunchCareCreditSite(LandingPage.CareCreditSite);
			if (ccSite.SecurityIsValid)
			{
				ccSite.SetupForm(patId, 0);
				ccSite.LogCareCreditData();
			}
		}

		/// <summary>
		/// When the refund is approved, the amount entered on the site is compared with the
		/// caller's; for example 50 entered there against 40 posted shows the warning, but true is
		/// still returned.
		/// </summary>
		public static bool ProcessRefund (int patId, double paymentAmt)
		{
			bool series = false;
			LaunchCareCreditSite ccSite = new LaunchCareCreditSite(LandingPage.Refund);
			if (ccSite.SecurityIsValid)
			{
				series = ccSite.ValidatePaymentWithCareCredit(patId, paymentAmt, out var details);
				if (series && (details.RefundAmt != paymentAmt))
				{
					var msg = new StringBuilder("An amount of $" + details.RefundAmt + " was entered in CareCredit, which is different from the $" + paymentAmt
						+ " amount entered and being posted for the adjustment in the Pelnero Ledger. There will be a discrepancy between the Pelnero Ledger and Care Credit unless the adjustment amount is edited in the Pelnero Ledger.");
					MessageBox.Show(msg.ToString(), "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			return series;
		}

		/// <summary>
		/// Test mode is on only when the Features setting reads 1, default 0, and it picks which
		/// stored client secret option is read.
		/// </summary>
		private static AuthenticationInfo GetAuthenticationInfo()
		{
			var authInfo = new AuthenticationInfo();
			authInfo.InTestMode = RegFuncs.ReadInfInt("Features", "IsCareCreditUsingTestUrl", 0) == 1;
			authInfo.GrantType = "client_credentials";
			authInfo.Scope = "default";
			authInfo.ClientId = OptionsRecord.GetOptionsValue("CareCredit", "CLIENT_ID", string.Empty);

			if (authInfo.InTestMode)
			{
				authInfo.ClientSecret = OptionsRecord.GetOptionsValue("CareCredit", "CLIENT_SECRET_TEST", string.Empty);
			}
			else
			{
				authInfo.ClientSecret = OptionsRecord.GetOptionsValue("CareCredit", "CLIENT_SECRET", string.Empty);
			}

			return authInfo;
		}

		/// <summary>
		/// Matching is by substring on the lower-cased full URL, so any URL containing the word
		/// matches, not just its path.
		/// </summary>
		private void webBrowserCtr_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			string localPath = e.Url.ToString().ToLower();

			if (!TransactionAllowed())
			{
				// On the general site page neither purchase nor refund pages may load.
				if (localPath.Contains("purchase") || localPath.Contains("refund"))
				{
					MessageBox.Show("To process a payment or refund, go to the “Enter Payment” window or the “Enter Adjustment” window in Pelnero.");
					e.Cancel = true;
					return;
				}
			}
			// A refund session blocks purchase pages, and a purchase session blocks refund pages.
			if (landingPage == LandingPage.Refund && localPath.Contains("purchase"))
			{
				MessageBox.Show("To process a payment, go to the “Enter Payment” window in Pelnero.");
				e.Cancel = true;
				return;
			}
			if (landingPage == LandingPage.Purchase && localPath.Contains("refund"))
			{
				MessageBox.Show("To process a refund, go to the “Enter Adjustment” window in Pelnero.");
				e.Cancel = true;
				return;
			}
			// After a refund is submitted the session counts as the general site, so later timeout
			// pages no longer abort the dialog and further purchase or refund pages are blocked.
			if (localPath.Contains("submitrefund"))
			{
				landingPage = LandingPage.CareCreditSite;
				return;
			}
			// A timeout during an allowed transaction stops the browser and closes with Abort,
			// which ValidatePaymentWithCareCredit answers with the warning dialog.
			if (TransactionAllowed() && localPath.Contains("timeout"))
			{
				webBrowserCtr.Stop();
				DialogResult = DialogResult.Abort;
				Close();
			}
		}
		private bool TransactionAllowed()
		{
			return (landingPage == LandingPage.Refund || landingPage == LandingPage.Purchase);
		}
		/// <summary>
		/// The status text is taken as the pop-up URL; only the two PDF generators open in a
		/// separate non-modal form, and other pop-ups are left to the browser.
		/// </summary>
		private void webBrowserCtr_NewWindow(object sender, CancelEventArgs e)
		{
			WebBrowser wb = sender as WebBrowser;
			string popupUrl = wb.StatusText;
			if ((popupUrl.ToLower().Contains("generatepdf")) || (popupUrl.ToLower().Contains("generaterevformpdf")))
			{
				LaunchCareCreditSite launcher = new LaunchCareCreditSite(popupUrl);
				launcher.Show();
				e.Cancel = true;
			}
		}
		/// <summary>
		/// Attached only when the public constructor passed its checks; the controller's closure
		/// handling runs only while the connection is up, otherwise the user is told to confirm the
		/// transaction.
		/// </summary>
		private void FormClosedHandler(object sender, FormClosedEventArgs e)
		{
			if (InternetConnectionChecker.IsConnected())
			{
				controller.CareCreditClosureHandler(sender, e);
			}
			else
			{
				MessageBox.Show(NO_INTERNET_CONN_CONFIRMED_TRANSACTION, NO_INTERNET_CONNECTION_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the single docked browser and wires its Navigating and NewWindow handlers, which
		/// both constructors that reach this method rely on.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LaunchCareCreditSite));
			webBrowserCtr = new WebBrowser();
			SuspendLayout();
			webBrowserCtr.Dock = DockStyle.Fill;
			webBrowserCtr.Location = new Point(0, 0);
			webBrowserCtr.MinimumSize = new Size(20, 20);
			webBrowserCtr.Name = "webBrowserCtr";
			webBrowserCtr.Size = new Size(971, 709);
			webBrowserCtr.TabIndex = 0;
			webBrowserCtr.Navigating += webBrowserCtr_Navigating;
			webBrowserCtr.NewWindow += webBrowserCtr_NewWindow;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(971, 709);
			Controls.Add(webBrowserCtr);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "LaunchCareCreditSite";
			StartPosition = FormStartPosition.CenterParent;
			Text = "CareCredit";
			ResumeLayout(false);
		}
	}
}
