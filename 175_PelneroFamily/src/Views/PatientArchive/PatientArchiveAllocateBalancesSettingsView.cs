/*
 * Wizard page that hosts an allocate-balances settings control and hands it to a presenter through
 * its view interface. The presenter can also enable or disable the hosting wizard's Next button.
 * The page's NavigatedTo and NavigatedFrom interface events are passed through to the base
 * control's own events.
 */
using System.Windows.Forms;
using Pelnero.Family.Properties;

namespace Pelnero.Family.Views.PatientArchive
{
    /// <summary>
    /// Implements the IPatientArchiveAllocateBalancesSettings interface.
    /// </summary>
    public partial class PatientArchiveAllocateBalancesSettingsView : Rallato.Controls.Core.Panels.Wizard.WizardPageUserControl, IPatientArchiveAllocateBalancesSettingsView
    {
        /// <summary>
        /// Initializes a new instance of the PatientArchiveAllocateBalancesSettingsView class.
        /// </summary>
        public PatientArchiveAllocateBalancesSettingsView()
        {
            // Required designer initialization code
            this.InitializeComponent();
            // The designer sets a placeholder title, so the localized title must be assigned after
            // InitializeComponent runs.
            this._allocateBalancesSettings.Text = Resources.PatientArchiveWizardAllocateBalancesSettingsTitle;
        }

        /// <summary>
        /// <see cref="Pelnero.Family.Views.PatientArchive.IPatientArchiveAllocateBalancesSettingsView.AllocateBalancesView" />
        /// </summary>
        public Rallato.AccountAPI.Settings.Views.IAllocateBalancesView AllocateBalancesView
        {
            get
            {
                return this._allocateBalancesSettings as Rallato.AccountAPI.Settings.Views.IAllocateBalancesView;
            }
        }

        /// <summary>
        /// Gets or sets value, indicates whether Next button is enabled.
        /// </summary>
        public bool IsNextEnabled
        {
            // The button belongs to the hosting wizard, reached through Page.Wizard, so the page
            // must already be attached to a wizard when this is read or set.
            get { return this.Page.Wizard.NextButton.Enabled; }
            set { this.Page.Wizard.NextButton.Enabled = value; }
        }

        /// <summary>
        /// Handlers added through the interface go straight to the base control's event, so both
        /// routes share one subscriber list.
        /// </summary>
        event Rallato.Common.MVPCore.ViewEventHandler Rallato.Common.MVPCore.IWizardPageView.NavigatedTo
        {
            add { this.NavigatedTo += value; }
            remove { this.NavigatedTo -= value; }
        }

        event Rallato.Common.MVPCore.ViewEventHandler Rallato.Common.MVPCore.IWizardPageView.NavigatedFrom
        {
            add { this.NavigatedFrom += value; }
            remove { this.NavigatedFrom -= value; }
        }
    }
}
