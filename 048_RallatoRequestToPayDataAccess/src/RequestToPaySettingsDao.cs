/*
 * Persists RequestToPaySettings as one JSON string in the options store under a fixed section and
 * key. Save serialises the whole object with Newtonsoft.Json and returns the store's own success
 * flag. Load reads that string back and falls back to a freshly constructed default object
 * whenever nothing usable is stored or reading fails.
 */
namespace Rallato.RequestToPay.DataAccess
{
    using System;
    using Rallato.PORep.Misc;
    using Rallato.RequestToPay.Entities;
    using Newtonsoft.Json;

    public class RequestToPaySettingsDao : IRequestToPaySettingsDao
    {
        // ------------------ Private Constants -------------------
        #region Private Constants
        // -------------------------------------------------------
        private const string Section = "RequestToPaySettings";
        private const string KeyData = "Data";
        /// <summary>
        /// Fallback value handed to GetOptionsValue for when the section and key hold nothing.
        /// </summary>
        private const string Default = "";
        // -------------------------------------------------------
        #endregion // Private Constants
        // Public Methods -------------------------------------------------------------

        public RequestToPaySettings Load()
        {
            try
            {
                var requestToPaySettingsString = OptionsRecord.GetOptionsValue(Section, KeyData, Default);

                // Null, empty or whitespace text is treated as never saved, giving a default
                // instance without calling the deserialiser.
                return !string.IsNullOrWhiteSpace(requestToPaySettingsString)
                    ? JsonConvert.DeserializeObject<RequestToPaySettings>(requestToPaySettingsString)
                    : new RequestToPaySettings();
            }
            catch (Exception)
            {
                // Any failure, whether in reading the option or in parsing malformed JSON, is
                // swallowed here, so callers get default settings instead of an exception.
                return new RequestToPaySettings();
            }
        }

        public bool Save(RequestToPaySettings requestToPaySettings)
        {
            // The entire object is serialised on every call, so each Save writes all properties
            // under the one key rather than only the changed ones.
            return OptionsRecord.SetOptionsValue(Section, KeyData, JsonConvert.SerializeObject(requestToPaySettings));
        }
        // ----------------------------------------------------------------------------
    }
}
