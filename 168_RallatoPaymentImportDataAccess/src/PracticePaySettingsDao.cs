/*
 * Stores practice pay settings as one JSON string under the PracticePaySettings/Data option,
 * reading it back with defaults as fallback.
 */
using System;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PORep.Misc;
using Newtonsoft.Json;

namespace Rallato.PaymentImport.DataAccess
{
    public class PracticePaySettingsDao : IPracticePaySettingsDao
    {
        public PracticePaySettings Load()
        {
            try
            {
                var settings = OptionsRecord.GetOptionsValue("PracticePaySettings", "Data", string.Empty);
                // Blank stored text yields default settings without calling the deserializer.
                return string.IsNullOrWhiteSpace(settings)
                    ? new PracticePaySettings {}
                    : JsonConvert.DeserializeObject<PracticePaySettings>(settings);
            }
            catch (Exception)
            {
                // Any read or parse failure returns default settings instead of throwing.
                return new PracticePaySettings();
            }
        }

        public void Save(PracticePaySettings practicePaySettings)
        {
            // Overwrites the entry Load reads; the names must match.
            OptionsRecord.SetOptionsValue("PracticePaySettings", "Data", JsonConvert.SerializeObject(practicePaySettings));
        }
    }
}
