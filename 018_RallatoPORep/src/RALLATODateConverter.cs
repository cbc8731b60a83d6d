/*
 * Converts between DateTime and an integer day count in both directions, using a calendar whose
 * year starts in March so that February falls at the end of the count. ToRallatoDate adds
 * whole-year and whole-month day totals built from the fixed-point integer constants below, and
 * ToDateTime divides the same constants back out to recover the year, month and day.
 */
using System;

namespace Rallato.PORep
{
    public static class RALLATODateConverter
    {
        static int[] dpm = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        const int RALLATO_BASE = 621049;
        const int DPYR = 36525;
        const int DPMN = 306;
        const int YRADJ = 100;
        const int MNADJ = 10;

        public static int ToRallatoDate(this DateTime dtDate)
        {
            int mns = dtDate.Month;
            int dys;
            int yrs = dtDate.Year;
            dys = dtDate.Day;
            // January and February count as months 14 and 15 of the prior year, and March to
            // December as 4 to 13. E.g. 1 March 2000 gives 730500 + 122 + 1 - 621049 = 109574.
            if (dtDate.Month < 3)
            {
                yrs--;
                mns = mns + 13;
            }
            else
            {
                mns++;
            }
            int yr = (DPYR * yrs) / YRADJ;
            int mn;
            int mon = (DPMN * mns) / MNADJ;

            mn = yr + mon + dys - RALLATO_BASE;
            if (mn < 0) { mn = 0; }
            return mn;
        }

        public static DateTime ToDateTime(int dtxdate)
        {
            int x = dtxdate + RALLATO_BASE;
            int yrs = (x * YRADJ) / DPYR;
            x = x - (DPYR * yrs) / YRADJ;
            int mns = (x * MNADJ) / DPMN;

            int dys;
            if (mns < 4)
            {
                x = dtxdate + RALLATO_BASE - (DPYR * (yrs - 1)) / YRADJ;
                mns = (x * MNADJ) / DPMN;
                dys = x - (DPMN * mns) / MNADJ;
                mns -= 13;
            }
            else
            {
                dys = x - (DPMN * mns) / MNADJ;
                mns--;
            }

            if(mns < 1)
            {
                mns += 12;
                yrs--;
            }

            if (dys == 0)
            {
                mns--;
                dys = dpm[mns - 1];
            }
            DateTime retVal = new DateTime(yrs, mns, dys);
            return retVal;
        }
    }
}
