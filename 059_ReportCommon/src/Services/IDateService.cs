/*
 * Supplies today's date and month names; a single month name is looked up by byte number.
 */
using System;
using System.Collections.Generic;


namespace Report.Common.Services
{
    public interface IDateService
    {
        DateTime GetToday();

        IEnumerable<string> GetMonthNames();

        string GetMonthName(byte monthNumber);
    }
}
