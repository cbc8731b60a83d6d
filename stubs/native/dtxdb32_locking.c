/* Stand-in for Dtxdb32.dll's session record locking (175 Pelnero.Family's RallatoDB, around its direct updates):
   the practice database stand-in holds no c-tree session and locks no records, so there is no last active session (0),
   turning locking off, pausing or resuming it succeeds, and locking reads as on. */
unsigned short DDB_GetLastActiveSession(void) { return 0; }
int DDB_StopLocking(unsigned short session) { (void)session; return 1; }
int DDB_PauseLocking(unsigned short session) { (void)session; return 1; }
int DDB_ResumeLocking(unsigned short session) { (void)session; return 1; }
int DDB_EnsureLockingOn(unsigned short session) { (void)session; return 1; }
int DDB_GetLockMode(unsigned short session) { (void)session; return 1; }
