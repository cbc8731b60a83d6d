/*
 * Turns stored QuickBill accounts into display rows. Each account becomes one QuickBillUserInfo
 * carrying its statement flags plus the practice-wide default delivery method, and the rows come
 * back sorted by numeric account id.
 */
using System.Collections.Generic;
using System.Linq;

using Pelnero.BillingStatements.Entities;

using Rallato.Common;
using Rallato.Common.QuickBill;

namespace Pelnero.BillingStatements.QuickBillUser
{
    public class QuickBillUserListPresenter : IQuickBillUserListPresenter
    {
        private readonly IQuickBillSettingsService quickBillSettingsService;

        public QuickBillUserListPresenter(IOptionsProviderService optionsProviderService)
        {
            // The settings service is built from the injected options provider, and its
            // DefaultDeliveryMethod is read for every row from this one instance.
            quickBillSettingsService = new Rallato.OptionProvider.Services.QuickBillSettingsService(optionsProviderService);
        }
        public List<QuickBillUserInfo> Present(List<QuickBillAccount> quickBillAccounts)
        {
            // For id "12" and name "Clinic", Name is "12 - Clinic"; it is just "12" when the name
            // is blank, and "" when the id is also null. Ids are sorted as integers, so "9" comes
            // before "10". A null id sorts as 0, and a non-numeric id makes Convert.ToInt32 throw
            // FormatException.
            return new List<QuickBillUserInfo>(quickBillAccounts
                .ConvertAll(user => new QuickBillUserInfo
                {
                    Id = user.AccountId,
                    Name = !string.IsNullOrWhiteSpace(user.Name) ? user.AccountId + " - " + user.Name : user.AccountId ?? "",
                    EStatementsEnabled = user.EstatementsEnabled,
                    MailedStatementsEnabled = user.MailedStatementsEnabled,
                    TextStatementsEnabled = user.TextStatementsEnabled,
                    TextConsentGiven = user.TextConsentGiven,
                    PracticeDeliveryMethod = quickBillSettingsService.DefaultDeliveryMethod,
                })
                .OrderBy(x => System.Convert.ToInt32(x.Id))
                .ToList());
        }
    }
}
