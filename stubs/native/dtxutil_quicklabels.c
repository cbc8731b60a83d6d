/* Stand-in for RallatoUtils_Dll's Quick Labels printer (the modules' "Quick Labels" button, e.g. 056's
   manager): the native core prints the patient's labels; here nothing is printed and 0 comes back. */
int DTXUTIL_PrintQuickLabels(void *hWnd, int hInst, int patientId, int moduleType) { return 0; }
