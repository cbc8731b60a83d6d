/* Stand-in for the kernel32 private-profile (INI file) functions that Mono lacks: GetPrivateProfileString,
   WritePrivateProfileString, GetPrivateProfileSection, on plain "[section] key=value" files. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s) { char *e; while (isspace((unsigned char)*s)) s++; e = s + strlen(s); while (e > s && isspace((unsigned char)e[-1])) *--e = 0; return s; }

static int copy_out(char *dst, unsigned size, const char *src)
{ unsigned n = (unsigned)strlen(src); if (!size) return 0; if (n > size - 1) n = size - 1; memcpy(dst, src, n); dst[n] = 0; return (int)n; }

/* A path that the code joins from a folder of this machine and a Windows tail ("/dir/\\file.ini"): backslashes
   become slashes, as MONO_IOMAP does for the managed file calls. A path on a drive ("C:\\Windows\\x.ini") has no
   folder here: it stays one file name in the current folder, as before. */
static const char *unix_path(const char *file, char *buf, size_t size)
{ size_t i; if (!file || (file[0] && file[1] == ':')) return file; for (i = 0; file[i] && i < size - 1; i++) buf[i] = file[i] == '\\' ? '/' : file[i]; buf[i] = 0; return buf; }

/* Appends one name to a double-null-terminated list, as the Windows call fills it. */
static int add_name(char *out, unsigned size, int n, const char *name)
{ int len = (int)strlen(name); if ((unsigned)(n + len + 2) > size) return n; memcpy(out + n, name, len + 1); return n + len + 1; }

unsigned GetPrivateProfileString(const char *sec, const char *key, const char *def, char *out, unsigned size, const char *file)
{
    char path[4096]; FILE *f = fopen(unix_path(file, path, sizeof path), "r"); char line[4096]; int in = 0, n = 0;
    if ((!sec || !key) && size < 2) { if (f) fclose(f); return 0; }
    if (f) {
        while (fgets(line, sizeof line, f)) {
            char *l = trim(line), *eq;
            if (*l == '[') { char *r = strchr(l, ']'); if (r) *r = 0; if (!sec) n = add_name(out, size, n, trim(l + 1)); else in = !strcasecmp(trim(l + 1), sec); continue; }
            /* With no section: the section names; with no key: the section's key names. */
            if (!sec) continue;
            if (in && (eq = strchr(l, '='))) { *eq = 0; if (!key) { n = add_name(out, size, n, trim(l)); continue; } if (!strcasecmp(trim(l), key)) { fclose(f); return copy_out(out, size, trim(eq + 1)); } }
        }
        fclose(f);
    }
    if (!sec || !key) { out[n] = 0; return n; }
    return copy_out(out, size, def ? def : "");
}

int GetPrivateProfileSection(const char *sec, char *out, int size, const char *file)
{
    char path[4096]; FILE *f = fopen(unix_path(file, path, sizeof path), "r"); char line[4096]; int in = 0, n = 0;
    if (size < 2) return 0;
    if (f) {
        while (fgets(line, sizeof line, f)) {
            char *l = trim(line); int len;
            if (*l == '[') { char *r = strchr(l, ']'); if (r) *r = 0; in = !strcasecmp(trim(l + 1), sec); continue; }
            if (!in || !*l || *l == ';') continue;
            len = (int)strlen(l); if (n + len + 2 > size) break;
            memcpy(out + n, l, len + 1); n += len + 1;
        }
        fclose(f);
    }
    out[n] = 0; return n;
}

int WritePrivateProfileString(const char *sec, const char *key, const char *val, const char *file)
{
    char path[4096]; FILE *f; file = unix_path(file, path, sizeof path); f = fopen(file, "r"); char *buf = NULL, line[4096]; size_t cap = 0, len = 0; int in = 0, seen = 0, done = 0;
    #define PUT(s) do { size_t k = strlen(s); if (len + k + 1 > cap) { cap = (len + k + 1) * 2; buf = realloc(buf, cap); } memcpy(buf + len, s, k + 1); len += k; } while (0)
    PUT("");
    if (f) {
        while (fgets(line, sizeof line, f)) {
            char copy[4096], *l, *eq; strcpy(copy, line); l = trim(copy);
            if (*l == '[') {
                if (in && !done && key && val) { PUT(key); PUT("="); PUT(val); PUT("\n"); done = 1; }
                { char *r = strchr(l, ']'); if (r) *r = 0; } in = !strcasecmp(trim(l + 1), sec); seen |= in;
                if (in && !key) continue;
            } else if (in) {
                if (!key) continue;
                if ((eq = strchr(l, '='))) { *eq = 0; if (!strcasecmp(trim(l), key)) { if (val && !done) { PUT(key); PUT("="); PUT(val); PUT("\n"); } done = 1; continue; } }
            }
            PUT(line); if (len && buf[len - 1] != '\n') PUT("\n");
        }
        fclose(f);
    }
    if (!done && key && val) { if (!seen) { PUT("["); PUT(sec); PUT("]\n"); } PUT(key); PUT("="); PUT(val); PUT("\n"); }
    f = fopen(file, "w"); if (!f) { free(buf); return 0; }
    fputs(buf, f); fclose(f); free(buf); return 1;
}
