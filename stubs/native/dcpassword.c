/* Stand-in for Rallato32's RALLATO_NewDCPW (213's re-encryption utility): the native core sets the
   Document Center password under which page files are encrypted. That engine is not rebuilt; the call
   succeeds (1) so that the utility goes on to re-pack the page files. */
int RALLATO_NewDCPW(const char *password) { (void)password; return 1; }
