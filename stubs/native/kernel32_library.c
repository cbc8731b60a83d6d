/* Stand-in for kernel32's LoadLibrary, GetProcAddress and FreeLibrary, which Mono lacks (128's NativeApiHelper, for
   FddUtilsHelper). LoadLibrary loads a shared object by its path; a DLL that this library stands in for and that
   a caller looks up by name (FddUtils.dll) answers this library, as build.sh maps its name here for DllImport:
   named alone, or in a folder where that file is (as LoadLibrary needs it there). GetProcAddress takes a function's
   name, or its stdcall name as Windows exports it ("_Name@12"). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

void *LoadLibrary(const char *name)
{
    static const char *stoodIn[] = { "FddUtils.dll" };
    const char *base;
    Dl_info self;
    void *lib;
    if (!name) { errno = 126; return NULL; }
    if ((lib = dlopen(name, RTLD_NOW))) return lib;
    base = name + strlen(name);
    while (base > name && base[-1] != '/' && base[-1] != '\\') base--;
    for (size_t i = 0; i < sizeof stoodIn / sizeof *stoodIn; i++)
        if (!strcasecmp(base, stoodIn[i]) && (base == name || access(name, F_OK) == 0)
            && dladdr((void *)LoadLibrary, &self) && (lib = dlopen(self.dli_fname, RTLD_NOW)))
            return lib;
    errno = 126;  /* ERROR_MOD_NOT_FOUND */
    return NULL;
}

void *GetProcAddress(void *lib, const char *name)
{
    char plain[256];
    const char *at;
    void *f;
    if (!lib || !name) { errno = 127; return NULL; }
    if ((f = dlsym(lib, name))) return f;
    at = strrchr(name, '@');
    if (name[0] == '_' && at && at[1] && strspn(at + 1, "0123456789") == strlen(at + 1) && (size_t)(at - name) < sizeof plain) {
        memcpy(plain, name + 1, (size_t)(at - name - 1));
        plain[at - name - 1] = 0;
        if ((f = dlsym(lib, plain))) return f;
    }
    errno = 127;  /* ERROR_PROC_NOT_FOUND */
    return NULL;
}

int FreeLibrary(void *lib)
{
    return lib && dlclose(lib) == 0;
}
