namespace Rallato.Controls.Core.Panels.Wizard
{

    /// <summary>
    /// Defines a wizard page content
    /// </summary>
    public interface IWizardPageContent
    {

        /// <summary>
        /// Called when the wizard switches to this wizard page
        /// </summary>
        /// <param name="page">Current wizard page control instance</param>
        void OnNavigatedTo(IWizardPage page);

        /// <summary>
        /// Called when the wizard control changes away from this page
        /// </summary>
        /// <param name="page">Current wizard page control instance</param>
        void OnNavigatedFrom(IWizardPage page);

    }

}
