using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Family.Properties;
using Rallato.Controls.Welvavel;

namespace Pelnero.Family.Views.PatientArchive
{
    /// <summary>
    /// Implements the IPatientArchiveInsuranceCheckView interface.
    /// </summary>
    public partial class PatientArchiveInsuranceCheckView : Rallato.Controls.Core.Panels.Wizard.WizardPageUserControl, IPatientArchiveInsuranceCheckView
    {
        /// <summary>
        /// Initializes a new instance of the PatientArchiveInsuranceCheckView class.
        /// </summary>
        public PatientArchiveInsuranceCheckView()
        {
            // Required designer initialization code
            this.InitializeComponent();

            // Localizing text strings as we are using the Label in the FlowLayout controll.
            // Can not expect "TextAlign" benefit if using the Label in AutoSize mode.
            this._headerlabel.Text = Resources.PatientArchiveWizardInsuranceSubscriberWarning;
            // Resource text replaces the designer placeholders, since the labels auto-size inside
            // the flow layout.
            this._familyCheckLabel.Text = Resources.PatientArchiveWizardInsuranceSubscriberFamilyCheckText;
            this._guarantorHintLabel.Text = Resources.ViewGuarantorHintText;
        }

        /// <summary>
        /// <see cref="Pelnero.Family.Views.PatientArchive.IPatientArchiveInsuranceCheckView.InsuranceUsers" />
        /// </summary>
        public IEnumerable<IDisplayPatient> InsuranceUsers
        {
            get 
            {
                // Yields null if the list holds something other than an IDisplayPatient sequence.
                return this._insuranceUsersList.Objects as IEnumerable<IDisplayPatient>;
            }
            set 
            {
                // Sorted by display name before binding; a null value throws here because OrderBy
                // rejects a null source.
                this._insuranceUsersList.Objects = value.OrderBy( p => p.DisplayName );
            }
        }

        /// <summary>
        /// Formats the cell.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FormatCellEventArgs"/> instance containing the event data.</param>
        private void OnInsuranceUsersCellFormat( object sender, FormatCellEventArgs e )
        {
            // The list has only this column, but the check keeps other columns from being
            // overwritten.
            if( e.Column == this._insuranceUsersNameColumn )
            {
                // Each model is assumed to be an IDisplayPatient; any other object gives null and
                // the next line throws.
                IDisplayPatient itemSource = e.Model as IDisplayPatient;
                // The column's AspectName is empty, so the name text is set here rather than
                // bound.
                e.Item.Text = itemSource.DisplayName;
            }
        }

        /// <summary>
        /// Forwards navigation to the base control's events, as on the other wizard pages.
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
