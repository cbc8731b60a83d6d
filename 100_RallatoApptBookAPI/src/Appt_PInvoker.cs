namespace Rallato.ApptBook.API
{
	using System;
	using System.Drawing;

	using System.Runtime.InteropServices;
	using Rallato.Shared.Legacy;

	/// <summary>
	/// Wrapper for Appointment Book dll code.
	/// </summary>
	public class Appt_PInvoker
	{
		/// <summary>
		/// The DllImport attributes repeat the literal file name instead of using this constant, so
		/// renaming the library means editing every attribute.
		/// </summary>
		private const string APPTDLL_NAME = "ApptbookDLL.dll";
		/// <summary>
		/// Remains false until APPTBOOK_Initialize returns non-zero. A failed attempt is retried on
		/// the next dialog call.
		/// </summary>
		static bool _apptBookInited;

		/// <summary>
		/// APPTBOOK_GetApptStatusColor.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_GetApptStatusColor", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_GetApptStatusColor(int DefId);

		/// <summary>
		/// APPTBOOK_AddNewAppointment.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_AddNewAppointment", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_AddNewAppointment(int PatientId, int RecallId, ref int AppointmentId);

		/// <summary>
		/// APPTBOOK_EditAppointment.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_EditAppointment", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int APPTBOOK_EditAppointment(int appointmentId, int patientId);

		/// <summary>
		/// APPTBOOK_InsuranceInfo.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_InsuranceInfo", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		internal static extern int APPTBOOK_InsuranceInfo(int patientId);

		/// <summary>
		/// APPTBOOK_Initialize.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_Initialize", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_Initialize();

		/// <summary>
		/// APPTBOOK_Uninitialize.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_Uninitialize", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_Uninitialize();

		/// <summary>
		/// APPTBOOK_ViewOtherAppointments.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_ViewOtherAppointments", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_ViewOtherAppointments(int PatientId, int showButtons);

		/// <summary>
		/// Launch Set Appt Complete dialog box
		/// </summary>
		/// <param name="appointmentId"></param>
		/// <returns></returns>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_LaunchSetApptCompleteDlg", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_LaunchSetApptCompleteDlg(int appointmentId);

		/// <summary>
		/// APPTBOOK_PurgeAppointments.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_PurgeAppointments", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_PurgeAppointments(int PurgeUnscheduled);

		/// <summary>
		/// APPTBOOK_LaunchPracSetupDialog.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_LaunchPracSetupDialog", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_LaunchPracSetupDialog();

		/// <summary>
		/// APPTBOOK_LaunchProvSetupDialog.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_LaunchProvSetupDialog", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_LaunchProvSetupDialog();

		/// <summary>
		/// APPTBOOK_LaunchPracScheduleDialog.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_LaunchPracScheduleDialog", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern short APPTBOOK_LaunchPracScheduleDialog(Int64 dDate);

		/// <summary>
		/// APPTBOOK_PrintRouteSlipDialog.
		/// </summary>
		[DllImport("ApptbookDLL.dll", EntryPoint="APPTBOOK_PrintRouteSlipDialog", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
		static extern int APPTBOOK_PrintRouteSlipDialog(int ApptId);

		/// <summary>
		/// GetApptStatusColor.
		/// </summary>
		public static Color GetApptStatusColor(int defId)
		{
			// The native result packs red in the low byte and green in the next byte.
			int colorMask = APPTBOOK_GetApptStatusColor(defId);

			return ComputeColor(colorMask);
		}

        private static Color ComputeColor(int colorMask)
        {
            // compute color
            int uRed = colorMask & 0x000000000000000ff;
            // The green byte is shifted down by dividing. For example, a mask of 0x00FF00 gives
            // green 255.
            int uGreen = (colorMask & 0x0000000000000ff00) / 256;
            int uBlue = (colorMask & 0x000000000ff0000) / (256 * 256);
            // Alpha is forced to 255, so the status color is always opaque whatever the native
            // value holds.
            return Color.FromArgb(255, uRed, uGreen, uBlue);
        }

        /// <summary>
		/// LaunchPracticeSetupDialog.
		/// </summary>
		public static bool LaunchPracticeSetupDialog()
		{
			bool retValue = false;
			// Each launcher first ensures the native library is initialized. If that fails, the
			// dialog is never shown and the method returns its failure value.
			if ( InitializeApptBookDLL())
			{   
				// Only a native result of exactly 1 counts as success. Any other value returns
				// false.
				if(APPTBOOK_LaunchPracSetupDialog() == 1)
				{
					retValue = true;
				}
			}	
			return retValue;
		}


		/// <summary>
		/// Call APPTBOOK_PurgeAppointments to purge appointments.
		/// </summary>
		public static void Launch_PurgeAppointments_Dlg()
		{
			if (InitializeApptBookDLL())
			{
				// The argument is always 0 here, so callers cannot choose the PurgeUnscheduled
				// option through this method.
				APPTBOOK_PurgeAppointments(0);
			}
		}

        /// <summary>
        /// Call APPTBOOK_LaunchProvSetupDialog to show the provider setup dialog.
        /// </summary>
        public static bool Launch_ProviderSetup_Dlg()
        {
            if (InitializeApptBookDLL())
            { 
		        if(APPTBOOK_LaunchProvSetupDialog() == 1)
		        {
			        return true;
		        } 
            }
            return false;

        }


		/// <summary>
		/// Call APPTBOOK_LaunchPracScheduleDialog to get Practice Schedule.
		/// Launch it with specified date.
		/// </summary>
		public static bool Launch_PracticeSchedule_Dlg(DateTime date)
		{
			if (InitializeApptBookDLL())
			{
                // The DateTime is converted to the library's own 64-bit date form before the call.
                // The native result is a short, and only 1 means success.
                if (APPTBOOK_LaunchPracScheduleDialog(LegacyFuncs.ConvertToRallatoDate(date)) == 1)
				{
					return true;
				} 
			}
			return false;

		}

        /// <summary>
		/// Call APPTBOOK_PrintRouteSlipDialog EntryPoint to get dialog to 
		/// allow user to print route slip for selected appointment record.
		/// </summary>
		public static void Launch_PrintRouteSlipForSelectedAppointment_Dlg(int appointmentId)
		{
			// An id of 0 is treated as no selection, so nothing is opened.
			if (appointmentId != 0)
			{
				if (InitializeApptBookDLL())
				{
					APPTBOOK_PrintRouteSlipDialog(appointmentId);
				}
			}
		}


		/// <summary>
		/// Call APPTBOOK_AddNewAppointment to show appt dialog.
		/// </summary>
		public static int Launch_AddNewAppointment_Dlg(ref int apptId, int patientId = 0) 
		{
			int retValue = 0;
			if (InitializeApptBookDLL())
			{
				// The native dialog writes the appointment id through apptId. If initialization
				// fails, apptId stays unchanged and 0 is returned. Passing patientId 0, the
				// default, starts without a patient, and the recall id is always 0.
				retValue=APPTBOOK_AddNewAppointment(patientId, 0, ref apptId);
			}
			return retValue;
		}


		/// <summary>
		/// Call APPTBOOK_ViewOtherAppointments to show other appts dialog.
		/// </summary>
		public static int Launch_ViewOtherAppointments_Dlg(int patientId)
		{         
			if (InitializeApptBookDLL())
			{
				// The second argument is always 0. The native result is passed through unchanged,
				// and 0 also stands for failed initialization.
				return APPTBOOK_ViewOtherAppointments(patientId, 0);
			}
			return 0;
		}


		/// <summary>
		/// Call APPTBOOK_EditAppointment to show edit appt dialog.
		/// </summary>
		public static bool Launch_EditAppointment_Dlg(int appointmentId, int patientId)
		{
			bool retValue = false;
			// A zero appointment id returns false before the library is touched. The patient id is
			// not checked.
			if (appointmentId != 0 )
			{	
				if (InitializeApptBookDLL() )
				{
					if (APPTBOOK_EditAppointment(appointmentId, patientId) == 1)
					{
						retValue = true;					 
					}  
				}
			}
			return retValue;
		}



		/// <summary>
		/// Call APPTBOOK_InsuranceInfo EntryPoint to get patient insurance dialog.
		/// </summary>
		public static bool Launch_InsuranceInfo_Dlg(int patientId)
		{
			bool retValue = false;
			// A zero patient id returns false without opening the dialog.
			if (patientId != 0)
			{
				if (InitializeApptBookDLL())
				{
					if (APPTBOOK_InsuranceInfo(patientId) == 1)
					{
						retValue = true;
					}
				}
			}
			return retValue;
		}


		/// <summary>
		/// Call APPTBOOK_LaunchSetApptCompleteDlg EntryPoint to get Complete Dialog.
		/// </summary>
		public static bool Launch_CompleteAppointment_Dlg(int appointmentId)
		{
			bool retValue = false;
			// A zero appointment id returns false without opening the dialog.
			if (appointmentId != 0)
			{
				if (InitializeApptBookDLL())
				{
					if (APPTBOOK_LaunchSetApptCompleteDlg(appointmentId) == 1)
					{
						retValue = true;
					}
				}
			}
			return retValue;
		}


		/// <summary>
		/// Initializes the appointment book dll once.
		/// </summary>
		private static bool InitializeApptBookDLL()
		{
			// Exceptions are caught here, for example when the library or an entry point cannot be
			// loaded. They are logged to the console, and the method returns false while
			// initialization has not succeeded.
			try
			{
				if (!_apptBookInited) 
				{                
					// Any non-zero result counts as initialized. After that, APPTBOOK_Initialize
					// is not called again for the life of the process.
					if (APPTBOOK_Initialize() != 0)
					{
						_apptBookInited = true;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Unable to initialize apptbookdll.   Some functionaly will not work : " + ex.Message);
			}
			return _apptBookInited;
		}
	}
}
