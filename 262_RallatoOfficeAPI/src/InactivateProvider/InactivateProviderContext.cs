/*
 * Holds what one provider's inactivation needs: the inactivator, the provider and the values
 * copied from ContextParameters. The constructor also works out whether the provider is the
 * practice's administrative contact or HIPAA officer. It lists the other active people with a
 * phone who could take over those roles. When a role holder has nobody to hand over to, it appends
 * a warning to the provider status.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Finance;
using Rallato.Office.API.InactivateProvider.Models;

namespace Rallato.Office.API.InactivateProvider
{
    [System.Serializable]
    internal class InactivateProviderContext : IInactivateProviderContext
    {
        /// <summary>
        /// Providers and Staff must be non-null here, since LINQ runs over both; a missing Practice
        /// only makes the two role checks compare against null.
        /// </summary>
        public InactivateProviderContext(IProviderInactivator inactivator, Provider provider, ContextParameters parameters)
        {
            Inactivator = inactivator;
            Provider = provider;
            ReplacementProvider = parameters.ReplacementProvider;
            Providers = parameters.Providers;
            Staff = parameters.Staff;
            Practice = parameters.Practice;
            ProviderStatus = parameters.ProiderStatus;
            OffsettingChargeAdjustmentType = parameters.OffsettingChargeAdjustmentType;
            OffsettingCreditAdjustmentType = parameters.OffsettingCreditAdjustmentType;
            // With no Practice the null-conditional yields null, which equals the provider's Id
            // only if that Id is itself null, so the flag is false for any provider with an Id.
            IsProviderTheAdministrativeContact = parameters.Practice?.AdministrativeContactId == provider.Id;
            IsProviderTheHipaaOfficer = parameters.Practice?.HipaaOfficerId == provider.Id;
            // Other providers plus all staff, with duplicates removed by Union, filtered to active
            // records with a non-blank phone and sorted by Id. For example, given the inactivated
            // provider, an active provider without a phone and an active staff member with one,
            // only the staff member remains.
            PossibleReplacementsForPracticeContact = Providers.Where(p => !p.Equals(Provider))
                .Union(Staff)
                .Where(s => !s.IsInactive && !string.IsNullOrWhiteSpace(s.Phone))
                .OrderBy(s => s.Id)
                .ToArray();
            ShouldTransferBalances = parameters.ShouldTransferBalances;
            ShouldUpdatePostDatedCheques = parameters.ShouldUpdatePostDatedCheques;
            // Must run after ProviderStatus and the replacement list are set, since it appends to
            // that status based on whether the list is empty.
            SetStatusForProviderOrStaffWithoutPhoneNumber(PossibleReplacementsForPracticeContact.Any(),
                IsProviderTheAdministrativeContact, IsProviderTheHipaaOfficer);
            Transactions = parameters.Transactions;
        }

        public IProviderInactivator Inactivator { get; private set; }
        
        public Provider Provider { get; private set; }

        public Provider ReplacementProvider { get; set; }

        public Staff ReplacementAdministrativeContact { get; set; }

        public Staff ReplacementHipaaOfficer { get; set; }

        public IReadOnlyCollection<Provider> Providers { get; private set; }
        public IReadOnlyCollection<Staff> Staff { get; private set; }
        public IReadOnlyCollection<Staff> PossibleReplacementsForPracticeContact { get; private set; }
        public IProviderStatus ProviderStatus { get; private set; }
        public bool IsProviderTheAdministrativeContact { get; private set; }
        public bool IsProviderTheHipaaOfficer { get; private set; }
        public bool ShouldTransferBalances { get; set; }
        public bool ShouldUpdatePostDatedCheques { get; private set; }
        public IAdjustmentType OffsettingChargeAdjustmentType { get; set; }
        public IAdjustmentType OffsettingCreditAdjustmentType { get; set; }
        public Practice Practice { get; private set; }

        private void SetStatusForProviderOrStaffWithoutPhoneNumber(bool isAnyPossibleReplacementsForPracticeContact, bool isAdministrativeContact, bool isHipaaOfficer)
        {
            if (!isAnyPossibleReplacementsForPracticeContact)
            {
                if (isAdministrativeContact)
                {
                    ProviderStatus.AppendStatus(InactivationWarningStatus.TheAdministrativeContactWithoutAvailableReplacement);
                    
                }
                if (isHipaaOfficer)
                {
                    ProviderStatus.AppendStatus(InactivationWarningStatus.TheHipaaOfficerWithoutAvailableReplacement);
                   
                }
            }
        }

        public IReadOnlyCollection<Transaction> Transactions { get; private set; }
    }
}
