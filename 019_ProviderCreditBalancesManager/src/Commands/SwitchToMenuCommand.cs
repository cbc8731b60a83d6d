using System;
using System.Windows.Input;

namespace ProviderCreditBalancesManager.Commands
{
    public class SwitchToMenuCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// A null or wrong-typed parameter returns false here,
        /// unlike Execute, which throws ArgumentException.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            // Only the modules and extensions listed below need a guarantor. All others can run
            // when GuarantorID is 0.
            if (!(parameter is SwitchToParam))
            {
                return false;
            }

            SwitchToParam param = (SwitchToParam)parameter;

            if (param.IsSwitchToModule())
            {
                // These modules require a non-zero guarantor to launch
                if (param.PelneroModule == Rallato.Common.EPelneroModule.Chart ||
                    param.PelneroModule == Rallato.Common.EPelneroModule.RecurringTaskManager ||
                    param.PelneroModule == Rallato.Common.EPelneroModule.Ledger ||
                    param.PelneroModule == Rallato.Common.EPelneroModule.ReferralManager)
                {
                    return param.GuarantorID != 0;
                }
            }
            else if (param.PelneroExtension == Rallato.Common.EPelneroExtension.Prescriptions ||
                     param.PelneroExtension == Rallato.Common.EPelneroExtension.PatientAlerts)
            {
                // These will assert on no guarantor currently, so just don't allow them to launch.
                return param.GuarantorID != 0;
            }

            return true;
        }

        public void Execute(object parameter)
        {
            if (!(parameter is SwitchToParam))
            {
                throw new ArgumentException("Wrong parameter type", "parameter");
            }

            SwitchToParam param = (SwitchToParam)parameter;

            if (param.IsSwitchToModule())
            {
                // The bool result of the switch methods is discarded.
                SwitchToModule(param.ParentWindowHandle, param.PelneroModule, param.GuarantorID);
            }
            else
            {
                SwitchToExtension(param.ParentWindowHandle, param.PelneroExtension, param.GuarantorID);
            }
        }

        /// <summary>
        /// This method will switch to a new module on the requested guarantor (or a default
        /// one).
        /// </summary>
        /// <param name="parentHandle">The Window Handle of the parent.</param>
        /// <param name="module">The module to switch to.</param>
        /// <param name="guarantorID">The guarantor ID to switch to.</param>
        /// <returns>True if it was able to successfully switch to that module.</returns>
        private bool SwitchToModule(IntPtr parentHandle, Rallato.Common.EPelneroModule module, int guarantorID)
        {
            string commandLineParams = string.Empty;

            if (module == Rallato.Common.EPelneroModule.ApplicationSettings)
            {
                commandLineParams = "/s";
            }
            else if (module == Rallato.Common.EPelneroModule.DisplayManager)
            {
                commandLineParams = "/s " + guarantorID;
            }
            else if (module == Rallato.Common.EPelneroModule.ReportFilter)
            {
                // No space is put before /DATE0, so it follows the handle value directly, e.g.
                // "/ID12 /CHND1234/DATE0".
                commandLineParams = "/ID" + guarantorID + " /CHND" + parentHandle + "/DATE0";
            }
            else if (module == Rallato.Common.EPelneroModule.OfficeJournal)
            {
                commandLineParams = "/K=DTXOJ";
                if (guarantorID != 0)
                {
                    // Appended with no space, e.g. guarantor 12 gives "/K=DTXOJ/V=12".
                    commandLineParams += "/V=" + guarantorID;
                }
            }
            else if (module == Rallato.Common.EPelneroModule.ReferralManager)
            {
                Rallato.Shared.Legacy.ReferralFuncs.LaunchPatientNameReferralDlg(guarantorID);
                // Referral still goes on to the launcher below, with an empty command line.
                new Rallato.POAssist.Patient(guarantorID).Kludge_RefreshPatientReferral();
            }
            else if (module == Rallato.Common.EPelneroModule.Home && (guarantorID == 0))
            {
                commandLineParams = string.Empty;
            }
            else
            {
                // GuarantorID is already an int, so Convert.ToInt32 leaves it unchanged, e.g.
                // "/ID12".
                commandLineParams = "/ID" + Convert.ToInt32(guarantorID);
            }

            return Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp(Rallato.Common.EPelneroModuleExtensions.GetApplicationString(module), commandLineParams);
        }

        /// <summary>
        /// This method handles switching to an extension.
        /// </summary>
        /// <param name="parentHandle">The parent to use when creating a recall
        /// extension.</param>
        /// <param name="extension">The extension to display.</param>
        /// <param name="guarantorID">The guarantor to use in the display.</param>
        /// <returns>True if switching to the extension was successful.</returns>
        private bool SwitchToExtension(IntPtr parentHandle, Rallato.Common.EPelneroExtension extension, int guarantorID)
        {
            switch (extension)
            {
                case Rallato.Common.EPelneroExtension.ContinuingCare:
                    Rallato.Shared.Legacy.LegacyFuncs.CreateRecallDisplay(parentHandle, guarantorID);
                    break;

                case Rallato.Common.EPelneroExtension.pelneRolink:
                    Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroLink();
                    break;

                case Rallato.Common.EPelneroExtension.PatientAlerts:
                    Rallato.Shared.Legacy.LegacyFuncs.SetupPatientAlert(parentHandle, guarantorID);
                    break;

                case Rallato.Common.EPelneroExtension.Prescriptions:
                    Rallato.Rx.RxPatView.LaunchRxPatView(guarantorID);
                    break;

                case Rallato.Common.EPelneroExtension.SendMessages:
                    Rallato.Shared.UIPOAssist.PatientSendEMail.SendPatientEMail(new Rallato.POAssist.Patient(guarantorID), Rallato.Common.EPelneroModule.Home, false, 0);
                    break;

                default:
                    // An extension not listed here throws, so every extension that can be passed
                    // in needs a case.
                    throw new ArgumentException("Attempt to switch to unknown extension.");
            }

            // Always returns false, even when the extension opened.
            return false;
        }

        public struct SwitchToParam
        {
            // Fields
            public int GuarantorID;
            public Rallato.Common.EPelneroModule PelneroModule;
            public Rallato.Common.EPelneroExtension PelneroExtension;
            public IntPtr ParentWindowHandle;

            /// <summary>
            /// Extension is used whenever PelneroModule is Undefined, so a module must be set for
            /// module launches.
            /// </summary>
            public bool IsSwitchToModule()
            {
                // Zero is never a valid EPelneroModule but always a valid EPelneroExtension, which makes a nice switch.
                return this.PelneroModule != Rallato.Common.EPelneroModule.InvalidModule;
            }
        }
    }
}
