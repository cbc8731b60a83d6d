/*
 * A theme holding billing type ids as bytes; the list can be edited although the property is
 * read-only.
 */
using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;


namespace Report.Common.Services
{
    public interface IBillingTypesAwareTheme : IThemeEngineTheme, ITheme
    {
        List<byte> BillingTypes { get; }
    }
}
