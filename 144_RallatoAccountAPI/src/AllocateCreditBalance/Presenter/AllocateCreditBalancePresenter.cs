/*
 * Connects the credit-balance allocation form to the provider and patient models through two
 * CreditBalanceManager instances. SetPresenter must run once before the form raises events: it
 * stores the view and models, creates the managers, subscribes to the form's events and picks the
 * initial patient-combo entry. The main manager carries any deleted adjustments and drives the
 * editable allocation list and posting. The family manager is only queried to refresh the family
 * provider balance panel. Patient selection rebuilds the patient model and recalculates the main
 * manager; the allocation buttons ask it for a reordered list. Most handlers then refresh the
 * family panel and the offsetting-adjustment total.
 */
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.AccountAPI.AllocateCreditBalances.Managers;
using Rallato.AccountAPI.AllocateCreditBalances.Presenter;
using Rallato.AccountAPI.AllocateCreditBalances.View;
using Rallato.AccountAPI.AllocateCreditBalance.Models;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.Security;
using Rallato.POAssist;
using Rallato.PORep.Misc;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivino.Pos.Core.TransactionDetails;
using Rallato.Common.Helpers;
using Rallato.Shared.Legacy;
using Pelnero.Finance.Core;

namespace Rallato.AccountAPI.AllocateCreditBalance.Presenter
{
    internal class AllocateCreditBalancePresenter
    {
        /// <summary>
        /// Section and key of the stored preference that supplies the default allocation type when
        /// the caller passes Undefined.
        /// </summary>
        private const string PREF_SECTION_KEY = "PaymentPrefs";
        private const string PREF_OPTION_ALLOCATETYPE = "AllocationType";
        private AllocateCreditBalanceForm BalanceForm;
        private IProvidersModel PracticeProviders;
        private IPatientsModel Patients;
        private CreditBalanceManager creditBalanceManager;
        private CreditBalanceManager FamilyCreditBalanceManager;
        /// <summary>
        /// Positions of the two fixed header entries that PatientsModel places at the start of the
        /// patient combo; individual patients start at position 2.
        /// </summary>
        private const int FAMILY_MEMBERS = 0;
        private const int FAMILY_ACCOUNT = 1;

        public AllocateCreditBalancePresenter()
        {
        }

        /// <summary>
        /// Set the View, Model for this presenter
        /// </summary>
        /// <param name="_form">View</param>
        /// <param name="_providers">Model</param>
        /// <param name="_patients">Model</param>
        /// <param name="deletedAdjustments">List of delted adjustments so far in the current session</param>
        /// <param name="AllocationType">Optional param - If passed in will override the saved pref</param>
        public void SetPresenter(
            int patid,
            AllocateCreditBalanceForm _form,
            IProvidersModel _providers,
            IPatientsModel _patients,
            List<IAdjustmentModel> deletedAdjustments,
            EPaymentAllocationType AllocationType = EPaymentAllocationType.Undefined)
        {
            BalanceForm = _form;
            PracticeProviders = _providers;
            Patients = _patients;

            // Only this manager receives the deleted adjustments, and it is the one later used to
            // create adjustments on OK.
            creditBalanceManager = new CreditBalanceManager(Patients, PracticeProviders, deletedAdjustments);
            FamilyCreditBalanceManager = new CreditBalanceManager(Patients, PracticeProviders);

            if (deletedAdjustments != null && deletedAdjustments.Count > 0)
            {
                // When adjustments were deleted earlier in the session, the form starts with the
                // date of the first one in the list.
                _form.AdjustmentDate = deletedAdjustments[0].Date;
            }
            // Handlers are attached before the combo is filled, so any selection event the form
            // raises while filling reaches HandlePatientSelectedEvent.
            SetEventHandlers();
            SetFamilyProviderBalanceWelvavelControl(_form, AllocationType);
        }

        private void SetFamilyProviderBalanceWelvavelControl(AllocateCreditBalanceForm _form, EPaymentAllocationType passedInAllocationType = EPaymentAllocationType.Undefined)
        {
            EPaymentAllocationType pref_allocationpreftype = passedInAllocationType;
            if (passedInAllocationType == EPaymentAllocationType.Undefined)
            {
                // When no preference is stored, BySpecificPatient is the default, which selects
                // the loaded patient's own entry.
                pref_allocationpreftype = (EPaymentAllocationType)OptionsRecord.GetOptionsValue(PREF_SECTION_KEY, PREF_OPTION_ALLOCATETYPE, (int)EPaymentAllocationType.BySpecificPatient);
            }

            if (pref_allocationpreftype == EPaymentAllocationType.ByAccount)
            {
                // ByAccount selects the "Family Members" header at position 0, the DoNotSplit type
                // selects the "Family Account" header at position 1, and every other type selects
                // the patient's computed index.
                _form.SetPatientComboBox(FAMILY_MEMBERS, Patients.PatientDisplayStrings);
            }
            else if (pref_allocationpreftype == EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount || pref_allocationpreftype == EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount)
            {
                _form.SetPatientComboBox(FAMILY_ACCOUNT, Patients.PatientDisplayStrings);
            }
            else
            {
                _form.SetPatientComboBox(Patients.SelectedPatientIndex, Patients.PatientDisplayStrings);
            }
        }

        private void SetEventHandlers()
        {
            BalanceForm.PatientSelectedEvent += new PatientSelectedDelegate(HandlePatientSelectedEvent);
            BalanceForm.GuarantorEstimateEvent += new GuarantorEstimateDelegate(HandleGuarantorEstimateEvent);
            BalanceForm.FifoEvent += new FifoDelegate(HandleFifoEvent);
            BalanceForm.PriorityToSelectedItemEvent += new PriorityToSelectedItemDelegate(HandlePriorityToSelectedItemEvent);
            BalanceForm.HelpEvent += new HelpDelegate(HandleHelpEvent);
            BalanceForm.OKPostEvent += new OKPostDelegate(HandleOKPostEvent);
            BalanceForm.ClearAllAdjustmentsEvent += new ClearAllAdjustmentsDelegate(HandleClearAllAdjustmentsEvent);
            BalanceForm.ListViewChangedEvent += new ListViewChangedDelegate(HandleListViewChangedEvent);
            BalanceForm.OffsettingAdjTotalChangedEvent += new OffsettingAdjTotalChangedDelegate(HandleOffsettingAdjTotalChangedEvent);
            BalanceForm.ItemSelectionChangedEvent += new ItemSelectionChangedDelegate(ItemSelectionChangedEvent);
            BalanceForm.SetupEvent += HandleSetupEvent;
            BalanceForm.FormShown += BalanceForm_OnFormShown;
        }

        private void BalanceForm_OnFormShown(object sender, EventArgs e)
        {
            // A zero limit means the setting is not configured, since zero is also the default
            // returned when the option is absent.
            int maxAllocationAmount = OptionsProvider.Default.GetOptionValue(OptionKey.PatientBalanceStatementPatientOtherCreditAllocationLimit, 0);
            int minAllocationPercent = OptionsProvider.Default.GetOptionValue(OptionKey.PatientBalanceStatementPatientMinGuarPercentAllocationLimit, 0);
            if (maxAllocationAmount == 0 || minAllocationPercent == 0)
            {
                // The dialog returns None when the user lacks BillingStatements rights, which
                // counts as not OK. After a non-OK result the limits are read again, and the form
                // closes if either is still zero. An OK result skips the re-check.
                if (ShowAllocateBalancesSettingsDialog() != (int)DialogResult.OK)
                {
                    maxAllocationAmount = OptionsProvider.Default.GetOptionValue(OptionKey.PatientBalanceStatementPatientOtherCreditAllocationLimit, 0);
                    minAllocationPercent = OptionsProvider.Default.GetOptionValue(OptionKey.PatientBalanceStatementPatientMinGuarPercentAllocationLimit, 0);

                    if (maxAllocationAmount == 0 || minAllocationPercent == 0)
                    {
                        BalanceForm.Close();
                    }
                }
            }
        }

        private void HandlePatientSelectedEvent(int selectedIndex, string patientDisplayString)
        {
            var activeFamilyPatientId = 0;
            var allocationType = EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount;
            // Index 4 picks ActiveFamilyMembers[2] with BySpecificPatient. Indexes 0 and 1 use the
            // guarantor with ByAccount or DoNotSplit_AttachToFamilyAccount. A negative index
            // matches no branch and keeps patient id 0 with DoNotSplit_AttachToFamilyAccount.
            if (selectedIndex > FAMILY_ACCOUNT)
            {
                allocationType = EPaymentAllocationType.BySpecificPatient;
                activeFamilyPatientId = Patients.Family.ActiveFamilyMembers[selectedIndex - 2].PatientId;
            }
            else if (selectedIndex == FAMILY_MEMBERS)
            {
                allocationType = EPaymentAllocationType.ByAccount;
                activeFamilyPatientId = Patients.Family.GuarantorId;
            }
            else if (selectedIndex == FAMILY_ACCOUNT)
            {
                allocationType = EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount;
                activeFamilyPatientId = Patients.Family.GuarantorId;
            }

            // The Patients field is replaced with a model loaded for the chosen patient. Only
            // creditBalanceManager is handed the new model below; FamilyCreditBalanceManager keeps
            // what it was constructed with.
            Patients = new PatientsModel(activeFamilyPatientId);
            creditBalanceManager.CreateSplitLogicAndCredBalList(Patients, PracticeProviders, allocationType);
            List<IFillListView> viewData = creditBalanceManager.GetCreditBalanceList();
            // The totals are read after the recalculation above, so they reflect the newly chosen
            // patient and allocation type.
            BalanceForm.SetCreditBalanceWelvavelControl(viewData, creditBalanceManager.TotalBalance, creditBalanceManager.TotalGuarEst);

            // set the family provider balance control
            BalanceForm.SetFamilyProviderBalancesWelvavelControl(FamilyCreditBalanceManager.GetCreditBalanceList());

            // The offsetting-adjustment total is refilled after both lists are set, and the
            // allocation buttons are reset because the list was rebuilt from scratch.
            BalanceForm.FillTotalOffsettingAdjBox();
            BalanceForm.resetAllocationButtons();
        }

        private void HandleGuarantorEstimateEvent()
        {
            // Each allocation-strategy handler follows the same sequence: reorder the main list,
            // show it with the manager's totals, refresh the family panel, then refill the
            // offsetting total.
            List<IFillListView> viewData = creditBalanceManager.GetGuarEstCreditBalanceList(PracticeProviders);
            BalanceForm.SetCreditBalanceWelvavelControl(viewData, creditBalanceManager.TotalBalance, creditBalanceManager.TotalGuarEst);
            BalanceForm.SetFamilyProviderBalancesWelvavelControl(FamilyCreditBalanceManager.GetCreditBalanceList());
            BalanceForm.FillTotalOffsettingAdjBox();
        }

        private void HandleFifoEvent()
        {
            List<IFillListView> viewData = creditBalanceManager.GetFIFOCreditBalanceList(PracticeProviders);
            BalanceForm.SetCreditBalanceWelvavelControl(viewData, creditBalanceManager.TotalBalance, creditBalanceManager.TotalGuarEst);
            BalanceForm.SetFamilyProviderBalancesWelvavelControl(FamilyCreditBalanceManager.GetCreditBalanceList());
            BalanceForm.FillTotalOffsettingAdjBox();
        }

        private void HandlePriorityToSelectedItemEvent()
        {
            // The priority order comes from whatever items are currently selected in the form's
            // list.
            List<IFillListView> viewData = creditBalanceManager.GetPriorityCreditBalanceList(BalanceForm.GetSelectedCreditBalanceItems());
            BalanceForm.SetCreditBalanceWelvavelControl(viewData, creditBalanceManager.TotalBalance, creditBalanceManager.TotalGuarEst);
            BalanceForm.SetFamilyProviderBalancesWelvavelControl(FamilyCreditBalanceManager.GetCreditBalanceList());
            BalanceForm.FillTotalOffsettingAdjBox();
        }
        private void HandleSetupEvent(object sender, EventArgs e)
        {
            ShowAllocateBalancesSettingsDialog();
        }

        private int ShowAllocateBalancesSettingsDialog()
        {
            // Without BillingStatements rights no dialog is shown, and DialogResult.None is
            // returned as an int.
            if (Password.CheckRights(EPermission.BillingStatements))
            {
                return AllocateBalancesSettingsPresenter.Launch(BalanceForm.Handle, false);
            }
            return (int) DialogResult.None;
        }

        private void HandleHelpEvent()
        {
            ContextSensitiveHelpController.OpenHelp(HelpTopic.AllocateBalancesHelp);
        }

        private void HandleOKPostEvent()
        {
            List<IFillListView> ListViewValues = BalanceForm.GetListValues();
            // Adjustments are built from the form's current list values and adjustment date. On
            // success the ledger is refreshed and the dialog result becomes OK. On failure the
            // result stays None, which keeps a modal form open, and a message is shown.
            if (creditBalanceManager.CreateAdjustments(ListViewValues, BalanceForm.AdjustmentDate))
            {
                TransactionPresenter.RefreshLedger();
                BalanceForm.DialogResult = DialogResult.OK;
            }
            else
            {
                BalanceForm.DialogResult = DialogResult.None;
                System.Windows.Forms.MessageBox.Show("Unable to Create Adjustments.");
            }
        }

        private void HandleClearAllAdjustmentsEvent()
        {
            BalanceForm.SetFamilyProviderBalancesWelvavelControl(FamilyCreditBalanceManager.GetCreditBalanceList());
            BalanceForm.FillTotalOffsettingAdjBox();
        }
        private void HandleListViewChangedEvent()
        {
            BalanceForm.SetFamilyProviderBalancesWelvavelControl(FamilyCreditBalanceManager.GetCreditBalanceList());
            BalanceForm.FillTotalOffsettingAdjBox();
        }
        /// <summary>
        /// The amount text is passed unchanged to the form, which decides how the OK/Post button
        /// reflects it.
        /// </summary>
        private void HandleOffsettingAdjTotalChangedEvent(string amount)
        {
            BalanceForm.SetOkPostButton(amount);
        }

        private void ItemSelectionChangedEvent()
        {
            BalanceForm.UpdatePrioritySelectedItems();
        }
    }
}
