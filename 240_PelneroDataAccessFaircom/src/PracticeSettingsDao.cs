/*
 * Builds PracticeSettings from the single PracticeRecord made by its parameterless constructor. It
 * copies the address and contact fields, derives a combined city/state/zip line, and turns the
 * StatementInfo code into a flag.
 */
namespace Pelnero.DataAccess.Faircom
{
    using System.Text;

    using Rallato.PORep.Practice;
    using Rallato.Persist.Common;
    using Rallato.Persist;

    using Brivino.Core;
    using Brivino.Core.Entities;

    public class PracticeSettingsDao : IPracticeSettingsDao
    {
        /// <summary>
        /// UseProviderSettings is true only when StatementInfo equals this value, and false for any
        /// other value.
        /// </summary>
        const int RSC_USE_PROVIDER_INFO = 1;

        /// <summary>
        /// The data id is never read, so every call returns the same practice's settings.
        /// </summary>
        public PracticeSettings Load(IDataId ignoredDataId)
        {
            PracticeRecord practiceRecord = new PracticeRecord();

            return new PracticeSettings()
            {
                SerialNumber = practiceRecord.SerialNumber,
                PracticeName = practiceRecord.Title,
                Street1 = practiceRecord.Street,
                Street2 = practiceRecord.Street2,
                LastLine = GetLastLine(practiceRecord),
                City = practiceRecord.City,
                State = practiceRecord.State,
                Zip = practiceRecord.Zip,
                Phone = practiceRecord.Phone,
                UseProviderSettings = (practiceRecord.StatementInfo == RSC_USE_PROVIDER_INFO)
            };
        }

        /// <summary>
        /// Joins the parts with fixed separators: "Austin", "TX" and "78701" give "Austin, TX
        /// 78701". Empty parts keep their separators, so an empty city starts the line with ", ".
        /// </summary>
        private string GetLastLine(PracticeRecord practiceRecord)
        {
            return new StringBuilder()
                .Append(practiceRecord.City)
                .Append(", ")
                .Append(practiceRecord.State)
                .Append(" ")
                .Append(practiceRecord.Zip)
                .ToString();
        }
    }
}
