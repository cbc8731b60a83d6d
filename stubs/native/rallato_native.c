/* Stand-in for the product's native core DLLs (Rallato32, RallatoDb32, RallatoUtils_Dll, PatAlert,
   Referral) and for the few user32 calls Mono lacks: plain neutral answers so the managed code runs on;
   the settings read answers from the suite's settings.
   The serial number check is deliberately not provided (no learn edition key or serial is installed). Mapped to the DLL names by dllmap (build.sh). */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Rights: passwords are not set up, so every right is granted, except the right numbers listed
   (comma separated) in the environment variable RALLATO_DENIED_RIGHTS. */
static int right_granted(int right)
{
    const char *list = getenv("RALLATO_DENIED_RIGHTS");
    while (list && *list) {
        char *end;
        long n = strtol(list, &end, 10);
        if (end != list && n == right) return 0;
        list = (*end == ',') ? end + 1 : (end == list ? NULL : end);
    }
    return 1;
}

/* ---- Rallato32.dll ---- */
int RALLATO_GetPswdUsageMode(void *hwnd) { return 1; }               /* 1: passwords not in use */
int RALLATO_PasswordCheck(void *hwnd, int16_t right, int16_t startup) { return right_granted(right); }
int RALLATO_PasswordCheckWithUserID(void *hwnd, int16_t right, int16_t startup, int32_t *providerId)
{
    *providerId = 0;
    return right_granted(right);
}
int RALLATO_CheckUserRights(const char *userId, int16_t right) { return right_granted(right); }
void RALLATO_GetLoggedInUserIDEx(char *userId, int size) { if (size > 0) userId[0] = 0; } /* nobody logged in */
int RALLATO_CheckForPswdSetupUser(void *hwnd, const char *copyKey, int msgFlag) { return 1; } /* no passwords exist */
int RALLATO_InitializeDB(void) { return 1; }
int RALLATO_InitializeDBEx(int uiStartup) { return 1; }
int RALLATO_StartupCS(void *hwnd, void *hwnd2) { return 1; }
int RALLATO_StartupEx(void *hwnd, void *hwnd2, int options) { return 1; }
int RALLATO_GetSerialNumber(void *hwnd, char *serial) { return 0; }  /* no serial number */
int RALLATO_AuditWrite(int session, int type, const char *before, const char *after) { return 0; }
void RALLATO_UserEncrypt(uint8_t *s) { }                             /* bytes left as given */
int RALLATO_AuditEncrypt(uint8_t *line, uint32_t size) { return 0; }

/* ---- RallatoDb32.dll ---- */
uint16_t DDB_StartSession(int flag) { return 1; }
int DDB_EndSession(uint16_t session) { return 0; }

/* ---- RallatoUtils_Dll.dll ---- */
void DTXUTIL_CreateRecallDisplay(void *parent, int guarId, void *callback) { }

/* ---- PatAlert.Dll ---- */
int PATALERT_PopUpPatientAlerts(void *hwnd, int patId, int64_t displayArea) { return 0; } /* no alert shown */

/* ---- Referral.dll ---- */
int REFERRAL_RefFind(void *hwnd, char *name, uint8_t refType, int16_t findType, int16_t minLen) { return 0; } /* none chosen */
int SetRelatedReferralDialog(int patId, uint8_t *refType, int32_t *refId, uint8_t *refIdType,
                             char *refIdNumber, char *refProvText) { return 0; } /* dialog cancelled */

/* ---- user32.dll (only these entries are mapped) ---- */
void *GetActiveWindow(void) { return NULL; }
void *GetForegroundWindow(void) { return NULL; }
int SetForegroundWindow(void *hwnd) { return 1; }
int IsIconic(void *hwnd) { return 0; }
int ShowWindow(void *hwnd, int cmd) { return 0; }
int ReleaseCapture(void) { return 0; }
intptr_t SendMessage(void *hwnd, unsigned msg, intptr_t wparam, intptr_t lparam) { return 0; }
void *GetLastActivePopup(void *hwnd) { return hwnd; }

/* DDE: string handles index a small table; data handles hold a copy of the data. */
#define MAX_HSZ 64
static char *hsz_table[MAX_HSZ];
int DdeInitialize(uint32_t *inst, void *callback, uint32_t cmd, uint32_t res) { *inst = 1; return 0; }
int DdeUninitialize(uint32_t inst) { return 1; }
void *DdeNameService(uint32_t inst, void *hsz1, void *hsz2, uint32_t cmd) { return (void *)1; }
void *DdeCreateStringHandle(uint32_t inst, const char *s, int codePage)
{
    for (intptr_t i = 0; i < MAX_HSZ; i++)
        if (!hsz_table[i]) { hsz_table[i] = strdup(s); return (void *)(i + 1); }
    return NULL;
}
int DdeFreeStringHandle(uint32_t inst, void *hsz)
{
    intptr_t i = (intptr_t)hsz - 1;
    if (i < 0 || i >= MAX_HSZ || !hsz_table[i]) return 0;
    free(hsz_table[i]);
    hsz_table[i] = NULL;
    return 1;
}
int DdeQueryString(uint32_t inst, void *hsz, char *buf, uint32_t max, int codePage)
{
    intptr_t i = (intptr_t)hsz - 1;
    const char *s = (i >= 0 && i < MAX_HSZ && hsz_table[i]) ? hsz_table[i] : "";
    if (buf && max > 0) { strncpy(buf, s, max - 1); buf[max - 1] = 0; }
    return (int)strlen(s);
}
void *DdeCreateDataHandle(uint32_t inst, const uint8_t *src, uint32_t cb, uint32_t off, void *hszItem,
                          uint32_t fmt, uint32_t cmd)
{
    uint8_t *data = calloc(off + cb + 1, 1);
    if (data && src) memcpy(data + off, src, cb);
    return data;
}

/* RALLATO_GetPrivateProfileString (Rallato32): the value of the suite's settings group (PELNERO:
   Software\Pelnero Dental Systems, Inc.\Pelnero\<section>), where Rallato.Shared.Nondb's RegFuncs
   keeps it: the user's hive, then the machine's. Under Mono these are its file registry, one
   values.xml a key. A value that is not set gives the default. */
static int registry_value(const char *root, const char *group, const char *section, const char *key, char *out, int size)
{
    char path[1024], name[256], *xml, *p, *q;
    long len;
    FILE *f;
    int n = 0, found = 0;
    snprintf(path, sizeof path, "%s/software/pelnero dental systems, inc./%s/%s/values.xml", root, group, section);
    for (p = path + strlen(root); *p; p++) *p = (char)tolower((unsigned char)*p); /* Mono keeps key names in lower case */
    if (!(f = fopen(path, "rb"))) return -1;
    fseek(f, 0, SEEK_END); len = ftell(f); rewind(f);
    xml = calloc(len + 1, 1);
    if (xml && fread(xml, 1, len, f) != (size_t)len) len = 0;
    fclose(f);
    if (!xml) return -1;
    xml[len] = 0;
    for (p = xml; !found && (p = strstr(p, "<value ")); p++) {
        char *a = strstr(p, "name=\""), *e = strchr(p, '>');
        if (!a || !e || a > e || !(q = strchr(a + 6, '"')) || q - a - 6 >= (long)sizeof name) continue;
        memcpy(name, a + 6, q - a - 6); name[q - a - 6] = 0;
        if (strcasecmp(name, key)) continue;
        found = 1;
        if (e[-1] == '/') break;                                               /* <value .../> holds an empty value */
        for (q = e + 1; *q && strncmp(q, "</value>", 8) && n < size - 1; q++) { /* unescape the XML text */
            static const char *ent[][2] = {{"&lt;", "<"}, {"&gt;", ">"}, {"&amp;", "&"}, {"&quot;", "\""}, {"&apos;", "'"}};
            char c = *q;
            for (size_t i = 0; i < sizeof ent / sizeof ent[0]; i++)
                if (!strncmp(q, ent[i][0], strlen(ent[i][0]))) { c = ent[i][1][0]; q += strlen(ent[i][0]) - 1; break; }
            out[n++] = c;
        }
    }
    free(xml);
    if (found) out[n] = 0;
    return found ? n : -1;
}

int RALLATO_GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, int size, const char *group)
{
    char user[512], machine[512];
    const char *home = getenv("HOME"), *store = getenv("MONO_REGISTRY_PATH");
    int n = def ? (int)strlen(def) : 0;
    if (size <= 0) return 0;
    snprintf(user, sizeof user, "%s/.mono/registry/CurrentUser", home ? home : "");
    snprintf(machine, sizeof machine, "%s/LocalMachine", store ? store : "/etc/mono/registry");
    if (section && key && group) {
        int got = registry_value(user, group, section, key, out, size);
        if (got < 0) got = registry_value(machine, group, section, key, out, size);
        if (got >= 0) return got;
    }
    if (n > size - 1) n = size - 1;
    if (n) memcpy(out, def, n);
    out[n] = 0;
    return n;
}

/* RALLATO_GetStationID (Rallato32): this workstation's station number, the setting General\StationID of the
   suite's settings (as above); 1 while it is not set. Every station id type answers the same number. */
uint8_t RALLATO_GetStationID(int type)
{
    char value[16];
    long n;
    (void)type;
    RALLATO_GetPrivateProfileString("General", "StationID", "1", value, sizeof value, "PELNERO");
    n = strtol(value, NULL, 10);
    return (uint8_t)(n > 0 && n < 256 ? n : 1);
}

/* Learn (training) edition: no learn edition key or serial number is installed here, so both answer 0. */
int RALLATO_IsLearnEditionKey(void *hwnd) { return 0; }
int RALLATO_IsLearnEditionSn(void *hwnd) { return 0; }

/* ValtaNix.dll (005 PelneroDAL): the practice database's data source, whose user and password the
   DSN holds; no connection encryption, so NetWrapper.dll is never called. */
int VALTANIX_EncryptionRequired(void) { return 0; }
int VALTANIX_RegisterUser(const char *keyFilePath) { (void)keyFilePath; return 0; }
void VALTANIX_GetConnectionString(const char *user, const char *pwd, char *out, int size)
{
    (void)user; (void)pwd;
    if (size > 0) { strncpy(out, "DSN=c-treeACE ODBC Driver", size - 1); out[size - 1] = 0; }
}
