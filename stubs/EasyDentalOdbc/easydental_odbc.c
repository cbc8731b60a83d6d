/* Stand-in for Easy Dental's ODBC driver, which 045 (BRIVINO.ePrescribe.Data.EasyDental) opens through its connection
 * string: Debian's psqlODBC, on the practice database stand-in, reading the statements in the driver's wire format.
 * 045's TableDAL.Encrypt sends each statement as one key character (below a space), then the statement's first four
 * characters XOR-ed with that key, then the rest as written. This library restores those four characters, drops the
 * key and hands the statement on to psqlODBC (a statement without a key goes on as it is); every other ODBC function
 * is psqlODBC's own, reached through this library as its dependency. db/setup.sh builds it, registers it as the driver
 * "Easy Dental ODBC Driver" and adds the data source "Easy Dental" (schema easydental, db/easydental-schema.sql). */
#include <dlfcn.h>
#include <stdlib.h>

typedef short SQLRETURN;
typedef int SQLINTEGER;
typedef unsigned char SQLCHAR;
typedef unsigned short SQLWCHAR;
#define SQL_NTS (-3)

/* The statement as the driver reads it back, or NULL when it carries no key; *len becomes its length. */
#define PLAIN_TEXT(T)                                                               \
    static T *plain_##T(const T *text, SQLINTEGER *len)                           \
    {                                                                              \
        SQLINTEGER n = *len, i;                                                    \
        if (n == SQL_NTS)                                                          \
            for (n = 0; text[n]; n++) ;                                            \
        if (n < 6 || text[0] >= ' ')                                               \
            return NULL;                                                           \
        T *plain = malloc(n * sizeof(T));                                          \
        for (i = 1; i < n; i++)                                                    \
            plain[i - 1] = i <= 4 ? text[i] ^ text[0] : text[i];                   \
        plain[n - 1] = 0;                                                          \
        *len = n - 1;                                                              \
        return plain;                                                              \
    }
PLAIN_TEXT(SQLCHAR)
PLAIN_TEXT(SQLWCHAR)

/* SQLExecDirect[W] and SQLPrepare[W]: the statement read back, then psqlODBC's function of that name. */
#define TAKES_STATEMENT(name, T)                                                   \
    SQLRETURN name(void *statement, T *text, SQLINTEGER len)                       \
    {                                                                              \
        static SQLRETURN (*psqlodbc)(void *, T *, SQLINTEGER);                     \
        if (!psqlodbc)                                                             \
            psqlodbc = (SQLRETURN (*)(void *, T *, SQLINTEGER))dlsym(dlopen("psqlodbcw.so", RTLD_LAZY), #name); \
        T *plain = plain_##T(text, &len);                                          \
        SQLRETURN ret = psqlodbc(statement, plain ? plain : text, len);            \
        free(plain);                                                               \
        return ret;                                                                \
    }
TAKES_STATEMENT(SQLExecDirect, SQLCHAR)
TAKES_STATEMENT(SQLExecDirectW, SQLWCHAR)
TAKES_STATEMENT(SQLPrepare, SQLCHAR)
TAKES_STATEMENT(SQLPrepareW, SQLWCHAR)
