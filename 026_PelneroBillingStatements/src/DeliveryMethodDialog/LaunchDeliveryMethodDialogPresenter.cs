/*
 * Turns the dialog model into a LaunchDeliveryMethodDialogViewModel and shows it. Present builds
 * the view model with the same view and command factory the presenter was given, then passes it to
 * the view's View method. Most values are copied across unchanged. Consent is written to both
 * OriginalHasGuarantorConsent and HasGuarantorConsent, and two flags are derived from whether the
 * current method is PracticeDefault.
 */
using Pelnero.BillingStatements.DeliveryMethodDialog;
using Rallato.Common.QuickBill;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchDeliveryMethodDialogPresenter
    {
        private readonly IDeliveryMethodView deliveryMethodView;
        private readonly Brivino.Gui.Mvvm.ICommandFactory commandFactory;

        public LaunchDeliveryMethodDialogPresenter(IDeliveryMethodView deliveryMethodView,
            Brivino.Gui.Mvvm.ICommandFactory commandFactory)
        {
            this.deliveryMethodView = deliveryMethodView;
            this.commandFactory = commandFactory;
        }

        public void Present(LaunchDeliveryMethodDialogModel launchDeliveryMethodDialogModel)
        {
            var vm = BuildViewModel(launchDeliveryMethodDialogModel); 

            deliveryMethodView.View(vm);
        }

        private LaunchDeliveryMethodDialogViewModel BuildViewModel(LaunchDeliveryMethodDialogModel launchDeliveryMethodDialogModel)
        {
            // These locals only rename model values; note that EmailStatementsEnabled feeds the
            // view model's EstatementsEnabled.
            var practiceDefaultDeliveryMethod = launchDeliveryMethodDialogModel.DefaultDeliveryMethod;
            var estatementsEnabled = launchDeliveryMethodDialogModel.EmailStatementsEnabled;
            var mailStatementsEnabled = launchDeliveryMethodDialogModel.MailStatementsEnabled;
            var textStatementsEnabled = launchDeliveryMethodDialogModel.TextStatementsEnabled;

            // Both derived flags follow the same test. A method other than PracticeDefault sets
            // SkipLoadingPracticeDefaultOnFirstTimeIn and CustomIsChecked to true; PracticeDefault
            // sets both to false.
            return new LaunchDeliveryMethodDialogViewModel(deliveryMethodView, commandFactory)
            {
                DeliveryMethod = launchDeliveryMethodDialogModel.DeliveryMethod,
                SkipLoadingPracticeDefaultOnFirstTimeIn = launchDeliveryMethodDialogModel.DeliveryMethod != DeliveryMethod.PracticeDefault,
                CustomIsChecked = launchDeliveryMethodDialogModel.DeliveryMethod != DeliveryMethod.PracticeDefault,
                OriginalHasGuarantorConsent = launchDeliveryMethodDialogModel.HasGuarantorConsent,
                HasGuarantorConsent = launchDeliveryMethodDialogModel.HasGuarantorConsent,
                GuarantorId = launchDeliveryMethodDialogModel.GuarantorId,
                EstatementsEnabled = estatementsEnabled,
                MailStatementsEnabled = mailStatementsEnabled,
                TextStatementsEnabled = textStatementsEnabled,
                PracticeDefaultDeliveryMethod = practiceDefaultDeliveryMethod
            };
        }
    }
}
