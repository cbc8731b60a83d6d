/*
 * Reads a serial number either from the database or from an encoded "updatePrefsMask" value in the
 * General section of an ini settings file. It checks the value against a fixed learning-edition
 * value and two patterns. The Try methods swallow every exception and report false, so a missing,
 * null or badly formatted serial never escapes as an error. WriteSerialNumberToAutoDlSettings
 * encodes a serial and stores it back under the same key.
 */
using System;
using System.Text.RegularExpressions;

using IDbAccessHelper = Rallato.Updater.Interfaces.IDbAccessHelper;
using IObfuscationService = Rallato.Updater.Interfaces.IObfuscationService;

using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    public class SerialNumberHelper: ISerialNumberHelper
    {
        #region Constants
        /// <summary>
        /// The pattern is six digits, a hyphen, "D", two letters A to G, two digits, one letter H
        /// to Z and two digits; for example, "123456-DAB12H34" matches. The CA pattern differs only
        /// in using "C" after the hyphen.
        /// </summary>
        private const string USSerialNumberRegExString = "^\\d{6}-D([A-G]){2}\\d{2}([H-Z]){1}\\d{2}$";
        private const string CASerialNumberRegExString = "^\\d{6}-C([A-G]){2}\\d{2}([H-Z]){1}\\d{2}$";
        private const string LearningEditionSerialNumber = "000000+LEA09B74";
        #endregion Constants

        #region Fields
        private readonly IIniSettingsAdapter iniSettingsAdapter;
        private readonly IObfuscationService ObfuscationService;
        private readonly IDbAccessHelper DbAccessHelper;
        #endregion Fields

        #region Constructors
        public SerialNumberHelper(string settingsFilePath, IIocContainer container)
        {
            this.iniSettingsAdapter = container.ResolveIniSettingsAdapter(settingsFilePath);
            this.ObfuscationService = container.ResolveObfuscationService();
            this.DbAccessHelper = container.ResolveDbAccessHelper();
        }
        #endregion Constructors

        #region Methods
        #region Internal
        public bool TryGetSerialNumberFromDB(out string serialNumber)
        {
            bool result = false;

            // serialNumber is set before the try, so the out value is defined even when the read
            // throws; after a failed check it still holds the value that was read, not null.
            serialNumber = null;
            try
            {
                serialNumber = DbAccessHelper.GetSerialNumber();

                result = ValidateSerialNumber(serialNumber);
            }
            catch
            { }

            return result;
        }

        public bool TryGetSerialNumberFromFile(out string serialNumber)
        {
            bool result = false;

            serialNumber = null;
            try
            {
                serialNumber = GetSerialNumberFromAutoDlSettings();

                result = ValidateSerialNumber(serialNumber);
            }
            catch
            { }

            return result;
        }
        #endregion Internal

        #region Private
        private string GetSerialNumberFromAutoDlSettings()
        {
            string codedPelneroSerialNumber = iniSettingsAdapter.GetIniStringOrDefault("General", "updatePrefsMask", "");
            return ObfuscationService.DecodeSerialNumber(codedPelneroSerialNumber);
        }

        public void WriteSerialNumberToAutoDlSettings(string serialNumber)
        {
            string codedSerial = ObfuscationService.EncodeSerialNumber(serialNumber);
            iniSettingsAdapter.WriteIniString("General", "updatePrefsMask", codedSerial);
        }

        /// <summary>
        /// A null serial throws on ToUpperInvariant, which the calling Try method catches and turns
        /// into false. The learning-edition match ignores case, but the patterns are
        /// case-sensitive, so "123456-dab12h34" fails.
        /// </summary>
        private bool ValidateSerialNumber(string serialNum)
        {
            bool result = false;

            /*check for learning edition serial first -- it won't pass regex*/
            if (serialNum.ToUpperInvariant() == LearningEditionSerialNumber.ToUpperInvariant())
            {
                result = true;
            }
            else if (Regex.IsMatch(serialNum, USSerialNumberRegExString))
            {
                result = true;
            }
            else if (Regex.IsMatch(serialNum, CASerialNumberRegExString))
            {
                result = true;
            }

            return result;
        }
        #endregion Private
        #endregion Methods
    }
}
