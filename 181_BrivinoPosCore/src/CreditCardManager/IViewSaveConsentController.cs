/*
 * Declares opening a signed consent form by its id.
 */
namespace Brivino.Pos.Core.CreditCardManager
{
    public interface IViewSaveConsentController
    {
        void Execute(int signedConsentId);
    }
}
