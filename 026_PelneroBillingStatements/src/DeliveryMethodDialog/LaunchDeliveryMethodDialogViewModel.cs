/*
 * Drives the delivery method dialog. The Mail, E-Statement and Text checkboxes and the practice
 * default radio all read and write one DeliveryMethod value, and consent is compared with the
 * value it had when the dialog opened. Each setter that changes state raises notifications for the
 * derived properties that depend on it, so the OK button and the pink highlights re-evaluate. OK
 * writes a journal entry when consent changed, saves the delivery method and consent, then closes
 * the view. The consent history button opens a separate dialog for GuarantorId.
 */
using System.Windows.Input;
using Brivino.Gui.Mvvm;
using Rallato.Common.QuickBill;
using Pelnero.BillingStatements.Consent;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchDeliveryMethodDialogViewModel : BaseViewModel
    {
        /// <summary>
        /// The one value behind all three checkboxes; each checkbox setter rebuilds it through
        /// DeliveryMethodHelper.
        /// </summary>
        private DeliveryMethod deliveryMethod;
        private bool hasGuarantorConsent = false;
        /// <summary>
        /// When true, the next change of CustomIsChecked skips loading the practice default. That
        /// change then clears the flag, whichever way it went.
        /// </summary>
        public bool SkipLoadingPracticeDefaultOnFirstTimeIn = false;
        private bool customIsChecked;
        private ICommand openConsentHistoryCommand;
        private ICommand okCommand;

        public LaunchDeliveryMethodDialogViewModel(IInvoker invoker, ICommandFactory commandFactory) : base(invoker)
        {
            CommandFactory = commandFactory;
        }

        public LaunchDeliveryMethodDialogViewModel() : base(null)
        {
            
        }

        public DeliveryMethod DeliveryMethod
        {
            get
            {
                return deliveryMethod;
            }
            set
            {
                if (value != deliveryMethod)
                {
                    deliveryMethod = value;

                    // Every checkbox state, the practice default radio, the OK button and both
                    // highlights derive from this value, so all are raised again.
                    NotifyPropertyChanged(nameof(DeliveryMethod));
                    NotifyPropertyChanged(nameof(DeliveryMethodIsPracticeDefault));
                    NotifyPropertyChanged(nameof(MailCheckboxChecked));
                    NotifyPropertyChanged(nameof(EmailCheckboxChecked));
                    NotifyPropertyChanged(nameof(TextCheckboxChecked));
                    NotifyPropertyChanged(nameof(IsOkButtonEnabled));
                    NotifyPropertyChanged(nameof(ShowHighlightingIfCustomRadioCheckedButNoSubCheckBoxesChecked));
                    NotifyPropertyChanged(nameof(ShowHighlightingIfDeliveryMethodIsTextButConsentNotGiven));
                }
            }
        }

        /// <summary>
        /// Only a true value acts, resetting the method to PracticeDefault and unchecking Custom;
        /// false leaves everything as it is.
        /// </summary>
        public void SetToPracticeDefaultDeliveryMethod(bool isChecked)
        {
            if (isChecked)
            {
                DeliveryMethod = DeliveryMethod.PracticeDefault;
                CustomIsChecked = false;
            }
        }

        public DeliveryMethod PracticeDefaultDeliveryMethod { get; set; }

        /// <summary>
        /// True only when the method is PracticeDefault and Custom is unchecked, so checking Custom
        /// turns this off even while the method still equals PracticeDefault.
        /// </summary>
        public bool DeliveryMethodIsPracticeDefault {
            get
            {
                return DeliveryMethod == DeliveryMethod.PracticeDefault && !CustomIsChecked;
            }
            set
            {
                SetToPracticeDefaultDeliveryMethod(value);
            }
        }

        /// <summary>
        /// Reads false whenever mail statements are disabled, whatever the method holds. The setter
        /// ignores that flag and rewrites DeliveryMethod. The E-Statement and Text checkboxes below
        /// follow the same pattern with their own enabled flags.
        /// </summary>
        public bool MailCheckboxChecked {
            get
            {
                return MailStatementsEnabled && DeliveryMethodHelper.IsMailSelected(DeliveryMethod);
            }
            set
            {
                DeliveryMethod = DeliveryMethodHelper.SetMailSelected(DeliveryMethod, value);
            }
        }

        public bool EmailCheckboxChecked {
            get
            {
                return EstatementsEnabled && DeliveryMethodHelper.IsEmailSelected(DeliveryMethod);
            }
            set
            {
                DeliveryMethod = DeliveryMethodHelper.SetEmailSelected(DeliveryMethod, value);
            }
        }

        public bool TextCheckboxChecked {
            get
            {
                return TextStatementsEnabled && DeliveryMethodHelper.IsTextSelected(DeliveryMethod);
            }
            set
            {
                DeliveryMethod = DeliveryMethodHelper.SetTextSelected(DeliveryMethod, value);
            }
        }

        /// <summary>
        /// Consent as it was when the dialog opened; Ok compares against it to decide whether to
        /// journal a change.
        /// </summary>
        public bool OriginalHasGuarantorConsent { get; set; }

        public bool HasGuarantorConsent
        {
            get
            {
                return hasGuarantorConsent;
            }
            set
            {
                if (value != hasGuarantorConsent)
                {
                    hasGuarantorConsent = value;

                    NotifyPropertyChanged(nameof(HasGuarantorConsent));
                    NotifyPropertyChanged(nameof(IsOkButtonEnabled));
                    NotifyPropertyChanged(nameof(ShowHighlightingIfCustomRadioCheckedButNoSubCheckBoxesChecked));
                    NotifyPropertyChanged(nameof(ShowHighlightingIfDeliveryMethodIsTextButConsentNotGiven));
                }
            }
        }

        public bool CustomIsChecked
        {
            get
            {
                return customIsChecked;
            }
            set
            {
                if (value != customIsChecked)
                {
                    customIsChecked = value;

                    // We WANT "Custom" to be automatically checked if any of the sub-options (Mail, E-Statement, Text) got
                    // checked or unchecked, but we don't want it to automatically inherit the checked state of the
                    // practice default if those sub-boxes are checked/unchecked. We also need to skip that auto-checking
                    // procedure for the very first time we check the "Custom" radio button on this management dialog,
                    // because the default delivery method (as set in DirectPrint) will never match anyway. And the
                    // ShowHighlightingIfCustomRadioCheckedButNoSubCheckBoxesChecked logic will handle any case
                    // where the user tries to save no checks for the practice default.

                    if (customIsChecked && !SkipLoadingPracticeDefaultOnFirstTimeIn)
                    {
                        // Example: with the skip flag false and a practice default holding Mail
                        // and Text, checking Custom loads that value, so the Mail and Text boxes
                        // show checked and become editable.
                        DeliveryMethod = PracticeDefaultDeliveryMethod;
                    }
                    // Cleared on every change, unchecking included, so the skip lasts for one
                    // transition only.
                    SkipLoadingPracticeDefaultOnFirstTimeIn = false;

                    // The three enabled flags depend on Custom, so they are raised here but not in
                    // the DeliveryMethod setter.
                    NotifyPropertyChanged(nameof(CustomIsChecked));
                    NotifyPropertyChanged(nameof(IsOkButtonEnabled));
                    NotifyPropertyChanged(nameof(MailCheckboxEnabled));
                    NotifyPropertyChanged(nameof(EmailCheckboxEnabled));
                    NotifyPropertyChanged(nameof(TextCheckboxEnabled));
                    NotifyPropertyChanged(nameof(MailCheckboxChecked));
                    NotifyPropertyChanged(nameof(EmailCheckboxChecked));
                    NotifyPropertyChanged(nameof(TextCheckboxChecked));
                    NotifyPropertyChanged(nameof(ShowHighlightingIfCustomRadioCheckedButNoSubCheckBoxesChecked));
                    NotifyPropertyChanged(nameof(ShowHighlightingIfDeliveryMethodIsTextButConsentNotGiven));
                }
            }
        }

        public ICommand OpenConsentHistoryCommand
        {
            get
            {
                // Created on first read and cached, so every read returns the same command
                // instance.
                return openConsentHistoryCommand ?? (openConsentHistoryCommand = CommandFactory.Make(OpenConsentHistory));
            }
        }

        /// <summary>
        /// Reached through the consent history controller's static Factory, which must be assigned;
        /// it shows journal text for the current GuarantorId.
        /// </summary>
        private void OpenConsentHistory()
        {
            LaunchConsentHistoryDialogController
               .Factory
               .Make()
               .Execute(GuarantorId);
        }

        public ICommand OkCommand
        {
            get
            {
                return okCommand ?? (okCommand = CommandFactory.Make<IClosable>(Ok));
            }
        }

        /// <summary>
        /// The journal entry is written before the delivery method is saved, and the view closes
        /// only after both calls return; an exception from either propagates and leaves the dialog
        /// open.
        /// </summary>
        private void Ok(IClosable view)
        {
            // Ticking consent and then clearing it again before OK leaves it equal to the
            // original, so no journal entry is written.
            if (HasGuarantorConsent != OriginalHasGuarantorConsent)
            {
                var saveJournalController = SaveConsentToOfficeJournalController.Factory.Make();
                if (HasGuarantorConsent)
                {
                    saveJournalController.AddedConsent(GuarantorId);
                }
                else
                {
                    saveJournalController.RemovedConsent(GuarantorId);
                }

            }

            // Saved on every OK, whether or not anything changed.
            SaveDeliveryMethodController
                .Factory
                .Make()
                .Save(DeliveryMethod, HasGuarantorConsent);
            view.CloseView();
        }

        /// <summary>
        /// Uses the shown Text checkbox state, so a Text selection while text statements are
        /// disabled does not count.
        /// </summary>
        public bool DeliveryMethodIsTextButConsentNotGiven
        {
            get
            {
                return TextCheckboxChecked && !HasGuarantorConsent;
            }
        }

        /// <summary>
        /// Example: Custom checked with Mail selected in DeliveryMethod but mail statements
        /// disabled reads all three boxes as unchecked, so this is true and OK is disabled.
        /// </summary>
        public bool CustomRadioCheckedButNoSubCheckBoxesChecked
        {
            get
            {
                return CustomIsChecked && (!EmailCheckboxChecked && !MailCheckboxChecked && !TextCheckboxChecked);
            }
        }

        /// <summary>
        /// Returns a colour name string, "LightPink" for the invalid state and "White" otherwise.
        /// </summary>
        public string ShowHighlightingIfCustomRadioCheckedButNoSubCheckBoxesChecked {
                get
                {
                    if (CustomRadioCheckedButNoSubCheckBoxesChecked)
                    {
                        return "LightPink";
                    }
                    else
                    {
                        return "White";
                    }
                }
            }

        public string ShowHighlightingIfDeliveryMethodIsTextButConsentNotGiven
        {
            get
            {
                if (DeliveryMethodIsTextButConsentNotGiven)
                {
                    return "LightPink";
                }
                else
                {
                    return "White";
                }
            }
        }

        /// <summary>
        /// Either invalid state blocks OK. For example, Text checked without consent disables it
        /// until consent is ticked or Text is cleared.
        /// </summary>
        public bool IsOkButtonEnabled
        {
            get
            {
                return !DeliveryMethodIsTextButConsentNotGiven && !CustomRadioCheckedButNoSubCheckBoxesChecked;
            }
        }

        public int GuarantorId { get; set; }
        /// <summary>
        /// A sub-checkbox is editable only while Custom is checked and its statement type is
        /// enabled.
        /// </summary>
        public bool EmailCheckboxEnabled {
            get
            {
                return EstatementsEnabled && CustomIsChecked;
            }
        }

        public bool MailCheckboxEnabled
        {
            get
            {
                return MailStatementsEnabled && CustomIsChecked;
            }
        }

        public bool TextCheckboxEnabled
        {
            get
            {
                return TextStatementsEnabled && CustomIsChecked;
            }
        }

        /// <summary>
        /// These three flags raise no notifications, so changing them later does not by itself
        /// refresh any dependent property.
        /// </summary>
        public bool EstatementsEnabled { get; set; }
        public bool MailStatementsEnabled { get; set; }
        public bool TextStatementsEnabled { get; set; }
    }
}
