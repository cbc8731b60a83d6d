/* Stand-in for ApptbookDLL.dll, the appointment book's native core, as Rallato.ApptBook.API (100,
   Appt_PInvoker) calls it. The native appointment dialogs (add, edit, complete, insurance, other
   appointments, purge, practice and provider setup, practice schedule, route slip) are the host
   engine and are not rebuilt: initialization succeeds, and each dialog answers as one closed
   without a change (0; no appointment id written). Built into librallato_native.so with the other
   stand-ins. */

int APPTBOOK_Initialize(void) { return 1; }
int APPTBOOK_Uninitialize(void) { return 1; }

/* The status colour as a COLORREF (red in the low byte): white, the colour of an appointment
   without a status colour. */
int APPTBOOK_GetApptStatusColor(int defId) { (void)defId; return 0x00FFFFFF; }

int APPTBOOK_AddNewAppointment(int patientId, int recallId, int *appointmentId)
{
    (void)patientId; (void)recallId; (void)appointmentId;
    return 0;
}
int APPTBOOK_EditAppointment(int appointmentId, int patientId) { (void)appointmentId; (void)patientId; return 0; }
int APPTBOOK_InsuranceInfo(int patientId) { (void)patientId; return 0; }
int APPTBOOK_ViewOtherAppointments(int patientId, int showButtons) { (void)patientId; (void)showButtons; return 0; }
int APPTBOOK_LaunchSetApptCompleteDlg(int appointmentId) { (void)appointmentId; return 0; }
int APPTBOOK_PurgeAppointments(int purgeUnscheduled) { (void)purgeUnscheduled; return 0; }
int APPTBOOK_LaunchPracSetupDialog(void) { return 0; }
int APPTBOOK_LaunchProvSetupDialog(void) { return 0; }
short APPTBOOK_LaunchPracScheduleDialog(long long date) { (void)date; return 0; }
int APPTBOOK_PrintRouteSlipDialog(int appointmentId) { (void)appointmentId; return 0; }
