/*
 * Decides whether an edited QuickBill account differs from what is stored. A new account counts as
 * changed once it has a non-blank id or password. An existing one is compared field by field with
 * the stored account that has the same AccountId.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;

namespace Pelnero.BillingStatements.Settings
{
	public class ShouldSaveQuickBillAccountUseCase
	{
		private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
		public ShouldSaveQuickBillAccountUseCase(IQuickBillAccountSettingsDao quickBillAccountSettingsDao)
		{
			this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
		}

		public bool HasUnsavedChanges(QuickBillAccount account, bool isNewAccount)
		{
			if (isNewAccount)
			{
				return !string.IsNullOrWhiteSpace(account.AccountId) || !string.IsNullOrWhiteSpace(account.Password);
			}

			// Reloads the settings on each call; an account whose id is not stored is reported as
			// unchanged.
			QuickBillAccount currentAccount = quickBillAccountSettingsDao.Load().QuickBillAccounts.Find(a => a.AccountId == account.AccountId);
			if (currentAccount == null)
			{
				return false;
			}

			// Password is not compared. Text consent counts only when it goes from false to true,
			// so withdrawing consent alone returns false.
			if (currentAccount.Name != account.Name ||
				currentAccount.Default != account.Default ||
				currentAccount.Color != account.Color ||
				currentAccount.Mastercard != account.Mastercard ||
				currentAccount.Visa != account.Visa ||
				currentAccount.Amex != account.Amex ||
				currentAccount.Discover != account.Discover ||
				currentAccount.EnableEStatementsPayments != account.EnableEStatementsPayments ||
				currentAccount.EstatementsEnabled != account.EstatementsEnabled ||
				currentAccount.MailedStatementsEnabled != account.MailedStatementsEnabled ||
				currentAccount.TextStatementsEnabled != account.TextStatementsEnabled ||
				(!currentAccount.TextConsentGiven && account.TextConsentGiven))
			{
				return true;
			}

			return false;
		}
	}
}
