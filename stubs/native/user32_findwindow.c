/* Stand-in for user32's FindWindow, which Mono lacks (245's LegacyFuncs.RefreshLegacyWindow, after 182 saves a
   report request): the native modules' windows it looks for (the report module "Rpt", the office "PFWindow", the
   chart "Mledger") are the host engine's and never run here, so no window is found and nothing is posted. */
#include <stddef.h>

void *FindWindow(const char *className, const char *windowName) { return NULL; }
