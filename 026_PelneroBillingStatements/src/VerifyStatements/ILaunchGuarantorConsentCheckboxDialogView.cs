/*
 * MVVM view for the guarantor consent checkbox dialog, shown with a parameterless View.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.VerifyStatements
{
    public interface ILaunchGuarantorConsentCheckboxDialogView : IView<LaunchGuarantorConsentCheckboxDialogViewModel>
    {
        void View();
    }
}
