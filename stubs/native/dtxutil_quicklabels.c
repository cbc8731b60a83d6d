/* Stand-in for RallatoUtils_Dll's Quick Labels printer (the modules' "Quick Labels" button, e.g. 041's list manager,
   056's manager): hands on to the suite's Quick Labels program, QuickLabels.exe beside this library (044), started
   under Mono with the patient id as its /ID argument, as the modules start it; the module type is not passed on.
   Answers 0 once the program is started, -1 when it is not there or could not be started. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

int DTXUTIL_PrintQuickLabels(void *hWnd, int hInst, int patientId, int moduleType)
{
    Dl_info self;
    char exe[PATH_MAX], arg[32];
    char *slash;
    pid_t child;
    (void)hWnd; (void)hInst; (void)moduleType;
    if (!dladdr((void *)DTXUTIL_PrintQuickLabels, &self) || !self.dli_fname || !realpath(self.dli_fname, exe)) return -1;
    if (!(slash = strrchr(exe, '/')) || (size_t)(slash - exe) + sizeof "/QuickLabels.exe" > sizeof exe) return -1;
    strcpy(slash, "/QuickLabels.exe");
    if (access(exe, R_OK) != 0) return -1;
    snprintf(arg, sizeof arg, "/ID%d", patientId);
    /* Started twice removed, so that the program runs on its own and leaves no child behind. */
    if ((child = fork()) < 0) return -1;
    if (child == 0) {
        setsid();
        if (fork() == 0) {
            execlp("mono", "mono", exe, arg, (char *)NULL);
            _exit(127);
        }
        _exit(0);
    }
    waitpid(child, NULL, 0);
    return 0;
}
