/* Stand-in for kernel32's SetLastError (Mono lacks it): 115 ValtaNix's launcher sets error 51002 for an
   archived patient. The code is kept where Mono's Marshal.GetLastWin32Error reads it, errno. */
#include <errno.h>

void SetLastError(unsigned int code) { errno = (int)code; }
