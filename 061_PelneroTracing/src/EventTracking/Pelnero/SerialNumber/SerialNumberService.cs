/*
 * Finds the serial number by reading the encoded General/updatePrefsMask value from
 * AutoDLSettings.ini under a fixed path and decoding it. The decoded value is accepted only if it
 * is the learning-edition value or matches one of the two formats. Otherwise
 * LegacyFuncs.GetSerialNumber supplies the result, which is returned as is, without validation or
 * upper-casing. If that call throws, an empty string is returned.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Rallato.Shared.Legacy;

namespace Pelnero.Tracing.EventTracking.Pelnero.SerialNumber
{
    public class SerialNumberService : ISerialNumberService
    {
        /// <summary>
        /// The format is six digits, a hyphen, D (C in the next pattern), two letters A–G, two
        /// digits, one letter H–Z and two digits, e.g. 123456-DAB12H34. Only upper-case letters
        /// match.
        /// </summary>
        private const string US_SERIAL_NUMBER_REGEX_STRING = "^\\d{6}-D([A-G]){2}\\d{2}([H-Z]){1}\\d{2}$";
        private const string CA_SERIAL_NUMBER_REGEX_STRING = "^\\d{6}-C([A-G]){2}\\d{2}([H-Z]){1}\\d{2}$";
        private const string LEARNING_EDITION_SERIAL_NUMBER = "000000+LEA09B74";

        public string GetSerialNumber()
        {
            var autoDlSettingsFilePath = Path.Combine(@"C:\PELNERO\Common\", @"Installs", @"AutoDLSettings.ini");
            string serialNumber = string.Empty;

            var iniSettingsAdapter = new IniSettingsAdapter(autoDlSettingsFilePath);
            var obfuscationService = new ObfuscationService();

            try
            {
                var encodedSerialNumber = iniSettingsAdapter.GetIniStringOrDefault("General", "updatePrefsMask", "", autoDlSettingsFilePath);
                serialNumber = obfuscationService.DecodeSerialNumber(encodedSerialNumber);
            }
            catch { }

            if (this.IsValidSerialNumber(serialNumber))
            {
                return serialNumber.ToUpperInvariant();
            }
            else
            {
                try
                {
                    return LegacyFuncs.GetSerialNumber();
                }
                catch { }

                if (!this.IsValidSerialNumber(serialNumber))
                {
                    serialNumber = string.Empty;
                }
            }

            return serialNumber.ToUpperInvariant();
        }

        internal bool IsValidSerialNumber(string serialNum)
        {
            // This comparison ignores case, but the two regex checks below do not, so a lower-case
            // decoded serial only passes here.
            if (serialNum.ToUpperInvariant() == LEARNING_EDITION_SERIAL_NUMBER.ToUpperInvariant())
            {
                return true;
            }

            if (Regex.IsMatch(serialNum, US_SERIAL_NUMBER_REGEX_STRING))
            {
                return true;
            }

            if (Regex.IsMatch(serialNum, CA_SERIAL_NUMBER_REGEX_STRING))
            {
                return true;
            }

            return false;
        }
    }
}
