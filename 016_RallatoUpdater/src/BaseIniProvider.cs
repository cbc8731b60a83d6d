using System;
using System.Globalization;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// Base of the providers that keep their values in one INI file (the updater's settings file).
    /// Dates are stored obfuscated as MM/dd/yyyy.
    /// </summary>
    public abstract class BaseIniProvider
    {
        protected const string IniDateFormat = "MM/dd/yyyy";

        protected readonly IIniSettingsAdapter IniSettingsAdapter;
        protected readonly IObfuscationService ObfuscationService;

        protected BaseIniProvider(string iniFileName, IIocContainer container)
        {
            IniSettingsAdapter = container.GetSpecialIniSettingsAdapter(iniFileName);
            ObfuscationService = container.ResolveObfuscationService();
        }

        /// <summary>
        /// A missing or empty value counts as not found.
        /// </summary>
        protected bool TryGetIniValue(string section, string key, out string value)
        {
            value = IniSettingsAdapter.GetIniStringOrDefault(section, key, string.Empty);
            return !string.IsNullOrEmpty(value);
        }

        protected string GetIniValueOrDefault(string section, string key, string defaultValue)
        {
            return TryGetIniValue(section, key, out var value) ? value : defaultValue;
        }

        protected bool TryGetDateFromEncodedString(string encoded, out DateTime date)
        {
            date = default(DateTime);
            return ObfuscationService.TryDeObfuscate(encoded, out var text)
                && DateTime.TryParseExact(text, IniDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        /// <summary>
        /// The date the period ends (today plus its days), obfuscated for the INI file.
        /// </summary>
        protected string PrepareObfuscatedStringForIni(PostponePeriod period)
        {
            return ObfuscationService.ObfuscateBase64(DateTime.Today.AddDays((int)period).ToString(IniDateFormat, CultureInfo.InvariantCulture));
        }
    }
}
