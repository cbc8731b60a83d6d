/*
 * Wraps a ProviderRecord with a display string and an ordering by provider id.
 */
using System;
using Rallato.PORep.Practice;
using Rallato.POAssist.Repository;

namespace Pelnero.Family.Models
{
    public class Provider : PersistentWrapperBase<ProviderRecord>, IComparable<Provider>
    {
        #region Constructors
        public Provider(ProviderRecord record)
        {
            Record = record;
            // Without an explicit display string, the provider id is shown.
            DisplayString = record.ProviderId;
        }

        public Provider(ProviderRecord record, string displayString)
        {
            Record = record;
            DisplayString = displayString;
        }
        #endregion

        #region Properties

        public string Id => Record.ProviderId;

        public bool IsInactive => Record.Inactive;
        #endregion

        public string DisplayString { get; }

        /// <summary>
        /// Orders providers by a culture-sensitive comparison of their Id strings, so sorting
        /// arranges them by id.
        /// </summary>
        public int CompareTo(Provider other) => Id.CompareTo(other.Id);
    }
}
