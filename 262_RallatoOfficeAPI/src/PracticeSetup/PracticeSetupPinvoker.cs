/*
 * Wraps native office and appointment book library entry points behind an interface for practice
 * setup. Every call passes a null parent window, except practice information editing and provider
 * inactivation. Add methods preallocate a text buffer that the native call fills with the new id,
 * then copy that text to an out parameter. Operatory and provider setup and scheduling go to the
 * appointment book library, which is initialized lazily on first use. Provider inactivation,
 * activation and staff inactivation uninitialize that library first, so the next setup or schedule
 * call initializes it again. The flag that tracks this state lives on each instance, so separate
 * wrapper objects do not share it.
 */
using Rallato.Office.API.InactivateProvider.Wizard;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rallato.Office.API.PracticeSetup
{
	public class PracticeSetupPinvoker : IPracticeSetupPinvoker
	{
		const string OFFICE_DLL = @"OfficeDLL.dll";
		const string APPBOOK_DLL = @"ApptbookDLL.dll";
		/// <summary>
		/// True from a call through EnsureApptDllInited until the next call through
		/// EnsureApptDllUninitialized. It is set before the native call runs, whatever that call
		/// returns.
		/// </summary>
		bool _apptInitialedCalled;

		#region Imports
		/// <summary>
		/// Each import uses the C calling convention and ANSI strings. StringBuilder parameters are
		/// buffers the native side may write into, while plain string parameters are passed in
		/// only.
		/// </summary>
		[DllImport(OFFICE_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_EditPracticeInformation")]
		private static extern int OFFICE_EditPracticeInformation(int hNewSession, IntPtr hWnd);

		[DllImport(APPBOOK_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "APPTBOOK_Initialize")]
		public static extern bool APPTBOOK_Initialize();

		[DllImport(APPBOOK_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "APPTBOOK_Uninitialize")]
		public static extern bool APPTBOOK_Uninitialize();

		/// <summary>
		/// Returns marked I1 are marshaled as one-byte booleans. Bool-returning imports without
		/// that attribute use the default four-byte boolean marshaling.
		/// </summary>
		[DllImport(OFFICE_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_CreateOpWrapper")]
		[return:MarshalAs(UnmanagedType.I1)]
		private static extern bool OFFICE_CreateOpWrapper(IntPtr hWnd, StringBuilder opId);

		[DllImport(OFFICE_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_EditOpWrapper")]
		[return:MarshalAs(UnmanagedType.I1)]
		private static extern bool OFFICE_EditOpWrapper(IntPtr hParent, StringBuilder opId);

		[DllImport(OFFICE_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_DeleteOpWrapper")]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool OFFICE_DeleteOpWrapper(IntPtr hParent, string opId);

		[DllImport(APPBOOK_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "APPTBOOK_SetupOperatory")]
		[return:MarshalAs(UnmanagedType.I4)]
		public static extern int APPTBOOK_SetupOperatory(IntPtr hWnd, string opId);

		[DllImport(APPBOOK_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "APPTBOOK_ScheduleOperatory")]
		[return:MarshalAs(UnmanagedType.I4)]
		public static extern int APPTBOOK_ScheduleOperatory(IntPtr hWnd, string opId);

		[DllImport(OFFICE_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_EditProvWrapper")]
		private static extern bool OFFICE_EditProvWrapper(IntPtr hParent, StringBuilder provId, bool forWizard);

		[DllImport(OFFICE_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_CreateProvWrapper")]
		private static extern bool OFFICE_CreateProvWrapper(IntPtr hParent, StringBuilder provId, bool forWizard);

		[DllImport(APPBOOK_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "APPTBOOK_SetupProvWrapper")]
		[return: MarshalAs(UnmanagedType.I4)]
		private static extern int APPTBOOK_SetupProvWrapper(IntPtr hWnd, string provId);

		[DllImport(APPBOOK_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "APPTBOOK_ScheduleProvWrapper")]
		[return: MarshalAs(UnmanagedType.I4)]
		private static extern int APPTBOOK_ScheduleProvWrapper(IntPtr hWnd, string provId);

		[DllImport(OFFICE_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_CreateStaffWrapper")]
		private static extern bool OFFICE_CreateStaffWrapper(IntPtr hParent, StringBuilder staffId);

		[DllImport(OFFICE_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_EditStaffWrapper")]
		private static extern bool OFFICE_EditStaffWrapper(IntPtr hParent, string staffId);

		[DllImport(OFFICE_DLL, CharSet = CharSet.Ansi, EntryPoint = "OFFICE_ToggleInactivateStaff", CallingConvention = CallingConvention.Cdecl)]
		private static extern bool OFFICE_ToggleInactivateStaff(IntPtr hWnd, string staffId,StringBuilder szReplacedStaffId);
		#endregion

		#region Wrappers
		public bool EditPracticeInformation(IntPtr hWnd)
		{
			// The first native argument is always 0 here, and any nonzero native result counts as
			// success.
			return OFFICE_EditPracticeInformation(0, hWnd)!=0;
		}

		public bool AddOperatory(out string operatoryId)
		{
			// Preallocated buffer of nine null characters that the native call fills with the new
			// operatory id. Its text is copied to the out parameter even when the call returns
			// false.
			StringBuilder opId = new StringBuilder("\0\0\0\0\0\0\0\0\0");
			bool result = OFFICE_CreateOpWrapper(IntPtr.Zero, opId);
			operatoryId = opId.ToString();
			return result;
		}

		public bool EditOperatory(string operatoryId)
		{
			// The id is passed as a writable buffer, but any change the native side makes to it is
			// not returned to the caller.
			StringBuilder opId = new StringBuilder(operatoryId);
			return OFFICE_EditOpWrapper(IntPtr.Zero, opId);
		}

		public bool DeleteOperatory(string operatoryId)
		{
			return OFFICE_DeleteOpWrapper(IntPtr.Zero, operatoryId);
		}

		public void SetupOperatory(string operatoryId)
		{
			// Initializes the appointment book library on first use, or again after an
			// inactivation uninitialized it. The native integer result of the setup call is
			// discarded.
			EnsureApptDllInited();
			APPTBOOK_SetupOperatory(IntPtr.Zero, operatoryId);
		}

		public void ScheduleOperatory(string operatoryId)
		{
			EnsureApptDllInited();
			APPTBOOK_ScheduleOperatory(IntPtr.Zero, operatoryId);
		}

		private void EnsureApptDllInited()
		{
			// This guard keeps repeated setup and schedule calls from initializing the library
			// more than once between uninitialize calls.
			if(!_apptInitialedCalled)
			{
				_apptInitialedCalled = true;
				APPTBOOK_Initialize();
			}
		}

		private void EnsureApptDllUninitialized()
		{
			// Does nothing when no initialize call is outstanding, so an inactivation before any
			// setup or schedule call skips the native uninitialize.
			if(_apptInitialedCalled)
			{
				_apptInitialedCalled = false;
				APPTBOOK_Uninitialize();
			}
		}

		public bool AddProvider(out string providerId)
		{
			StringBuilder provId = new StringBuilder("\0\0\0\0\0\0\0\0\0");
			// The final false is the forWizard argument, passed straight to the native create
			// call.
			bool result = OFFICE_CreateProvWrapper(IntPtr.Zero, provId, false);
			providerId = provId.ToString();
			return result;
		}

		public bool EditProvider(string selectedProvider)
		{
			StringBuilder provider = new StringBuilder(selectedProvider);
			return OFFICE_EditProvWrapper(IntPtr.Zero, provider, false);
		}

		public bool InactivateProvider(IntPtr hWnd, string selectedProvider, out string replacementProvider)
		{
			// Releases the appointment book library before the inactivation wizard runs. A later
			// setup or schedule call initializes it again.
			EnsureApptDllUninitialized();
			return InactivateProviderWizard.Launch(hWnd, selectedProvider, out replacementProvider);
		}

		public bool ActivateProviderStaff(string providerId)
		{
			// Same release as for inactivation, before handing activation to the activation
			// controller.
			EnsureApptDllUninitialized();
			return Rallato.Office.API.InactivateProvider.ActivateProviderController.ActivateProviderStaff(providerId);
		}

		public void SetupProvider(string selectedProviderId)
		{
			EnsureApptDllInited();
			APPTBOOK_SetupProvWrapper(IntPtr.Zero, selectedProviderId);
		}

		public void ScheduleProvider(string selectedProviderId)
		{
			EnsureApptDllInited();
			APPTBOOK_ScheduleProvWrapper(IntPtr.Zero, selectedProviderId);
		}

		public bool AddStaff(out string staffId)
		{
			// Same nine-character buffer pattern as AddOperatory. The staff id text is copied out
			// whether or not creation succeeds.
			StringBuilder stfId = new StringBuilder("\0\0\0\0\0\0\0\0\0");
			bool result = OFFICE_CreateStaffWrapper(IntPtr.Zero, stfId);
			staffId = stfId.ToString();
			return result;
		}

		public bool EditStaff(string selectedStaff)
		{
			// Unlike EditOperatory and EditProvider, this passes the id to native code as a plain
			// input string rather than as a buffer.
			return OFFICE_EditStaffWrapper(IntPtr.Zero, selectedStaff);
		}

		public bool InactivateStaff(string selectedStaff, out string replacementProvider)
		{
			EnsureApptDllUninitialized();
			// This buffer receives the replacement id from the native toggle. Its text is copied
			// to the out parameter whether or not the toggle succeeds.
			StringBuilder replacement = new StringBuilder("\0\0\0\0\0\0\0\0\0");
			bool result = OFFICE_ToggleInactivateStaff(IntPtr.Zero, selectedStaff, replacement);
			replacementProvider = replacement.ToString();
			return result;
		}
		#endregion
	}
}
