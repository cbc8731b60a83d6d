/*
 * Text consent dialog view; ShowDialog and DialogResult use nullable bools, and SetDataContext
 * accepts any object.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.VerifyStatements.ViewModels
{
    public interface ITextConsentView : IView<ITextConsentViewModel>
    {
        bool? ShowDialog();
        bool? DialogResult { get; set; }
        void SetDataContext(object viewModel);
    }
}
