/*
 * Holds the snapshot of patient data that archive steps read, plus the values steps change: the
 * archive note and the two offsetting adjustment types. Setting an adjustment type applies it to
 * every matching offsetting adjustment. If the id differs, it also marks the options as changed.
 * SaveAllocationOptionsCommand reads that mark together with ForceOffsettingOptionsToSave.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnero.Family.Models;
using Rallato.Common.Finance;

namespace Pelnero.Family.Business.PatientArchive
{
    public class PatientArchiveContext : IPatientArchiveContext
    {
        private     IAdjustmentType                 _offsettingCreditAdjustmentType;
        private     IAdjustmentType                 _offsettingChargeAdjustmentType;

        /// <summary>
        /// The two type assignments go through the setters. OffsettingAdjustments must therefore be
        /// assigned before them, as it is here, so the setters have a sequence to walk.
        /// OffsettingOptionsChanged is reset afterwards because a setter marks a change whenever it
        /// receives a non-null type.
        /// </summary>
        public PatientArchiveContext( Patient patient, ContextParameters parameters )
        {
            Patient                        = patient;
            Guarantor                      = parameters.Guarantor;
            PatientBalance                 = parameters.PatientBalance;
            PatientEmployer                = parameters.PatientEmployer;
            ProviderBalances               = parameters.ProviderBalances;
            FamilyProviderBalances         = parameters.FamilyProviderBalances;
            InsuranceUsers                 = parameters.InsuranceUsers;
            Referrals                      = parameters.Referrals;
            ContinuingCare                 = parameters.ContinuingCare;
            Insurances                     = parameters.Insurances;
            OffsettingAdjustments          = parameters.OffsettingAdjustments;
            OffsettingChargeAdjustmentType = parameters.OffsettingChargeAdjustmentType;
            OffsettingCreditAdjustmentType = parameters.OffsettingCreditAdjustmentType;
            OffsettingOptionsChanged       = false;
        }

        public bool OffsettingOptionsChanged { get; private set; }
        /// <summary>
        /// PatientArchivator sets this after construction, from its load-time flag.
        /// </summary>
        public bool ForceOffsettingOptionsToSave { get; set; }
        public decimal PatientBalance { get; private set; }
        public Patient Patient { get; private set; }
        public Patient Guarantor { get; private set; }
        /// <summary>
        /// The note starts as null; steps add to it with +=, which treats null as empty.
        /// </summary>
        public string ArchiveNote { get; set; }
        public Employer PatientEmployer { get; private set; }

        public IAdjustmentType OffsettingChargeAdjustmentType
        {
            get { return _offsettingChargeAdjustmentType; }
            // The change check compares ids, so a different object with the same id is not a
            // change. Null to null is not a change either. Going from id 3 to id 5 sets the mark,
            // and every adjustment whose IsChargeType is true gets the new type.
            set
            {
                if ( _offsettingChargeAdjustmentType?.Id != value?.Id )
                    OffsettingOptionsChanged = true;
                _offsettingChargeAdjustmentType = value;
                foreach ( OffsettingAdjustmentInfo adjustmentInfo in OffsettingAdjustments )
                {
                    if ( adjustmentInfo.IsChargeType )
                        adjustmentInfo.Type = value;
                }
            }
        }

        public IAdjustmentType OffsettingCreditAdjustmentType
        {
            get { return _offsettingCreditAdjustmentType; }
            // Works like the charge setter, but applies the type to adjustments whose IsChargeType
            // is false.
            set
            {
                if ( _offsettingCreditAdjustmentType?.Id != value?.Id )
                    OffsettingOptionsChanged = true;
                _offsettingCreditAdjustmentType = value;
                foreach ( OffsettingAdjustmentInfo adjustmentInfo in OffsettingAdjustments )
                {
                    if ( !adjustmentInfo.IsChargeType )
                        adjustmentInfo.Type = value;
                }
            }
        }

        public IEnumerable<ProviderBalance>            ProviderBalances           { get; private set; }
        public IEnumerable<ProviderBalance>            FamilyProviderBalances     { get; private set; }
        public IEnumerable<OffsettingAdjustmentInfo>   OffsettingAdjustments      { get; private set; }
        public IEnumerable<Patient>                    InsuranceUsers             { get; private set; }
        public IEnumerable<Referral>                   Referrals                  { get; private set; }
        public IEnumerable<RecallPending>              ContinuingCare             { get; private set; }
        public IEnumerable<Insurance>                  Insurances                 { get; private set; }

        /// <summary>
        /// Returns false when no balances were supplied (null) or the sequence is empty. Any()
        /// stops after the first element, but a lazy sequence still runs its loads up to that
        /// point.
        /// </summary>
        public bool HasPatientProviderBalances()
        {
            IEnumerable<ProviderBalance> balances = ProviderBalances;
            if ( balances == null )
                return false;
            return balances.Any();
        }
    }
}
