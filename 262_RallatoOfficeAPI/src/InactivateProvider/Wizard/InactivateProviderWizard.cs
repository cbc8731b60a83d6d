/*
 * Opens the provider-inactivation wizard over a native parent window and reports whether it
 * succeeded. One new database connection is shared by the unit of work, the options service and
 * the audit log service. The inactivator is built from these, and its inactivation context becomes
 * the data context of the wizard view. A presenter then runs the view modally and the chosen
 * replacement provider id is read back. Errors are shown in message boxes instead of being passed
 * to the caller.
 */
using System;
using System.Windows.Forms;
using AuditProvider.Service;
using Rallato.Common;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Wizard.Presenters;
using Rallato.Office.API.InactivateProvider.Wizard.Views;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;

namespace Rallato.Office.API.InactivateProvider.Wizard
{
    public static class InactivateProviderWizard
    {
        /// <summary>
        /// This overload discards the replacement provider id that the internal overload returns.
        /// </summary>
        public static bool Launch(IntPtr parentHandle, string providerId)
        {
            string s;
            return Launch(parentHandle, providerId, out s);
        }

        internal static bool Launch(IntPtr parentHandle, string providerId, out string replacementProvider)
        {
            bool result = false;
            // The out parameter is set before the try block, so it has a value on every path,
            // including when an exception is caught.
            replacementProvider = null;

            try
            {
                // Wrapping the raw handle lets the native window serve as the WinForms owner when
                // the presenter launches the wizard.
                var parentWindow = new NativeWindow();
                parentWindow.AssignHandle(parentHandle);
                var dbConnection = Manager.GetNewConnection();
                var unitOfWork = new InactivateProviderUnitOfWork(dbConnection);
                var dbOptionsProvider = new DBOptionsProviderService(dbConnection);
                var auditLogService = new AuditLogService(dbConnection);

                // Only the first four characters of providerId are passed to the inactivator.
                var inactivator = new ProviderInactivator(providerId.Substring(0, 4), null, unitOfWork, dbOptionsProvider, auditLogService)
                {
                    DefaultChargeAdjustmentId = RallatoSysCache.Practice.PrePayAdjDebitID,
                    DefaultCreditAdjustmentId = RallatoSysCache.Practice.PrePayAdjCreditID,
                };

                // The context is fetched before the view is built because it becomes the view's
                // DataContext.
                var inactivateContext = inactivator.GetInactivationContext();
                var inactivateProviderWizard = new InactivateProviderWizardView()
                {
                    DataContext = inactivateContext
                };
                var inactivateProviderPresenter =
                    new InactivateProviderWizardPresenter(inactivateProviderWizard, inactivator, unitOfWork);

                result = inactivateProviderPresenter.Launch(true, parentWindow);
                // This is read after the presenter's Launch returns, so it reflects what was
                // chosen in the wizard.
                replacementProvider = inactivator.ReplacementProviderId;
            } 
            catch (InactivateProviderException inEx)
            {
                MessageBox.Show(inEx.Message, Properties.Resources.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A non-critical inactivation error still returns true after the message is shown,
                // and a critical one returns false.
                result = !inEx.IsCritical;
            }
            catch (Exception)
            {
                // Any other exception gets a generic message naming the provider, and result stays
                // false.
                MessageBox.Show(string.Format(Properties.Resources.HandledExceptionMessage, providerId.Substring(0, 4)), Properties.Resources.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }
    }
}
