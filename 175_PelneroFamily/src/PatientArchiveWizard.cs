using Rallato.OptionProvider.Services;
using Rallato.POAssist;
using Rallato.Persist.Core;
using System;
using System.Windows.Forms;
using Pelnero.Family.Business.PatientArchive;
using Pelnero.Family.Data;
using Pelnero.Family.Presenters.PatientArchive;
using Pelnero.Family.Properties;
using Pelnero.Family.Views.PatientArchive;

namespace Pelnero.Family
{
    /// <summary>
    /// This class is used to launch the Patient Archive wizard.
    /// </summary>
    public static class PatientArchiveWizard
    {
        /// <summary>
        /// Launches the patient archive wizard.
        /// </summary>
        /// <param name="parentHandle">The handle of the parent window.</param>
        /// <param name="patientId">The ID of the patient to start the wizard with.</param>
        /// <returns></returns>
        public static bool Launch( IntPtr parentHandle, int patientId )
        {
            // Stays false unless the wizard is confirmed or a non-critical archive exception is
            // caught, so every other path reports failure to the caller.
            bool success = false;
            try
            {
                // Wraps the caller's raw window handle so the wizard can be owned by the main
                // window.
                var handle = new NativeWindow();
                handle.AssignHandle( parentHandle );

                // The unit of work and the option provider share this one connection, so the
                // wizard's reads and the archive run against the same connection.
                var connection = Manager.GetNewConnection();
                var unitOfWork = new PatientArchiveUnitOfWork( connection );
                var optProvider = new DBOptionsProviderService( connection );

                var archivator = new Business.PatientArchive.PatientArchivator( patientId, unitOfWork, optProvider );
                // These defaults are set before the context is built, since the context is taken
                // from this archivator.
                archivator.DefaultChargeAdjustmentId = RallatoSysCache.Practice.PrePayAdjDebitID;
                archivator.DefaultCreditAdjustmentId = RallatoSysCache.Practice.PrePayAdjCreditID;

                var context = archivator.GetArchivationContext();

                // The view and the presenter receive the same context instance, so choices made on
                // the pages reach the archivator through it.
                var wizard = new Pelnero.Family.Presenters.PatientArchive.PatientArchiveWizardPresenter( new Pelnero.Family.Views.PatientArchive.PatientArchiveWizardView { Context = context }, context, unitOfWork );
                success = wizard.Launch( true, handle );
                if( success )
                {
                    // Archiving runs only after the user confirms; cancelling the wizard returns
                    // false and leaves the patient untouched.
                    archivator.Archive();
                }
            }
            catch( Pelnero.Family.Business.PatientArchive.PatientArchiveException ae )
            {
                // Not all archive exceptions are critical. For example the case when a patient has
                // been already archived while the user was changing options. We should continue
                // processing the main window Archive event handling for this case rather than closing
                // the application.
                MessageBox.Show( ae.Message, Resources.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error );
                // A non-critical archive failure still reports success, so the caller carries on
                // after the message is shown.
                success = !ae.IsCritical;
            }
            catch( Exception )
            {
                // Any other exception shows only a generic message, and its details are not kept.
                MessageBox.Show( Resources.DefaultErrorMessage, Resources.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error );
                success = false;
            }

            return success;
        }
    }
}
