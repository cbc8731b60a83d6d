/*
 * Declares reading the current date and time, and a formatted string form.
 */
using System;

namespace Brivino.Pos.Core.Date
{
    public interface IDateProviderService
    {
        DateTime GetCurrentDateTime();

        string GetCurrentDateTimeMMDDYY();
    }
}
