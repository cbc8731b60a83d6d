/*
 * Result codes for registering an e-trans id, removing a quick bill account and saving quick bill
 * settings. Each has Undefined as 0, but Success is 1 in the first two and 2 in
 * SaveQuickBillSettingsResult, so compare by name, not number.
 */
namespace Pelnero.BillingStatements.Entities {

	public enum RegisterETransResult
	{
		Undefined = 0,
		Success = 1,
		Failed = 2,
		IdAlreadyExists = 3
	}

	public enum RemoveQuickBillAccountResult {
		Undefined = 0,
		Success = 1,
		Failed = 2,
		Cancelled = 3
	}

	public enum SaveQuickBillSettingsResult {
		Undefined = 0,
		Failed = 1,
		Success = 2,
		WriteError = 3,
		Error = 4,
		ConnectionError = 5,
		AuthenticationError = 6,
		DuplicateAccountError = 7,
		PermissionsError = 8,
		ChangeDialogYes = 9,
		ChangeDialogNo = 10,
		NoChanges = 11,
		NotEnabled = 12
	}
}
