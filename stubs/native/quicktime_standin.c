/*
 * Stand-in for ManagedQuicktime.dll, the QuickTime for Windows wrapper that the Guru viewer (236,
 * DradaVia.Quicktime.QuicktimeWrapper) calls. QuickTime is not on this host: these are the calls the
 * viewer makes when it starts and closes (start-up, access keys, handles), answering as a QuickTime
 * without codecs would. Movies themselves go through DirectShow (stubs/DShowWrapper), which has no
 * renderer here either.
 */
#include <stdlib.h>
#include <string.h>

short InitializeQTML(void *flag) { (void)flag; return 0; }
void TerminateQTML(void) { }
short EnterMovies(void) { return 0; }
void ExitMovies(void) { }

/* Access keys are kept by QuickTime for its codecs; with none here a key is accepted and not used. */
short QTRegisterAccessKey(const unsigned char *accessKeyType, int flags, void *accessKey)
{
    (void)flags;
    return (accessKeyType == NULL || accessKey == NULL) ? -50 /* paramErr */ : 0;
}

/* A handle is a pointer to a block: the copy of the caller's bytes. */
short PtrToHand(const void *srcPtr, void **dstHndl, int size)
{
    void **h;
    if (dstHndl == NULL || size < 0 || (size > 0 && srcPtr == NULL))
        return -50; /* paramErr */
    h = malloc(sizeof(void *));
    if (h == NULL)
        return -108; /* memFullErr */
    *h = malloc(size > 0 ? (size_t)size : 1);
    if (*h == NULL) { free(h); return -108; }
    if (size > 0)
        memcpy(*h, srcPtr, (size_t)size);
    *dstHndl = h;
    return 0;
}

void DisposeHandle(void *h)
{
    if (h != NULL) {
        free(*(void **)h);
        free(h);
    }
}
