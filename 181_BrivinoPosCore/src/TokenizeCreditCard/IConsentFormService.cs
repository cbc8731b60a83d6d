/*
 * Declares creating a consent form, which returns an int id, and showing a form by that id.
 */
namespace Brivino.Pos.Core.TokenizeCreditCard
{
    public interface IConsentFormService
    {
        int NewConsentForm(string patientName, string creditCardLastFour);
        void ShowConsentForm(int signedConsentId);
    }
}
