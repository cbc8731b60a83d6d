/* Stand-in for RallatoUtils_Dll's DTXUTIL_GetPAData (018's PmtAgreeRecord: the standing of a payment agreement, which
   the payment window, the agreement window, 118's list and late charges read). It answers from the practice database
   (practice_db.c): the agreement's terms (admin.pmtagree), the guarantor's payments applied to the agreement from the
   agreement date through the given date (admin.payment_view) and the guarantor's finance and late charges
   of the same dates (admin.fullproclog classes 4 and 8), and works the standing out as 018's managed PmtAgreeRecord.PaymentInfo does.
   Amounts in cents, dates as day numbers (018's RALLATODateConverter). Answers 1, or 0 for an unknown agreement. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef void (*PracticeRow)(void *ctx, int columns, char **values);
long practice_query(const char *sql, const int32_t *params, int count, PracticeRow row, void *ctx);

#pragma pack(push, 1)
typedef struct {                /* PmtAgreeRecord.PaymentAgreementInfo */
    int32_t NextPmtDate, RemainingBal, AmtPastDue, AmtDue, RemainingPmts;
    uint8_t MissedPmts;
    int32_t LastPmtDate, LastPmtAmt;
} PAInfo;
#pragma pack(pop)

enum { MONTHLY, SEMIMONTHLY, BIWEEKLY, WEEKLY };  /* EPaymentAgreementInterval */

/* Dates as yyyymmdd. */
static int leap(int y) { return (y % 4 == 0 && y % 100 != 0) || y % 400 == 0; }
static int days_in_month(int y, int m) { static const int d[] = {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31}; return d[m - 1] + (m == 2 && leap(y)); }
static int ymd(int y, int m, int d) { return y * 10000 + m * 100 + d; }
static long day_count(int date)   /* days since 1970-01-01 */
{
    int y = date / 10000, m = date / 100 % 100, d = date % 100;
    y -= m <= 2;
    long era = (y >= 0 ? y : y - 399) / 400, yoe = y - era * 400;
    long doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
    return era * 146097 + yoe * 365 + yoe / 4 - yoe / 100 + doy - 719468;
}
static int add_days(int date, int n)
{
    long z = day_count(date) + n + 719468, era = (z >= 0 ? z : z - 146096) / 146097, doe = z - era * 146097;
    long yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365, doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
    long mp = (5 * doy + 2) / 153, d = doy - (153 * mp + 2) / 5 + 1, m = mp < 10 ? mp + 3 : mp - 9;
    return ymd((int)(yoe + era * 400 + (m <= 2)), (int)m, (int)d);
}
/* RALLATODateConverter.ToRallatoDate / ToDateTime */
static int to_rallato(int date)
{
    int y = date / 10000, m = date / 100 % 100, d = date % 100;
    if (m < 3) { y--; m += 13; } else m++;
    int n = (36525 * y) / 100 + (306 * m) / 10 + d - 621049;
    return n < 0 ? 0 : n;
}
static int from_rallato(int n)
{
    static const int dpm[] = {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
    int x = n + 621049, y = (x * 100) / 36525, m, d;
    x -= (36525 * y) / 100;
    m = (x * 10) / 306;
    if (m < 4) {
        x = n + 621049 - (36525 * (y - 1)) / 100;
        m = (x * 10) / 306;
        d = x - (306 * m) / 10;
        m -= 13;
    } else {
        d = x - (306 * m) / 10;
        m--;
    }
    if (m < 1) { m += 12; y--; }
    if (d == 0) { m--; d = dpm[m - 1]; }
    return ymd(y, m, d);
}

typedef struct {
    int found, padate, first, interval, count;
    long long balance, pmt, paid, lastAmt, fc, lc;  /* cents */
    double fcRate;                                   /* percent times 1000 */
    int lastDate;
} Agreement;

/* PmtAgreeRecord.CalcInterest: a month's interest, rounded to the cent, halves to even (decimal.Round). */
static long long interest(long long balance, double fc)
{
    double x = balance * fc / 12000.0;
    long long n = (long long)x;
    double rest = x - n;
    return n + (rest > 0.5 || (rest == 0.5 && (n & 1)));
}

/* The semimonthly pair of days, as the schedule takes them from the first payment day. */
static void semimonthly_days(int firstDay, int *early, int *late)
{
    if (firstDay > 15) { *late = firstDay; *early = firstDay - 15; }
    else { *early = firstDay; *late = firstDay + 15; }
}

/* PmtAgreeRecord.GetNextPmtDates with no end date and one date wanted: the count of scheduled dates before
   begin; *next gets the first scheduled date from begin on. */
static int next_pmt_dates(const Agreement *a, int begin, int *next)
{
    int before = 0, date = a->first, early = date % 100, late = 0;
    if (a->interval == SEMIMONTHLY) { semimonthly_days(date % 100, &early, &late); if (early > 15) early = 15; }
    while (date < begin) {
        before++;
        int y = date / 10000, m = date / 100 % 100, d = date % 100;
        switch (a->interval) {
        case MONTHLY:
            if (++m > 12) { m = 1; y++; }
            date = ymd(y, m, early <= days_in_month(y, m) ? early : days_in_month(y, m));
            break;
        case SEMIMONTHLY:
            if (d <= 15) date = ymd(y, m, late > days_in_month(y, m) ? days_in_month(y, m) : late);
            else { if (++m > 12) { m = 1; y++; } date = ymd(y, m, early); }
            break;
        case BIWEEKLY: date = add_days(date, 14); break;
        case WEEKLY: date = add_days(date, 7); break;
        default: return 0;
        }
    }
    *next = date;
    return before;
}

/* One step of the amortization schedule (PmtAgreeRecord.CalcPmtCount and GetLastPmt): moves *due to the next
   payment date and answers the interest charged at this one; always is GetLastPmt's first step. */
static long long schedule_step(const Agreement *a, long long balance, int *due, int early, int late, int always)
{
    int y = *due / 10000, m = *due / 100 % 100, d = *due % 100;
    long long charged = 0;
    switch (a->interval) {
    case MONTHLY: charged = interest(balance, a->fcRate); break;
    case SEMIMONTHLY:
        if (always) charged = interest(balance, a->fcRate);
        if (d > 15) { if (++m > 12) { m = 1; y++; } *due = ymd(y, m, early); }
        else {
            if (!always) charged = interest(balance, a->fcRate);
            *due = ymd(y, m, late > days_in_month(y, m) ? days_in_month(y, m) : late);
        }
        break;
    case BIWEEKLY: if (always || d <= 14) charged = interest(balance, a->fcRate); *due = add_days(*due, 14); break;
    case WEEKLY: if (always || d <= 7) charged = interest(balance, a->fcRate); *due = add_days(*due, 7); break;
    }
    return charged;
}

/* PmtAgreeRecord.CalcPmtCount: how many payments clear the balance (INT32_MAX when it is never cleared). */
static int32_t calc_pmt_count(const Agreement *a, long long balance)
{
    int early = 0, late = 0, due = a->first, n = 0;
    long long orig = balance;
    if (balance == 0 || a->pmt == 0) return 0;
    if ((double)balance / a->pmt > 400) return INT32_MAX;
    if (a->interval == SEMIMONTHLY) semimonthly_days(a->first % 100, &early, &late);
    while (balance > 0) {
        balance += schedule_step(a, balance, &due, early, late, 0) - a->pmt;
        if (++n > 5 && orig <= balance) return INT32_MAX;
    }
    return n;
}

/* PmtAgreeRecord.GetLastPmt: the balance with its interest owed at payment number *last (0 when the balance is
   cleared before it, *last then being the payments made). */
static long long last_pmt(const Agreement *a, long long balance, int first, int *last)
{
    int early = 1, late = 1, due = first, n = 0;
    if (a->interval == SEMIMONTHLY) semimonthly_days(first % 100, &early, &late);
    for (int always = 1; balance > 0; always = 0) {
        long long charged = schedule_step(a, balance, &due, early, late, always);
        if (++n == *last) return balance + charged;
        balance += charged - a->pmt;
    }
    *last = n;
    return 0;
}

static long long cents(const char *s) { double d = strtod(s, NULL) * 100; return (long long)(d < 0 ? d - 0.5 : d + 0.5); }

static void agreement_row(void *ctx, int columns, char **v)
{
    Agreement *a = ctx;
    if (columns < 12) return;
    a->found = 1;
    a->padate = atoi(v[0]); a->first = atoi(v[1]); a->interval = atoi(v[2]); a->count = atoi(v[3]);
    a->balance = cents(v[4]); a->pmt = cents(v[5]); a->fcRate = strtod(v[6], NULL);
    a->paid = cents(v[7]); a->lastDate = atoi(v[8]); a->lastAmt = cents(v[9]); a->fc = cents(v[10]); a->lc = cents(v[11]);
}

/* The payments that PaymentInfo counts: dated from the agreement's date through the date asked about; the latest
   of them, the first read (the lowest id) among those of its date. */
#define PAID_IN " AND p.paymentdate >= a.agreementdate AND p.paymentdate <= to_date(CAST(? AS varchar), 'YYYYMMDD')"
#define LAST " ORDER BY p.paymentdate DESC, p.paymentid LIMIT 1"
/* The finance and late charges that it counts: those of the same dates. */
#define CHARGED_IN " AND c.procdate >= a.agreementdate AND c.procdate <= to_date(CAST(? AS varchar), 'YYYYMMDD')"

int DTXUTIL_GetPAData(int paId, int asOfDate, PAInfo *data)
{
    static const char *sql =
        "SELECT to_char(a.agreementdate, 'YYYYMMDD'), to_char(a.firstpaymentdate, 'YYYYMMDD'), a.interval, a.paymentcount,"
        " a.pabalance, a.paymentamt, a.financecharge,"
        " (SELECT SUM(abs(p.amt)) FROM admin.payment_view p WHERE p.guarid = a.guarid AND p.appliedtopa" PAID_IN "),"
        " (SELECT to_char(p.paymentdate, 'YYYYMMDD') FROM admin.payment_view p WHERE p.guarid = a.guarid AND p.appliedtopa" PAID_IN LAST "),"
        " (SELECT p.amt FROM admin.payment_view p WHERE p.guarid = a.guarid AND p.appliedtopa" PAID_IN LAST "),"
        " (SELECT SUM(abs(c.amt)) FROM admin.fullproclog c WHERE c.patid = a.guarid AND c.proclogclass = 4" CHARGED_IN "),"
        " (SELECT SUM(abs(c.amt)) FROM admin.fullproclog c WHERE c.patid = a.guarid AND c.proclogclass = 8" CHARGED_IN ")"
        " FROM admin.pmtagree a WHERE a.agreementid = ?";
    Agreement a = {0};
    int asOf = from_rallato(asOfDate), next;
    int32_t params[] = { asOf, asOf, asOf, asOf, asOf, paId };
    memset(data, 0, sizeof *data);
    if (practice_query(sql, params, 6, agreement_row, &a) <= 0 || !a.found) return 0;

    /* GetPAPmtInfo */
    long long owed = 0, amtDue = 0, remaining = a.balance - (a.paid - a.fc - a.lc);
    int32_t remainingPmts = 0;
    int missed = 0;
    if (remaining < 0) remaining = 0;
    data->LastPmtAmt = (int32_t)a.lastAmt;
    data->LastPmtDate = a.lastDate ? to_rallato(a.lastDate) : 0;
    if (remaining > 0) {
        next = a.first;
        int due = next_pmt_dates(&a, asOf, &next);
        if (due > a.count) due = a.count;
        remainingPmts = calc_pmt_count(&a, remaining);
        owed = due * a.pmt - a.paid + a.lc;
        if (due == a.count - 1) {
            int last = due + 1;
            amtDue = owed + last_pmt(&a, a.balance, a.first, &last);
        } else if (due >= a.count) {
            int last = due;
            amtDue = owed - a.pmt + last_pmt(&a, a.balance, a.first, &last);
            owed = amtDue;
        } else {
            amtDue = owed + a.pmt;
        }
        if (owed > 0 && a.pmt != 0) missed = (int)(owed / a.pmt) + (owed % a.pmt != 0);
        data->NextPmtDate = to_rallato(next);
    }
    data->RemainingBal = (int32_t)remaining;
    data->AmtPastDue = (int32_t)(owed < 0 ? 0 : owed);
    data->AmtDue = (int32_t)(amtDue < 0 ? 0 : amtDue);
    data->RemainingPmts = remainingPmts;
    data->MissedPmts = (uint8_t)missed;
    return 1;
}
