/* Stand-ins for what 086's server window asks the database server's native core (dtxhelp.dll, Rallato32.dll):
   answered from the practice database (practice_db.c). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef void (*PracticeRow)(void *ctx, int columns, char **values);
long practice_query(const char *sql, const int32_t *params, int count, PracticeRow row, void *ctx);

static void first_value(void *ctx, int columns, char **values)
{
    char *out = ctx;
    if (columns > 0 && !out[0]) { strncpy(out, values[0], 31); out[31] = 0; }
}

/* ---- dtxhelp.dll ---- */
/* RallatoHelp_GetInfo: 1 the database's data version (the option General\Data_Version, as 086's window shows it),
   11 the database's administrator (the user that the suite's data source connects as); "" for others or when
   the database cannot be reached. At most 31 characters, the least of the window's buffers. */
void RallatoHelp_GetInfo(int infoId, char *info)
{
    char value[32] = "";
    if (infoId == 1)
        practice_query("SELECT optionvalue FROM admin.options WHERE optionsection = 'General' AND optionkey = 'Data_Version'",
                       NULL, 0, first_value, value);
    else if (infoId == 11)
        practice_query("SELECT session_user", NULL, 0, first_value, value);
    strcpy(info, value);
}

/* ---- Rallato32.dll ---- */
#pragma pack(push, 8)
typedef struct {                /* 086's ActiveClientsService.AppInfo */
    int32_t TaskId;
    char ConnectedComputerIpAddress[50], ConnectedComputerName[200], ConnectedApplication[50];
} AppInfo;
#pragma pack(pop)

typedef struct { AppInfo *list; int count; } Connections;

static void copy_text(char *to, const char *from, size_t size) { strncpy(to, from, size - 1); to[size - 1] = 0; }

static void connection_row(void *ctx, int columns, char **v)
{
    Connections *c = ctx;
    AppInfo *grown = columns < 4 ? NULL : realloc(c->list, (c->count + 1) * sizeof *grown);
    if (!grown) return;
    c->list = grown;
    AppInfo *a = memset(&grown[c->count++], 0, sizeof *grown);
    a->TaskId = atoi(v[0]);
    copy_text(a->ConnectedComputerIpAddress, v[1], sizeof a->ConnectedComputerIpAddress);
    copy_text(a->ConnectedComputerName, v[2], sizeof a->ConnectedComputerName);
    copy_text(a->ConnectedApplication, v[3], sizeof a->ConnectedApplication);
}

/* Rallato32GetOpenConnectionsList: the open client connections to the practice database (PostgreSQL's
   pg_stat_activity, this call's own left out), in the order they were opened: server process id, client address,
   client host name (its address when the server does not resolve names), application name. The array is the
   caller's to free (malloc). Answers 0, or E_FAIL when the database cannot be reached. */
int Rallato32GetOpenConnectionsList(AppInfo **list, int *size)
{
    Connections c = { malloc(sizeof(AppInfo)), 0 };
    long rows = practice_query(
        "SELECT pid, COALESCE(host(client_addr), 'local'), COALESCE(client_hostname, host(client_addr), 'local'), application_name"
        " FROM pg_stat_activity WHERE datname = current_database() AND backend_type = 'client backend' AND pid <> pg_backend_pid()"
        " ORDER BY backend_start", NULL, 0, connection_row, &c);
    if (rows < 0 || !c.list) {
        free(c.list);
        *list = NULL;
        *size = 0;
        return (int)0x80004005;
    }
    *list = c.list;
    *size = c.count;
    return 0;
}
