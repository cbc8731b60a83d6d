/*
 * Wraps a provider record with read-only accessors and a display string fixed when the object is
 * built.
 */
namespace ProviderCreditBalancesManager.Models {
    using Rallato.POAssist.Repository;
    using Rallato.PORep.Practice;
    using System;
    public class Provider : PersistentWrapperBase<ProviderRecord>, IComparable<Provider>
    {


        /// <summary>
        /// With no display string given, the provider id is shown.
        /// </summary>
        public Provider(ProviderRecord record) {
            Record = record;
            DisplayString = record.ProviderId;
        }

        public Provider(ProviderRecord record, string displayString) {
            Record = record;
            DisplayString = displayString;
        }

        public string Id => Record.ProviderId;

        public bool IsInactive => Record.Inactive;

        public string Status => Record.StatusString;

        public string Title => Record.Title;

        public string Name => Record.Name_FML;

        public string DisplayString { get; }

        /// <summary>
        /// Sorts by Id with string.CompareTo, which compares culture-sensitively and not by number,
        /// so "DDS10" comes before "DDS2".
        /// </summary>
        public int CompareTo(Provider other) {
            return Id.CompareTo(other.Id);
        }
    }
}
