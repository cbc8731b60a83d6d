/* Stand-in for Rallato32.dll's RALLATO_InTutorMode (010 SocketService, 201, 214, 249): 1 while the suite is
   attached to the sample (tutor) database. No sample database exists here, so it answers 0. */
int RALLATO_InTutorMode(void) { return 0; }
