/*
 * Maps four provider-type values to short display labels. Any other value, including unlisted
 * ones, yields an empty string.
 */
using System;

namespace Rallato.Common.Progress
{
    public static class ProviderExtensionHelper
    {
        public static string StringValue(this EProviderType eType)
        {
            switch (eType)
            {
                case EProviderType.PrimaryProvider:
                    return "Primary";
                case EProviderType.SecondaryProvider:
                    return "Secondary";
                case EProviderType.Staff:
                    return "Staff";
                case EProviderType.ExternalStaff:
                    return "External";
            }
            return string.Empty;
        }
    }
}
