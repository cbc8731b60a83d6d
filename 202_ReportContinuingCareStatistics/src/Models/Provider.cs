/*
 * Picks one provider's identity out of a recall row. The row's provider type chooses which of
 * three column sets to copy. ToString then joins the id with the formatted name.
 */
using System;
using Rallato.Common.Recall;
using Report.ContinuingCareStatistics.Data;
using Report.Common.ReportBase.Formatters;

namespace Report.ContinuingCareStatistics.Models
{
    public class Provider
    {
        public Provider()
        {
        }

        public Provider(PatientRecallPersistent record)
        {
            switch(record.RecallProviderType)
            {
                // An undefined type returns early and leaves every property null.
                case RecallProviderType.Undefined:
                    return;
                case RecallProviderType.Provider1:
                    FillPrimaryProvider(record);
                    break;
                case RecallProviderType.Provider2:
                    // A blank second-provider id falls back to the primary provider's columns.
                    if(string.IsNullOrWhiteSpace(record.Provider2Id))
                    {
                        FillPrimaryProvider(record);
                        break;
                    }

                    Id = record.Provider2Id;
                    LastName = record.Provider2LastName;
                    FirstName = record.Provider2FirstName;
                    MiddleName = record.Provider2MiddleName;
                    break;
                case RecallProviderType.SpecificProvider:
                    Id = record.SpecialProviderId;
                    LastName = record.SpecialProviderLastName;
                    FirstName = record.SpecialProviderFirstName;
                    MiddleName = record.SpecialProviderMiddleName;
                    break;
                default:
                    // Enum values that have no case here fail right away rather than giving an
                    // empty provider.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected void FillPrimaryProvider(PatientRecallPersistent record)
        {
            Id = record.Provider1Id;
            LastName = record.Provider1LastName;
            FirstName = record.Provider1FirstName;
            MiddleName = record.Provider1MiddleName;
        }

        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }

        public override string ToString()
        {
            // If the id is null, string concatenation treats it as empty, so the result starts
            // with a space.
            return Id + " " + new NameStringFormatter("L, F M").Format(FirstName, LastName, MiddleName);
        }
    }
}
