using System.Windows.Forms;
using Pelnero.Family.Properties;

namespace Pelnero.Family.Views.PatientArchive
{
    /// <summary>
    /// Implements the IPatientArchiveCommitView interface.
    /// </summary>
    public partial class PatientArchiveCommitView : Rallato.Controls.Core.Panels.Wizard.WizardPageUserControl, IPatientArchiveCommitView
    {
        /// <summary>
        /// Initializes a new instance of the PatientArchiveCommitView class.
        /// </summary>
        public PatientArchiveCommitView()
        {
            // Required designer initialization code
            this.InitializeComponent();

            // Localizing text strings as we are using the Label in the FlowLayout controll.
            // Can not expect "TextAlign" benefit if using the Label in AutoSize mode.
            this._providerBalanceLabel.Text = Resources.PatientArchiveWizardNoProviderBalancesWarning;
            // These overwrite the designer placeholders; the archived text is replaced again by
            // SetArchivedWarningMode.
            this._archivedWarningLabel.Text = Resources.PatientArchiveWizardWillBeArchivedWarning;
            this._apptDeleteWarningLabel.Text = Resources.PatientArchiveWizardDeleteAppointmentsWarning;
            this._additionalinfoWarningLabel.Text = Resources.PatientArchiveWizardDeleteAdditionalInfoWarning;
        }

        /// <summary>
        /// <see cref="Pelnero.Family.Views.PatientArchive.IPatientArchiveCommitView.SetArchivedWarningMode" />
        /// </summary>
        public void SetArchivedWarningMode( bool hasBalance )
        {
            // Only this warning changes wording with the balance; the other labels are just shown
            // or hidden.
            if( hasBalance )
            {
                this._archivedWarningLabel.Text = Resources.PatientArchiveWizardWillBeArchivedWhenHasBalanceWarning;
            }
            else
            {
                this._archivedWarningLabel.Text = Resources.PatientArchiveWizardWillBeArchivedWarning;
            }
        }

        /// <summary>
        /// <see cref="Pelnero.Family.Views.PatientArchive.IPatientArchiveCommitView.ShowProviderBalanceWarning" />
        /// </summary>
        public bool ShowProviderBalanceWarning
        {
            // Visible reads back false while the page or a parent is hidden, even after it was set
            // to true.
            get { return this._providerBalanceLabel.Visible; }
            set { this._providerBalanceLabel.Visible = value; }
        }

        /// <summary>
        /// <see cref="Pelnero.Family.Views.PatientArchive.IPatientArchiveCommitView.ShowDeleteAppointmentsWarning" />
        /// </summary>
        public bool ShowDeleteAppointmentsWarning
        {
            // A hidden label takes no room in the top-down flow layout, so the remaining warnings
            // close up without gaps.
            get { return this._apptDeleteWarningLabel.Visible; }
            set { this._apptDeleteWarningLabel.Visible = value; }
        }

        /// <summary>
        /// <see cref="Pelnero.Family.Views.PatientArchive.IPatientArchiveCommitView.ShowDeleteAdditionalInfoWarning" />
        /// </summary>
        public bool ShowDeleteAdditionalInfoWarning
        {
            // This label covers continuing care, referrals and insurance together, so one flag
            // controls all three.
            get { return this._additionalinfoWarningLabel.Visible; }
            set { this._additionalinfoWarningLabel.Visible = value; }
        }

        /// <summary>
        /// Same forwarding as on the other wizard pages, so the presenter can react when the page
        /// is entered or left.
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
