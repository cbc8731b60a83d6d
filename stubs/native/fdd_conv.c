/* Stand-in for FDDUtils.dll's SQL functions as 128's FddUtilsHelper binds them (by their stdcall names,
   "_FDD_Conv_StartTransaction@12" and so on, which kernel32_library.c's GetProcAddress finds here): a transaction
   on the practice database (practice_db.c's data source, through the c-tree dialect proxy), in which the SQL it
   is given runs as it is, and cursors over a select's rows. As c-tree does, a statement that fails leaves the
   transaction open with what ran before it (a savepoint per statement), so the caller's update after a refused
   insert still runs. Texts are ANSI; errors go to the caller's buffer. FddUtilsHelper reaches this only from a
   folder where FddUtils.dll, ctsqlapi.dll and mtclient.dll pass its Authenticode check, which stays in force. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *practice_odbc(const char *name);
int practice_connect(void **env, void **dbc);

typedef short (*FreeHandle)(short, void *);
typedef short (*AllocHandle)(short, void *, void **);
typedef short (*SetConnectAttr)(void *, int, void *, int);
typedef short (*ExecDirect)(void *, const char *, int);
typedef short (*EndTran)(short, void *, short);
typedef short (*Fetch)(void *);
typedef short (*GetData)(void *, unsigned short, short, void *, long, long *);
typedef short (*GetDiagRec)(short, void *, short, char *, int *, char *, short, short *);
typedef short (*Disconnect)(void *);

#define OK(r) ((r) == 0 || (r) == 1)

typedef struct { void *env, *dbc; } FddConnection;
typedef struct { void *stmt; } FddCursor;

/* The driver's message for the handle (handle types: 2 connection, 3 statement), or the given text. */
static void error_text(short type, void *handle, const char *fallback, char *buf, int size)
{
    GetDiagRec diag = (GetDiagRec)practice_odbc("SQLGetDiagRec");
    char state[6];
    int native;
    short len;
    if (!buf || size <= 0) return;
    if (!handle || !diag || !OK(diag(type, handle, 1, state, &native, buf, (short)(size > 32767 ? 32767 : size), &len)))
        snprintf(buf, (size_t)size, "%s", fallback);
}

static void free_stmt(void *stmt)
{
    FreeHandle freeHandle = (FreeHandle)practice_odbc("SQLFreeHandle");
    if (stmt && freeHandle) freeHandle(3, stmt);
}

/* Runs one statement on the connection; answers its statement handle (rows still to fetch), or NULL with the error.
   A failed statement is undone alone: the transaction goes on, as on c-tree. */
static void *run(FddConnection *c, const char *sql, char *err, int size)
{
    AllocHandle alloc = (AllocHandle)practice_odbc("SQLAllocHandle");
    ExecDirect exec = (ExecDirect)practice_odbc("SQLExecDirect");
    void *stmt = NULL, *mark = NULL;
    if (!c || !sql || !alloc || !exec) { error_text(0, NULL, "No connection.", err, size); return NULL; }
    if (!OK(alloc(3, c->dbc, &mark)) || !OK(exec(mark, "SAVEPOINT fdd_statement", -3))) {
        error_text(3, mark, "The transaction is not open.", err, size);
        free_stmt(mark);
        return NULL;
    }
    if (OK(alloc(3, c->dbc, &stmt)) && OK(exec(stmt, sql, -3))) {
        exec(mark, "RELEASE SAVEPOINT fdd_statement", -3);
        free_stmt(mark);
        return stmt;
    }
    error_text(3, stmt, "The statement was not run.", err, size);
    free_stmt(stmt);
    exec(mark, "ROLLBACK TO SAVEPOINT fdd_statement", -3);
    free_stmt(mark);
    return NULL;
}

/* Ends the transaction (completion 0 commit, 1 rollback) and the connection with it. */
static int end(FddConnection *c, short completion, char *err, int size)
{
    EndTran endTran = (EndTran)practice_odbc("SQLEndTran");
    Disconnect disconnect = (Disconnect)practice_odbc("SQLDisconnect");
    FreeHandle freeHandle = (FreeHandle)practice_odbc("SQLFreeHandle");
    int ok;
    if (!c || !endTran || !disconnect || !freeHandle) { error_text(0, NULL, "No connection.", err, size); return 0; }
    ok = OK(endTran(2, c->dbc, completion));
    if (!ok) error_text(2, c->dbc, "The transaction did not end.", err, size);
    disconnect(c->dbc);
    freeHandle(2, c->dbc);
    freeHandle(1, c->env);
    free(c);
    return ok;
}

void *FDD_Conv_StartTransaction(const char *securityKey, char *err, int size)
{
    SetConnectAttr setAttr = (SetConnectAttr)practice_odbc("SQLSetConnectAttr");
    FddConnection *c = calloc(1, sizeof *c);
    (void)securityKey;
    if (!c || !setAttr || !practice_connect(&c->env, &c->dbc)) {
        error_text(0, NULL, "Unable to connect to the practice database.", err, size);
        free(c);
        return NULL;
    }
    setAttr(c->dbc, 102, (void *)0, 0);  /* SQL_ATTR_AUTOCOMMIT off: one transaction until commit or rollback */
    return c;
}

int FDD_Conv_ExecuteSQLCommand(FddConnection *c, const char *sql, char *err, int size)
{
    void *stmt = run(c, sql, err, size);
    free_stmt(stmt);
    return stmt != NULL;
}

/* A cursor on the select's first row, or NULL when it answers none (or fails). */
void *FDD_Conv_ExecuteSqlSelect(FddConnection *c, const char *sql, char *err, int size)
{
    Fetch fetch = (Fetch)practice_odbc("SQLFetch");
    FddCursor *cursor;
    void *stmt = run(c, sql, err, size);
    if (!stmt) return NULL;
    if (!fetch || !OK(fetch(stmt)) || !(cursor = malloc(sizeof *cursor))) {
        error_text(0, NULL, "No rows.", err, size);
        free_stmt(stmt);
        return NULL;
    }
    cursor->stmt = stmt;
    return cursor;
}

int FDD_Conv_NextResult(FddCursor *cursor)
{
    Fetch fetch = (Fetch)practice_odbc("SQLFetch");
    return cursor && fetch && OK(fetch(cursor->stmt));
}

/* The current row's column (from 0) as text; NULL reads as "". */
int FDD_Conv_ReadCursor_String(FddConnection *c, FddCursor *cursor, int column, char *buf, int bufSize, char *err, int errSize)
{
    GetData getData = (GetData)practice_odbc("SQLGetData");
    long len = 0;
    (void)c;
    if (!cursor || !getData || !buf || bufSize <= 0) { error_text(0, NULL, "No cursor.", err, errSize); return 0; }
    buf[0] = 0;
    if (!OK(getData(cursor->stmt, (unsigned short)(column + 1), 1, buf, bufSize, &len))) {  /* C char (1) */
        error_text(3, cursor->stmt, "The column was not read.", err, errSize);
        buf[0] = 0;
        return 0;
    }
    if (len < 0) buf[0] = 0;  /* SQL_NULL_DATA */
    return 1;
}

void FDD_Conv_CloseCursor(FddCursor *cursor)
{
    if (!cursor) return;
    free_stmt(cursor->stmt);
    free(cursor);
}

int FDD_Conv_CommitTransaction(FddConnection *c, char *err, int size) { return end(c, 0, err, size); }

void FDD_Conv_RollbackTransaction(FddConnection *c, char *err, int size) { end(c, 1, err, size); }
