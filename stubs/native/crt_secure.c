/* Stand-in for the bounds-checked string functions of the Windows C runtime (api-ms-win-crt-string-l1-1-0.dll)
   that 278's bridge calls and glibc lacks; malloc, free, calloc and strncpy of the same DLLs resolve to libc. */
#include <string.h>
#include <errno.h>

int strcpy_s(char *dest, unsigned int size, const char *src)
{
    size_t n;
    if (!dest || size == 0) return EINVAL;
    if (!src) { dest[0] = 0; return EINVAL; }
    n = strlen(src);
    if (n >= size) { dest[0] = 0; return ERANGE; }
    memcpy(dest, src, n + 1);
    return 0;
}

int strncpy_s(char *dest, unsigned int size, const char *src, unsigned int count)
{
    size_t n;
    if (!dest || size == 0) return EINVAL;
    if (!src) { dest[0] = 0; return EINVAL; }
    n = strnlen(src, count);
    if (n >= size && count == (unsigned int)-1) { n = size - 1; memcpy(dest, src, n); dest[n] = 0; return 80; } /* _TRUNCATE: STRUNCATE */
    if (n >= size) { dest[0] = 0; return ERANGE; }
    memcpy(dest, src, n);
    dest[n] = 0;
    return 0;
}

int memcpy_s(void *dest, unsigned int size, const void *src, unsigned int count)
{
    if (count == 0) return 0;
    if (!dest) return EINVAL;
    if (!src || count > size) { memset(dest, 0, size); return !src ? EINVAL : ERANGE; }
    memcpy(dest, src, count);
    return 0;
}
