/*
 * Text consent view model: a settable consent flag, add-button enablement, and a bool-returning
 * dialog call.
 */
namespace Pelnero.BillingStatements.VerifyStatements.ViewModels
{
    public interface ITextConsentViewModel
    {
        bool ConsentObtained { get; set; }
        bool AddConsentButtonEnabled { get; }
        bool ShowDialog();
    }
}
