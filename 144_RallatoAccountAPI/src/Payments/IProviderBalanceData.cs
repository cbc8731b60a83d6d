/*
 * Per-provider row that pairs the account balance with a new balance, plus an inactive flag and
 * display text.
 */
namespace Rallato.AccountAPI.Payments
{
    public interface IProviderBalanceData
    {
		string ProviderId { get; }
    	decimal AccountBalance { get; }
		decimal NewBalance { get; }
		bool IsInactive { get; }
		string ProviderDisplayString { get; }
    }
}
