/* The practice database for the native stand-ins that change it (RallatoUtils_Dll's DTXUTILS_DeletePayment,
   TotalsRecalc.DLL): the suite's data source "DSN=c-treeACE ODBC Driver" (as VALTANIX_GetConnectionString
   answers), through unixODBC, loaded when first needed so that the library builds without its headers.
   practice_exec runs one statement with integer parameters and answers the rows it changed, or -1;
   practice_query runs one with integer parameters and hands each row that it answers to row (its columns as
   text, NULL as ""), and answers the count of rows, or -1. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>

typedef short (*AllocHandle)(short, void *, void **);
typedef short (*SetEnvAttr)(void *, int, void *, int);
typedef short (*DriverConnect)(void *, void *, const char *, short, char *, short, short *, unsigned short);
typedef short (*Prepare)(void *, const char *, int);
typedef short (*BindParameter)(void *, unsigned short, short, short, short, unsigned long, short, void *, long, long *);
typedef short (*Execute)(void *);
typedef short (*RowCount)(void *, long *);
typedef short (*FreeHandle)(short, void *);
typedef short (*Disconnect)(void *);
typedef short (*NumResultCols)(void *, short *);
typedef short (*Fetch)(void *);
typedef short (*GetData)(void *, unsigned short, short, void *, long, long *);
typedef void (*PracticeRow)(void *ctx, int columns, char **values);

#define OK(r) ((r) == 0 || (r) == 1)

long practice_query(const char *sql, const int32_t *params, int count, PracticeRow row, void *ctx)
{
    static void *lib;
    void *env = NULL, *dbc = NULL, *stmt = NULL;
    long rows = -1;
    if (!lib && !(lib = dlopen("libodbc.so.2", RTLD_NOW)) && !(lib = dlopen("libodbc.so", RTLD_NOW))) return -1;
    AllocHandle alloc = (AllocHandle)dlsym(lib, "SQLAllocHandle");
    SetEnvAttr setEnv = (SetEnvAttr)dlsym(lib, "SQLSetEnvAttr");
    DriverConnect connect = (DriverConnect)dlsym(lib, "SQLDriverConnect");
    Prepare prepare = (Prepare)dlsym(lib, "SQLPrepare");
    BindParameter bind = (BindParameter)dlsym(lib, "SQLBindParameter");
    Execute execute = (Execute)dlsym(lib, "SQLExecute");
    RowCount rowCount = (RowCount)dlsym(lib, "SQLRowCount");
    FreeHandle freeHandle = (FreeHandle)dlsym(lib, "SQLFreeHandle");
    Disconnect disconnect = (Disconnect)dlsym(lib, "SQLDisconnect");
    NumResultCols numCols = (NumResultCols)dlsym(lib, "SQLNumResultCols");
    Fetch fetch = (Fetch)dlsym(lib, "SQLFetch");
    GetData getData = (GetData)dlsym(lib, "SQLGetData");
    if (!alloc || !setEnv || !connect || !prepare || !bind || !execute || !rowCount || !freeHandle || !disconnect
        || !numCols || !fetch || !getData) return -1;
    /* handle types: 1 environment, 2 connection, 3 statement; 200 SQL_ATTR_ODBC_VERSION = 3; -3 SQL_NTS */
    if (OK(alloc(1, NULL, &env)) && OK(setEnv(env, 200, (void *)3, 0)) && OK(alloc(2, env, &dbc))) {
        if (OK(connect(dbc, NULL, "DSN=c-treeACE ODBC Driver", -3, NULL, 0, NULL, 0))) {
            if (OK(alloc(3, dbc, &stmt)) && OK(prepare(stmt, sql, -3))) {
                int bound = 1;
                for (int i = 0; i < count && bound; i++) /* input (1), C long (-16), SQL integer (4) */
                    bound = OK(bind(stmt, (unsigned short)(i + 1), 1, -16, 4, 0, 0, (void *)&params[i], 0, NULL));
                short cols = 0;
                if (!bound || !OK(execute(stmt))) rows = -1;
                else if (!row) { if (!OK(rowCount(stmt, &rows))) rows = -1; }
                else if (OK(numCols(stmt, &cols)) && cols > 0 && cols <= 16) {
                    char text[16][256], *values[16];
                    for (rows = 0; OK(fetch(stmt)); rows++) {
                        for (int c = 0; c < cols; c++) { /* C char (1); NULL (-1) as "" */
                            long len = 0;
                            values[c] = text[c];
                            if (!OK(getData(stmt, (unsigned short)(c + 1), 1, text[c], sizeof text[c], &len)) || len < 0) text[c][0] = 0;
                        }
                        row(ctx, cols, values);
                    }
                }
            }
            if (stmt) freeHandle(3, stmt);
            disconnect(dbc);
        }
        freeHandle(2, dbc);
    }
    if (env) freeHandle(1, env);
    return rows;
}

long practice_exec(const char *sql, const int32_t *params, int count)
{
    return practice_query(sql, params, count, NULL, NULL);
}

/* For a stand-in that keeps its connection across calls (FDDUtils.dll's transactions, fdd_conv.c): unixODBC's
   function of that name, and a connection to the same data source (environment and connection handles), 1 when made. */
void *practice_odbc(const char *name)
{
    static void *lib;
    if (!lib && !(lib = dlopen("libodbc.so.2", RTLD_NOW)) && !(lib = dlopen("libodbc.so", RTLD_NOW))) return NULL;
    return dlsym(lib, name);
}

int practice_connect(void **env, void **dbc)
{
    AllocHandle alloc = (AllocHandle)practice_odbc("SQLAllocHandle");
    SetEnvAttr setEnv = (SetEnvAttr)practice_odbc("SQLSetEnvAttr");
    DriverConnect connect = (DriverConnect)practice_odbc("SQLDriverConnect");
    FreeHandle freeHandle = (FreeHandle)practice_odbc("SQLFreeHandle");
    *env = *dbc = NULL;
    if (!alloc || !setEnv || !connect || !freeHandle) return 0;
    if (OK(alloc(1, NULL, env)) && OK(setEnv(*env, 200, (void *)3, 0)) && OK(alloc(2, *env, dbc))
        && OK(connect(*dbc, NULL, "DSN=c-treeACE ODBC Driver", -3, NULL, 0, NULL, 0))) return 1;
    if (*dbc) freeHandle(2, *dbc);
    if (*env) freeHandle(1, *env);
    *env = *dbc = NULL;
    return 0;
}

/* ---- RallatoUtils_Dll.dll ---- */
/* A payment's delete (018's PaymentEntryUpdate, for 066, 155, 173): the payment is a row of the procedure log
   (admin.payment_view: class 1, chart status 90), which goes; answers 1 when it went, 0 when there was none. */
int DTXUTILS_DeletePayment(int paymentId)
{
    int32_t id = paymentId;
    long rows = practice_exec("DELETE FROM admin.fullproclog WHERE procid = ? AND proclogclass = 1 AND chartstatus = 90", &id, 1);
    return rows > 0 ? 1 : 0;
}
