/*
 * View model for the consent checkbox dialog: GaveConsent holds the checkbox answer that the
 * presenter reads back, and InfoButtonCommand opens the text-consent information through
 * OpenTextConsentController.
 */
namespace Pelnero.BillingStatements.VerifyStatements
{
    using System.Windows.Input;
    using Pelnero.BillingStatements.Settings;
    using Brivino.Gui.Mvvm;

    public class LaunchGuarantorConsentCheckboxDialogViewModel : BaseViewModel
    {
        private ICommand infoButtonCommand;

        public LaunchGuarantorConsentCheckboxDialogViewModel(IInvoker invoker) : base(invoker)
        {
            
        }

        public bool GaveConsent { get; set; }

        public ICommand InfoButtonCommand
        {
            // The command is created on first access and reused afterwards.
            get { return infoButtonCommand ?? (infoButtonCommand = CommandFactory.Make(InfoButton)); }
        }

        private void InfoButton()
        {
            Pelnero.BillingStatements.Settings.OpenTextConsentController.Factory.Make().Execute();
        }
    }
}
