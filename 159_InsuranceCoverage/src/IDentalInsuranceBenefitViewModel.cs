/*
 * Contract for the view model behind the dental insurance benefit screen. From
 * IDirtySupportViewModel it takes change notification, the dirty and valid flags, Save and
 * Refresh. It adds screen state: subscriber and patient details, benefit begin dates with their
 * checked flags, button enablement and text, help topic, and commands. Each tab's data comes from
 * a child view model, and several tabs have separate in-network and out-of-network instances.
 */
using System;
using System.Windows.Input;
using Rallato.Common.Insurance;
using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage
{
    public interface IDentalInsuranceBenefitViewModel : IDirtySupportViewModel
        {
            /// <summary>
            /// This is one of the few settable members. Most state here is get-only, so views read
            /// it rather than set it.
            /// </summary>
            bool ClaimDetailView { get; set; }


            bool SaveButtonEnabled { get; }
            bool UndoButtonEnabled { get; }


            bool IsSubscriberInfoEditable { get; }

			bool IsEditMode { get; }
            bool ShowInsuranceSwitchButton { get; }
            bool HasSecondaryInsurance { get; }
            string SwitchInsuranceButtonText { get; }
            string PatientName { get; }
            bool AssignmentOfBenefitsChecked { get; set; }
            bool ReleaseOfInformationChecked { get; set; }
            string SubscriberName { get; }
            string SubscriberIdNum { get; set; }

            /// <summary>
            /// The date is nullable, so an unset begin date can be represented. Each date has a
            /// matching IsChecked flag below.
            /// </summary>
            DateTime? SubscriberBenefitBeginDate
            {
                get; set;
            }

            DateTime? PatientBenefitBeginDate
            {
                get; set;
            }

            bool PatientBenefitBeginDateIsChecked
            {
                get; set;
            }

            bool SubscriberBenefitBeginDateIsChecked
            {
                get; set;
            }

            bool WithoutPatient { get; }

            /// <summary>
            /// Child view models for the tabs. Deductibles, exceptions, coverage and payment tables
            /// each come as an in-network and an out-of-network pair of the same interface type.
            /// </summary>
            InsuranceCoverage.Interfaces.IInsurancePlanViewModel PlanDetailViewModel { get; }
            InsuranceCoverage.Interfaces.IInsuranceMaxAndDedViewModel DeductiblesViewModel { get; }
            InsuranceCoverage.Interfaces.IInsuranceMaxAndDedViewModel DeductiblesOutOfNetworkViewModel { get; }
            InsuranceCoverage.Interfaces.IInsuranceExceptionsViewModel InsuranceExceptionViewModel { get; }
            InsuranceCoverage.Interfaces.IInsuranceExceptionsViewModel InsuranceExceptionOutOfNetworkViewModel { get; }
            InsuranceCoverage.Interfaces.ICoverageTableViewModel InsuranceCoverageViewModel { get; }
            InsuranceCoverage.Interfaces.ICoverageTableViewModel CoveragesOutOfNetworkViewModel { get; }
            InsuranceCoverage.Interfaces.IPaymentTableViewModel PaymentTableViewModel { get; }
            InsuranceCoverage.Interfaces.IPaymentTableViewModel PaymentTableOutOfNetworkViewModel { get; }
            InsuranceCoverage.Interfaces.IInsuranceNoteViewModel NotesViewModel { get; }             


            string Title { get; }
            string RefreshText { get; }
            bool ShowSubscriberPane { get; }
        /// <summary>
        /// CurrentPage is settable, so the active page can change from outside. It is the same
        /// EInsurancePage type that InsurancePlanController.Execute takes as defaultPage.
        /// </summary>
        EInsurancePage CurrentPage { get; set; }
            EInsurancePosition InsurancePosition { get; }

            /// <summary>
            /// These are bound through System.Windows.Input.ICommand. The save and undo enable
            /// flags above are separate properties.
            /// </summary>
            ICommand SaveCommand { get; }
            ICommand RefreshCommand { get; }
            ICommand SwitchInsuranceCommand { get; }
            ICommand LaunchContinuingCreditCommand { get; }

          
        string DateFormat { get; }


			bool CancelClose();
     
			bool IsOrphaned { get; }
            bool BenefitBeginDateEnabled { get; }
            bool UpdateSecondaryAvailable { get; }
            /// <summary>
            /// UpdateSecondary is settable and sits beside UpdateSecondaryAvailable.
            /// IInsuranceService.SaveBenefits takes an updateSecondary flag.
            /// </summary>
            bool UpdateSecondary { get; set; }
            bool SubscriberIdUnmasked { get; }
            string SaveButtonText { get; }
            string HelpFile { get; }
            string HelpTopic { get; }
            string EditButtonToolTipText { get; }
            /// <summary>
            /// This flag goes with the OutOfNetwork child view models above.
            /// </summary>
            bool IsOutOfNetworkAvailable { get; }
        }
}
