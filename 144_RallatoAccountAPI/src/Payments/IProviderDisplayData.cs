/*
 * Provider choice whose id and inactive flag are settable and whose name is not.
 */
namespace Rallato.AccountAPI.Payments
{
    public interface IProviderDisplayData
    {
    	string ID { get; set; }
    	string DisplayName { get; }
    	bool IsInactive { get; set; }
    	bool IsSplitByProviderItem { get; }
    }
}
