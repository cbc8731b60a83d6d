/* Stand-in for Dtxdb32.dll's DDB_GetDataMode (229 WebSyncReminderExe): the database's data mode. The caller
   makes no WebSync account check in mode 1; the practice database answers the ordinary mode, 0. */
int DDB_GetDataMode(void) { return 0; }
