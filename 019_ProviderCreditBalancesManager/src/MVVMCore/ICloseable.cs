/*
 * Lets a view model close its view, with or without a dialog result.
 */
namespace ProviderCreditBalancesManager.MVVMCore
{
    public interface ICloseable
    {
        void Close();
        void Close(bool dialogResult);
    }
}
