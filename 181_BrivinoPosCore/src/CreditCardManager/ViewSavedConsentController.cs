/*
 * Opens a signed consent form by id through ViewSavedConsentUseCase. The static Factory is how the
 * card manager view model creates this controller.
 */
using Brivino.Core;

namespace Brivino.Pos.Core.CreditCardManager
{
    public class ViewSavedConsentController : IViewSaveConsentController
    {
        private readonly ViewSavedConsentUseCase viewSavedConsentUseCase;

        public static IFactory<IViewSaveConsentController> Factory { get; set; }

        public ViewSavedConsentController(ViewSavedConsentUseCase viewSavedConsentUseCase)
        {
            this.viewSavedConsentUseCase = viewSavedConsentUseCase;
        }

        public void Execute(int signedConsentId)
        {
            viewSavedConsentUseCase.ShowSignedConsentForm(signedConsentId);
        }
    }
}
