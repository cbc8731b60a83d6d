/* Stand-in for Dxprnt32.dll's CallDxPrint (182's Patient Visit form): the native report printer that prints the
   report requests saved in admin.reports is the host engine and is not rebuilt; the answer is the neutral one,
   0 (the request was handed on), so the form goes on without starting Dxprint.exe. Mapped by dllmap (build.sh). */
#include <stdint.h>

int32_t CallDxPrint(int32_t printFlag) { return 0; }
