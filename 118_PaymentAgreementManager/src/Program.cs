/*
 * Starts the payment agreement manager as a Windows Forms app. Main opens an error-log scope, sets
 * up visual styles and the IoC container, then asks Startup.LaunchForm for the form under a module
 * and permission, and runs the message loop only if a form comes back. The class also registers a
 * named window message and declares the BroadcastSystemMessage import with its flag enums.
 */
namespace PaymentAgreementManager {
	using Pelnero.Common.Main;
	using Rallato.Common;
	using Rallato.Common.Security;
	using Rallato.Splash;
	using Rallato.POAssist;
	using System;
	using System.Runtime.InteropServices; //Per WI: 07_20_09_05_MktpHeader
	using System.Windows.Forms;

	using Rallato.Shared.Nondb;
	using Rallato.TcDiagnostics;

	static class Program {

	//Per WI: 07_20_09_05_MktpHeader
	[DllImport("user32", EntryPoint = "BroadcastSystemMessage", SetLastError = true)]
	public static extern int BroadcastSystemMessage(MessageBroadcastFlags flags, ref MessageBroadcastRecipients lpInfo, uint Msg, IntPtr wParam, IntPtr lParam);
	[DllImport("user32", EntryPoint = "RegisterWindowMessage", SetLastError = true)]
	public static extern uint RegisterWindowMessage(string lpString);

	/// <summary>
	/// Any process that registers this same string gets the same message id, and zero means
	/// registration failed; it runs in the static initializer, before Main.
	/// </summary>
	internal static uint _RALLATO_BRINGPAYMENTAGREEMENTMANAGERTOFRONT_MSG = RegisterWindowMessage("RALLATO_BRINGPAYMENTAGREEMENTMANAGERTOFRONT_MSG");

	[Flags]
	public enum MessageBroadcastFlags : uint { //per MSDN
		BSF_QUERY = 0x00000001,
		BSF_IGNORECURRENTTASK = 0x00000002,
		BSF_FLUSHDISK = 0x00000004,
		BSF_NOHANG = 0x00000008,
		BSF_POSTMESSAGE = 0x00000010,
		BSF_FORCEIFHUNG = 0x00000020,
		BSF_NOTIMEOUTIFNOTHUNG = 0x00000040,
		BSF_ALLOWSFW = 0x00000080,
		BSF_SENDNOTIFYMESSAGE = 0x00000100,
		BSF_RETURNHDESK = 0x00000200,
		BSF_LUID = 0x00000400
	}

	[Flags]
	public enum MessageBroadcastRecipients : uint { //per MSDN
		BSM_ALLCOMPONENTS = 0x00000000,
		BSM_VXDS = 0x00000001,
		BSM_NETDRIVER = 0x00000002,
		BSM_INSTALLABLEDRIVERS = 0x00000004,
		BSM_APPLICATIONS = 0x00000008,
		BSM_ALLDESKTOPS = 0x00000010
	}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {

			using(new GenericErrorLog("PaymentAgreementManager", false)) {
				Application.EnableVisualStyles();
				// This must run before any window is created, so it stays ahead of LaunchForm.
				Application.SetCompatibleTextRenderingDefault(false);

				IocContainer.Initialize();

				// The as-cast gives null when LaunchForm returns nothing or another type, and then
				// Main exits without starting a message loop.
				PaymentAgreementManager f = Startup.LaunchForm(EPelneroModule.PaymentAgreementManager,
							  EPermission.LedgerOpen, typeof(PaymentAgreementManager), null) as PaymentAgreementManager;
				if (f != null) {
					Application.Run(f);
				}
			}
		}
	}
}
