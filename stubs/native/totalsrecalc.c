/* Stand-in for TotalsRecalc.DLL (262's "Recalculate Totals" task, TotalsRecalcManager): recomputes the month-to-date
   and year-to-date money of each provider's running totals (admin.totals, type 0, year 0, month 0) from the ledger
   rows of the practice database (practice_db.c), as 018's TotalsRecord adds each transaction to them: completed
   procedures are charges, payments (class 1) payments, finance charges (class 4) finance charges, of the procedure
   log; adjustments (admin.adjustment_view) above 0 charge adjustments, below 0 credit adjustments. The month and year
   are this machine's current ones. The aging bins, balances and patient counts are left as they are.
   Answers 1 when the totals were recomputed, 0 when the database could not be reached. */
#include <stdint.h>
#include <stdio.h>
#include <time.h>

long practice_exec(const char *sql, const int32_t *params, int count);

typedef void (*LifePulse)(void);
typedef void (*AddLogData)(int level, const char *detail); /* ELogLevel: 0 Error, 1 InfoDetail */

#define LOG_SUM(src, when) "COALESCE((SELECT SUM(amt) FROM " src " AND x.provid = t.provid AND " when "), 0)"
#define PROCS(cond) "admin.fullproclog x WHERE " cond
#define MTD(col) "EXTRACT(YEAR FROM x." col ") = ? AND EXTRACT(MONTH FROM x." col ") = ?"
#define YTD(col) "EXTRACT(YEAR FROM x." col ") = ?"

int TOTRECALC_Recalc(LifePulse ping, AddLogData log)
{
    static const char *sql =
        "UPDATE admin.totals t SET"
        " totalcharges = " LOG_SUM(PROCS("x.chartstatus = 102"), MTD("procdate")) ","
        " chargesytd = " LOG_SUM(PROCS("x.chartstatus = 102"), YTD("procdate")) ","
        " payments = " LOG_SUM(PROCS("x.proclogclass = 1 AND x.chartstatus = 90"), MTD("procdate")) ","
        " paymentsytd = " LOG_SUM(PROCS("x.proclogclass = 1 AND x.chartstatus = 90"), YTD("procdate")) ","
        " financecharges = " LOG_SUM(PROCS("x.proclogclass = 4 AND x.chartstatus = 90"), MTD("procdate")) ","
        " financechargeytd = " LOG_SUM(PROCS("x.proclogclass = 4 AND x.chartstatus = 90"), YTD("procdate")) ","
        " chargesadj = " LOG_SUM("admin.adjustment_view x WHERE x.amt > 0", MTD("adjustmentdate")) ","
        " chargesadjytd = " LOG_SUM("admin.adjustment_view x WHERE x.amt > 0", YTD("adjustmentdate")) ","
        " paymentsadj = " LOG_SUM("admin.adjustment_view x WHERE x.amt < 0", MTD("adjustmentdate")) ","
        " paymentsadjytd = " LOG_SUM("admin.adjustment_view x WHERE x.amt < 0", YTD("adjustmentdate"))
        " WHERE t.totalstype = 0 AND t.yr = 0 AND t.mon = 0";
    time_t now = time(NULL);
    struct tm today;
    char line[128];
    localtime_r(&now, &today);
    int32_t y = today.tm_year + 1900, m = today.tm_mon + 1;
    int32_t params[] = { y, m, y, y, m, y, y, m, y, y, m, y, y, m, y };
    if (ping) ping();
    long rows = practice_exec(sql, params, (int)(sizeof params / sizeof params[0]));
    if (ping) ping();
    if (rows < 0) {
        if (log) log(0, "Unable to recalculate the totals: the practice database could not be reached");
        return 0;
    }
    snprintf(line, sizeof line, "Recalculated the %02d/%d month and year to date totals of %ld provider(s)", (int)m, (int)y, rows);
    if (log) log(1, line);
    return 1;
}
