/*
 * A fluent builder that gathers what PatientArchiveContext takes. New() starts a chain, and each
 * With method stores one value and returns the same instance so the calls can be chained. Values
 * can be set only through these methods. Any value never set stays at its default: null for
 * references and sequences, zero for the balance, false for the flag. Calling a With method twice
 * keeps only the last value.
 */
using System.Collections.Generic;
using Pelnero.Family.Models;
using Rallato.Common.Finance;

namespace Pelnero.Family.Business.PatientArchive
{
    public class ContextParameters
    {
        public ContextParameters()
        {
        }

        /// <summary>
        /// Does the same as the constructor; it lets a chain start as
        /// ContextParameters.New().WithGuarantor(...).
        /// </summary>
        public static  ContextParameters New()
        {
            return new ContextParameters();
        }

        /// <summary>
        /// The account that receives the opposite of each patient-side offsetting amount.
        /// </summary>
        public Patient                                  Guarantor                  { get; private set; }
        /// <summary>
        /// In PatientArchivator this is the sum of the patient's nonzero per-provider balances, and
        /// zero for a guarantor.
        /// </summary>
        public decimal                                  PatientBalance             { get; private set; }
        public Employer                                 PatientEmployer            { get; private set; }
        /// <summary>
        /// Holds one patient entry and one guarantor entry for each provider balance.
        /// </summary>
        public IEnumerable<OffsettingAdjustmentInfo>    OffsettingAdjustments      { get; private set; }
        /// <summary>
        /// Holds only the providers where the patient's balance is nonzero.
        /// </summary>
        public IEnumerable<ProviderBalance>             ProviderBalances           { get; private set; }
        /// <summary>
        /// Holds the balance for every provider returned for the family, zero balances included.
        /// </summary>
        public IEnumerable<ProviderBalance>             FamilyProviderBalances     { get; private set; }
        /// <summary>
        /// Other family members whose insurances name the archived patient as the party.
        /// </summary>
        public IEnumerable<Patient>                     InsuranceUsers             { get; private set; }
        public IEnumerable<Referral>                    Referrals                  { get; private set; }
        public IEnumerable<RecallPending>               ContinuingCare             { get; private set; }
        public IEnumerable<Insurance>                   Insurances                 { get; private set; }
        /// <summary>
        /// This is null when no valid charge type could be found in the options.
        /// </summary>
        public IAdjustmentType                          OffsettingChargeAdjustmentType { get; private set; }
        /// <summary>
        /// This is null when no valid non-charge type could be found in the options.
        /// </summary>
        public IAdjustmentType                          OffsettingCreditAdjustmentType { get; private set; }
        public bool                                     IsItemizeAllocation            { get; private set; }

        public ContextParameters WithGuarantor( Patient guarantor )
        {
            Guarantor = guarantor;
            return this;
        }

        public ContextParameters WithPatientBalance( decimal balance )
        {
            PatientBalance = balance;
            return this;
        }

        public ContextParameters WithPatientEmployer( Employer employer )
        {
            PatientEmployer = employer;
            return this;
        }

        /// <summary>
        /// The sequence is stored as given and not enumerated here; a lazy sequence runs each time
        /// the context reads it.
        /// </summary>
        public ContextParameters WithProviderBalances( IEnumerable<ProviderBalance> balances )
        {
            ProviderBalances = balances;
            return this;
        }

        public ContextParameters WithFamilyProviderBalances( IEnumerable<ProviderBalance> balances )
        {
            FamilyProviderBalances = balances;
            return this;
        }

        public ContextParameters WithInsuranceUsers( IEnumerable<Patient> insuranceUsers )
        {
            InsuranceUsers = insuranceUsers;
            return this;
        }

        public ContextParameters WithReferrals( IEnumerable<Referral> referrals )
        {
            Referrals = referrals;
            return this;
        }

        public ContextParameters WithContinuingCare( IEnumerable<RecallPending> continuingCare )
        {
            ContinuingCare = continuingCare;
            return this;
        }

        public ContextParameters WithInsurances( IEnumerable<Insurance> insurances )
        {
            Insurances = insurances;
            return this;
        }

        public ContextParameters WithOffsettingAdjustments( IEnumerable<OffsettingAdjustmentInfo> adjustments )
        {
            OffsettingAdjustments = adjustments;
            return this;
        }

        public ContextParameters WithOffsettingChargeAdjustmentType( IAdjustmentType offsettingChargeAdjustmentType )
        {
            OffsettingChargeAdjustmentType = offsettingChargeAdjustmentType;
            return this;
        }

        public ContextParameters WithOffsettingCreditAdjustmentType( IAdjustmentType offsettingCreditAdjustmentType )
        {
            OffsettingCreditAdjustmentType = offsettingCreditAdjustmentType;
            return this;
        }

        public ContextParameters WithIsItemizeAllocation( bool isItemizeAllocation )
        {
            IsItemizeAllocation = isItemizeAllocation;
            return this;
        }
    }
}
