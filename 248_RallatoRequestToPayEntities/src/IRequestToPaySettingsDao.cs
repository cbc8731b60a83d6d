/*
 * Declares the contract for loading and saving request-to-pay settings.
 */
namespace Rallato.RequestToPay.Entities
{
    public interface IRequestToPaySettingsDao
    {
        RequestToPaySettings Load();

        bool Save(RequestToPaySettings requestToPaySettings);
    }
}
