/*
 * Wraps a stored billing type record as an item that view models can show by its display text and
 * sort by numeric id.
 */
namespace ProviderCreditBalancesManager.Models {

    using Rallato.POAssist.Repository;
    using Rallato.PORep.Misc;
    using System;
    using ViewModels;

    public class BillingType : PersistentWrapperBase<DefBillingTypeRecord>, IBillingTypeViewModel, IComparable<BillingType> {


        public BillingType() { }

        /// <summary>
        /// Copies the id, description and numbered description out of the record once, so later
        /// changes to the record do not show here.
        /// </summary>
        public BillingType(DefBillingTypeRecord record) {

            Record = record;
            Id = record.DefId;
            Description = record.Description;
            DisplayString = record.NumberedDescription;
        }

        /// <summary>
        /// Keeps the record but leaves Id at 0 and Description null, using only the display text it
        /// is given.
        /// </summary>
        public BillingType(DefBillingTypeRecord record, string displayString) {
            Record = record;
            DisplayString = displayString;
        }

        public byte Id
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string DisplayString
        {
            get;
            set;
        }

        /// <summary>
        /// Sorts by numeric Id, so 5 comes before 13 even though "13" would come first as text.
        /// </summary>
        public int CompareTo(BillingType other) {
            return this.Id.CompareTo(other.Id);
        }
    }
}
