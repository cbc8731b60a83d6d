/* Stand-in for OfficeDLL.dll and the operatory and provider setup dialogs of ApptbookDLL.dll, as the Office
   module's practice setup (262, PracticeSetupPinvoker) calls them. The native dialogs (practice information,
   operatory, provider and staff editors, their appointment book setup and schedule, the staff inactivation)
   are the host engine and are not rebuilt: each answers as one closed without a change (false / 0, no id
   written). Built into librallato_native.so with the other stand-ins. */

int OFFICE_EditPracticeInformation(int newSession, void *hwnd) { (void)newSession; (void)hwnd; return 0; }
int OFFICE_CreateOpWrapper(void *hwnd, char *opId) { (void)hwnd; (void)opId; return 0; }
int OFFICE_EditOpWrapper(void *hwnd, char *opId) { (void)hwnd; (void)opId; return 0; }
int OFFICE_DeleteOpWrapper(void *hwnd, const char *opId) { (void)hwnd; (void)opId; return 0; }
int OFFICE_EditProvWrapper(void *hwnd, char *provId, int forWizard) { (void)hwnd; (void)provId; (void)forWizard; return 0; }
int OFFICE_CreateProvWrapper(void *hwnd, char *provId, int forWizard) { (void)hwnd; (void)provId; (void)forWizard; return 0; }
int OFFICE_CreateStaffWrapper(void *hwnd, char *staffId) { (void)hwnd; (void)staffId; return 0; }
int OFFICE_EditStaffWrapper(void *hwnd, const char *staffId) { (void)hwnd; (void)staffId; return 0; }
int OFFICE_ToggleInactivateStaff(void *hwnd, const char *staffId, char *replacedStaffId) { (void)hwnd; (void)staffId; (void)replacedStaffId; return 0; }

int APPTBOOK_SetupOperatory(void *hwnd, const char *opId) { (void)hwnd; (void)opId; return 0; }
int APPTBOOK_ScheduleOperatory(void *hwnd, const char *opId) { (void)hwnd; (void)opId; return 0; }
int APPTBOOK_SetupProvWrapper(void *hwnd, const char *provId) { (void)hwnd; (void)provId; return 0; }
int APPTBOOK_ScheduleProvWrapper(void *hwnd, const char *provId) { (void)hwnd; (void)provId; return 0; }
