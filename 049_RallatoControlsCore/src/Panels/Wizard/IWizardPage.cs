using System;
using System.Windows.Forms;

namespace Rallato.Controls.Core.Panels.Wizard
{

    /// <summary>
    /// Defines a Wizard page
    /// </summary>
    public interface IWizardPage
    {

        /// <summary>
        /// Gets the wizard container
        /// </summary>
        WizardControl Wizard { get; }

        /// <summary>
        /// Gets the DataContext
        /// </summary>
        Object DataContext { get; set; }

        /// <summary>
        /// Gets or sets the page content
        /// </summary>
        Control Content { get; set; }

        /// <summary>
        /// Gets or sets the page title
        /// </summary>
        String Title { get; set; }

        /// <summary>
        /// Gets or sets a flag identifying if the page should be enabled
        /// </summary>
        Boolean IsEnabled { get; set; }

        /// <summary>
        /// Identifies if the page is a summary page with all wizard data readonly
        /// </summary>
        Boolean IsSummaryPage { get; }

        /// <summary>
        /// Identifies if the next button should be visible for the summary page
        /// </summary>
        Boolean IsNextButtonVisible { get; }

        /// <summary>
        /// Identifies if the back button should be visible for the summary page
        /// </summary>
        Boolean IsBackButtonVisible { get; }

        /// <summary>
        /// Identifies if the commit button should be visible for the summary page
        /// </summary>
        Boolean IsCommitButtonVisible { get; }

        /// <summary>
        /// Identifies if the cancel button should be visible for the summary page
        /// </summary>
        Boolean IsCancelButtonVisible { get; }

        /// <summary>
        /// Identifies if the wizard page should inherit the wizard button visibility
        /// </summary>
        Boolean InheritButtonVisibility { get; }

    }

}
