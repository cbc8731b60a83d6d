/*
 * Obtains a product serial number from the database or from an encoded INI entry and classifies it
 * as learning edition, US or Canadian. Each Try method clears every flag first, so the flags
 * describe the most recent read. A Try method returns false only when reading or checking throws;
 * a serial that matches no format still returns true, with IsValidSerialNumber left false.
 * WriteSerialNumberToAutoDlSettings stores a serial in the same INI entry that
 * TryGetSerialNumberFromFile reads.
 */
using System;
using System.Text.RegularExpressions;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    public class SerialNumberProvider : ISerialNumberProvider
    {
        /// <summary>
        /// The format is six digits, a hyphen, D for US or C for Canada, two letters A to G, two
        /// digits, one letter H to Z and two digits; for example 123456-DAB12H34 is US. Matching is
        /// case-sensitive.
        /// </summary>
        private const string USSerialNumberRegExString = @"^\d{6}-D([A-G]){2}\d{2}([H-Z]){1}\d{2}$";
        private const string CASerialNumberRegExString = @"^\d{6}-C([A-G]){2}\d{2}([H-Z]){1}\d{2}$";
        private const string LearningEditionSerialNumber = "000000+LEA09B74";

        private readonly IIniSettingsAdapter iniSettingsAdapter;

        private readonly IObfuscationService ObfuscationService;

        private readonly IDbAccessHelper DbAccessHelper;

        public SerialNumberProvider(string settingsFilePath, IIocContainer container)
        {
            iniSettingsAdapter = container.GetSpecialIniSettingsAdapter(settingsFilePath);
            ObfuscationService = container.ResolveObfuscationService();
            DbAccessHelper = container.ResolveDbAccessHelper();
        }

        public bool IsCanadaSerialNumber { get; private set; }

        public bool IsUSSerialNumber { get; private set; }

        public bool IsLearningSerialNumber { get; private set; }

        public bool IsValidSerialNumber { get; private set; }

        /// <summary>
        /// Set only when TryGetSerialNumberFromDB reads and checks a serial without an exception,
        /// marking it as coming from the database rather than the file.
        /// </summary>
        public bool UpdateAutoDLSettingsSerial { get; private set; }

        public bool TryGetSerialNumberFromDB(out string serialNumber)
        {
            ResetProperties();
            bool result = true;
            serialNumber = string.Empty;
            try
            {
                serialNumber = DbAccessHelper.GetSerialNumber();
                ValidateSerialNumber(serialNumber);
                UpdateAutoDLSettingsSerial = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public bool TryGetSerialNumberFromFile(out string serialNumber)
        {
            ResetProperties();
            bool result = true;
            serialNumber = string.Empty;
            try
            {
                serialNumber = GetSerialNumberFromAutoDlSettings();
                ValidateSerialNumber(serialNumber);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        private string GetSerialNumberFromAutoDlSettings()
        {
            // A missing entry passes an empty string to the decoder.
            var obfuscatedSerialNumber = iniSettingsAdapter.GetIniStringOrDefault("General", "updatePrefsMask", "");

            return ObfuscationService.DecodeSerialNumber(obfuscatedSerialNumber);
        }

        public void WriteSerialNumberToAutoDlSettings(string serialNumber)
        {
            var obfuscatedSerialNumber = ObfuscationService.EncodeSerialNumber(serialNumber);
            // No exception handling here: encoding or write failures reach the caller.
            iniSettingsAdapter.WriteIniString("General", "updatePrefsMask", obfuscatedSerialNumber);
        }

        /// <summary>
        /// The learning serial is compared case-insensitively, but the patterns are not. The checks
        /// run in order and at most one type flag is set. A null serial throws here, which the Try
        /// methods turn into false.
        /// </summary>
        private void ValidateSerialNumber(string serialNum)
        {
            if (serialNum.ToUpperInvariant() == LearningEditionSerialNumber.ToUpperInvariant())
            {
                IsValidSerialNumber = IsLearningSerialNumber = true;
            }
            else if (Regex.IsMatch(serialNum, USSerialNumberRegExString))
            {
                IsValidSerialNumber = IsUSSerialNumber = true;
            }
            else if (Regex.IsMatch(serialNum, CASerialNumberRegExString))
            {
                IsValidSerialNumber = IsCanadaSerialNumber = true;
            }
        }

        private void ResetProperties()
        {
            IsValidSerialNumber = false;
            IsUSSerialNumber = false;
            IsCanadaSerialNumber = false;
            IsLearningSerialNumber = false;
            UpdateAutoDLSettingsSerial = false;
        }
    }

}
