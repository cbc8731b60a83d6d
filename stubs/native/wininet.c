/* Stand-in for Windows's wininet.dll (not WinInet): the option calls of CareCredit's portal window (007).
 * There is no WinInet state here (Mono's WebBrowser keeps no IE session or cookies), so setting a
 * process-wide option (cookie persistence, ending the browser session) has nothing to change: it succeeds. */
int InternetSetOption(void *internet, int option, void *buffer, int length) { return 1; }
int InternetSetOptionW(void *internet, int option, void *buffer, int length) { return 1; }
