/*
 * Drives a multi-step wizard form through its pages: initial family edit, warnings, current
 * transactions, move or merge balances, and final. Each SetFormStateTo* method writes the new step
 * into the caller's state variable through ref and returns a DTO that describes the step-indicator
 * label colors, the Back/Next buttons and the adjustment-types warning. SelectNextState takes the
 * current step, the direction (isNext) and the edit flavor, and picks which setter to call, so
 * callers keep one state variable and feed it back on every click. The move-balances step is the
 * only one that reads stored options, through the unit of work.
 */
using System.Drawing;
using FamilyEdit.Data;
using FamilyEdit.DTO;
using FamilyEdit.Interfaces;
using FamilyEdit.Utility;
using PORep.Utility;

namespace FamilyEdit.Business
{
    /// <summary>
    /// Stateless apart from the four shared colors, so the caller owns the current step and must
    /// pass the same variable by ref each time to keep navigation consistent.
    /// </summary>
    public static class FamilyEditMainViewStateManager
    {     
        /// <summary>
        /// Next is enabled only when families are dirty, so an unchanged edit cannot advance; Back
        /// is hidden because there is no earlier step.
        /// </summary>
        public static IFamilyEditMainFormStateDto SetFormStateToInitial(ref FamilyEditMainViewStates currentState, bool areFamiliesDirty)
        {
            // For example, areFamiliesDirty = true gives FamilyEditView_Dirty and an enabled Next,
            // while false gives Initial with Next disabled.
            currentState = areFamiliesDirty ? FamilyEditMainViewStates.FamilyEditView_Dirty : FamilyEditMainViewStates.Initial;
            // Label coloring follows one pattern in every setter: the active step uses backGround
            // text on pageHighlight, earlier steps use black on backGround, and later steps use
            // appWorkSpace on backGround.
            var formState = new FamilyEditMainFormStateDto
            {
                FormState = currentState,
                EditFamilyLbl_ForeColor = backGround,
                EditFamilyLbl_BackColor = pageHighlight,
                WarningsLbl_ForeColor = appWorkSpace,
                WarningsLbl_BackColor = backGround,
                CurrentTransactionsLbl_ForeColor = appWorkSpace,
                CurrentTransactionsLbl_BackColor = backGround,
                BalancesLbl_ForeColor = appWorkSpace,
                BalancesLbl_BackColor = backGround,
                BackBtn_Visible = false,
                NextBtn_Enabled = areFamiliesDirty,
                NextBtn_Text = "Next >",
                ShowAdjustmentTypesWarning = false
            };
            return formState;
        }

        /// <summary>
        /// Warnings is the second step, so the edit-family label turns black as completed, and Back
        /// and Next are both available.
        /// </summary>
        public static IFamilyEditMainFormStateDto SetFormStateToWarning(ref FamilyEditMainViewStates currentState)
        {
            currentState = FamilyEditMainViewStates.Warnings;
            var formState = new FamilyEditMainFormStateDto
            {
                FormState = currentState,
                EditFamilyLbl_ForeColor = black,
                EditFamilyLbl_BackColor = backGround,
                WarningsLbl_ForeColor = backGround,
                WarningsLbl_BackColor = pageHighlight,
                CurrentTransactionsLbl_ForeColor = appWorkSpace,
                CurrentTransactionsLbl_BackColor = backGround,
                BalancesLbl_ForeColor = appWorkSpace,
                BalancesLbl_BackColor = backGround,
                BackBtn_Visible = true,
                BackBtn_Enabled = true,
                NextBtn_Enabled = true,
                NextBtn_Text = "Next >",
                ShowAdjustmentTypesWarning = false
            };
            return formState;
        }

        /// <summary>
        /// Reached only for the non-merge flavor, or when stepping back from move balances;
        /// Balances is still shown as a later step.
        /// </summary>
        public static IFamilyEditMainFormStateDto SetFormStateToCurrentTransactions(ref FamilyEditMainViewStates currentState)
        {
            currentState = FamilyEditMainViewStates.CurrentTransactions;
            var formState = new FamilyEditMainFormStateDto
            {
                FormState = currentState,
                EditFamilyLbl_ForeColor = black,
                EditFamilyLbl_BackColor = backGround,
                WarningsLbl_ForeColor = black,
                WarningsLbl_BackColor = backGround,
                CurrentTransactionsLbl_ForeColor = backGround,
                CurrentTransactionsLbl_BackColor = pageHighlight,
                BalancesLbl_ForeColor = appWorkSpace,
                BalancesLbl_BackColor = backGround,
                BackBtn_Visible = true,
                BackBtn_Enabled = true,
                NextBtn_Enabled = true,
                NextBtn_Text = "Next >",
                ShowAdjustmentTypesWarning = false
            };
            return formState;
        }

        /// <summary>
        /// NextBtn_Enabled and ShowAdjustmentTypesWarning are exact complements: Finish is allowed
        /// only when both default adjustment type options are set, otherwise the warning is shown
        /// instead.
        /// </summary>
        public static IFamilyEditMainFormStateDto SetFormStateToMoveBalances(ref FamilyEditMainViewStates currentState,IFamilyEditUnitOfWork UnitOfWork)
        {
            currentState = FamilyEditMainViewStates.MoveBalances;

            // The empty default and the Trim make a missing or whitespace-only option count as
            // unset; for example, a charge type "12" with a credit type "  " gives lengths 2 and
            // 0, so Next is disabled and the warning is raised.
            var sAdjustingType = UnitOfWork.OptionsProviderService.GetOptionValue(Rallato.Common.OptionSection.Family, Rallato.Common.OptionKey.DefaultFamilyEditChargeAdjustmentTypeId, "").Trim();
            var sWriteoffType = UnitOfWork.OptionsProviderService.GetOptionValue(Rallato.Common.OptionSection.Family, Rallato.Common.OptionKey.DefaultFamilyEditCreditAdjustmentTypeId, "").Trim();

            var formState = new FamilyEditMainFormStateDto
            {
                FormState = currentState,
                EditFamilyLbl_ForeColor = black,
                EditFamilyLbl_BackColor = backGround,
                WarningsLbl_ForeColor = black,
                WarningsLbl_BackColor = backGround,
                CurrentTransactionsLbl_ForeColor = black,
                CurrentTransactionsLbl_BackColor = backGround,
                BalancesLbl_ForeColor = backGround,
                BalancesLbl_BackColor = pageHighlight,
                BackBtn_Visible = true,
                BackBtn_Enabled = true,
                NextBtn_Enabled = sAdjustingType.Length > 0 && sWriteoffType.Length > 0,
                NextBtn_Text = "Finish",
                ShowAdjustmentTypesWarning = sAdjustingType.Length <= 0 || sWriteoffType.Length <= 0
            };
            return formState;
        }
        /// <summary>
        /// Uses the same Balances highlighting as move balances but reads no options, so Finish is
        /// always enabled and the warning is never shown.
        /// </summary>
        public static IFamilyEditMainFormStateDto SetFormStateToMergeBalances(
            ref FamilyEditMainViewStates currentState)
        {
            currentState = FamilyEditMainViewStates.MergeBalances;

            var formState = new FamilyEditMainFormStateDto
            {
                FormState = currentState,
                EditFamilyLbl_ForeColor = black,
                EditFamilyLbl_BackColor = backGround,
                WarningsLbl_ForeColor = black,
                WarningsLbl_BackColor = backGround,
                CurrentTransactionsLbl_ForeColor = black,
                CurrentTransactionsLbl_BackColor = backGround,
                BalancesLbl_ForeColor = backGround,
                BalancesLbl_BackColor = pageHighlight,
                BackBtn_Visible = true,
                BackBtn_Enabled = true,
                NextBtn_Enabled = true,
                NextBtn_Text = "Finish",
                ShowAdjustmentTypesWarning = false
            };
            return formState;
        }
        /// <summary>
        /// Every label is marked completed and both buttons are hidden or disabled, so the form
        /// offers no further navigation from here.
        /// </summary>
        public static IFamilyEditMainFormStateDto SetFormStateToFinal(ref FamilyEditMainViewStates currentState)
        {
            currentState = FamilyEditMainViewStates.Final;
            var formState = new FamilyEditMainFormStateDto
            {
                FormState = currentState,
                EditFamilyLbl_ForeColor = black,
                EditFamilyLbl_BackColor = backGround,
                WarningsLbl_ForeColor = black,
                WarningsLbl_BackColor = backGround,
                CurrentTransactionsLbl_ForeColor = black,
                CurrentTransactionsLbl_BackColor = backGround,
                BalancesLbl_ForeColor = black,
                BalancesLbl_BackColor = backGround,
                BackBtn_Visible = false,
                BackBtn_Enabled = false,
                NextBtn_Enabled = false,
                NextBtn_Text = "Finish",
                ShowAdjustmentTypesWarning = false
            };
            return formState;
        }


        /// <summary>
        /// isNext false means the Back button; MergeType matters only when leaving Warnings forward
        /// or MergeBalances backward.
        /// </summary>
        public static IFamilyEditMainFormStateDto SelectNextState(ref FamilyEditMainViewStates CurrentState, IFamilyEditUnitOfWork UnitOfWork, bool isNext, EPatientEditFlavor MergeType)
        {
            switch (CurrentState)
            {
                // Initial and the dirty state both move to Warnings whatever isNext is, since the
                // first page has no Back button.
                case FamilyEditMainViewStates.Initial:
                    return SetFormStateToWarning(ref CurrentState);
                case FamilyEditMainViewStates.FamilyEditView_Dirty:
                    return SetFormStateToWarning(ref CurrentState);
                case FamilyEditMainViewStates.Warnings:
                    if(isNext)
                    {
                        // The family-merge flavor skips the current-transactions page and goes
                        // straight to merging balances.
                        if(MergeType == EPatientEditFlavor.keFamilyMergePatientEdit)
                        {
                            return SetFormStateToMergeBalances(ref CurrentState);
                        }
                        else
                        {
                            return SetFormStateToCurrentTransactions(ref CurrentState);
                        }
                    }
                    else
                    {
                        // Going back always passes true, so the form returns to
                        // FamilyEditView_Dirty with Next enabled rather than to Initial.
                        return SetFormStateToInitial(ref CurrentState, true);
                    }
                case FamilyEditMainViewStates.CurrentTransactions:
                    if(isNext)
                    {
                        return SetFormStateToMoveBalances(ref CurrentState, UnitOfWork);
                    }
                    else
                    {
                        return SetFormStateToWarning(ref CurrentState);
                    }
                // Next from move balances is the Finish action; the final step is set whether or
                // not the caller has completed any balance work.
                case FamilyEditMainViewStates.MoveBalances:
                    if(isNext)
                    {
                        return SetFormStateToFinal(ref CurrentState);
                    }
                    else
                    {
                        return SetFormStateToCurrentTransactions(ref CurrentState);
                    }
                case FamilyEditMainViewStates.MergeBalances:
                    if(isNext)
                    {
                        return SetFormStateToFinal(ref CurrentState);
                    }
                    else
                    {
                        // Back retraces the forward path: the merge flavor came straight from
                        // Warnings, any other flavor came through current transactions.
                        if(MergeType == EPatientEditFlavor.keFamilyMergePatientEdit)
                        {
                            return SetFormStateToWarning(ref CurrentState);
                        }
                        else
                        {
                            return SetFormStateToCurrentTransactions(ref CurrentState);
                        }
                    }
                // Final and any other value land here; CurrentState is left unchanged and the
                // returned DTO carries only its defaults.
                default:
                        return new FamilyEditMainFormStateDto();
            }
        }

        /// <summary>
        /// Built by system color name, so the values follow the system palette rather than fixed
        /// RGB values.
        /// </summary>
        private static readonly Color appWorkSpace = Color.FromName("AppWorkspace");
        private static readonly Color black = Color.FromName("ControlText");
        private static readonly Color pageHighlight = Color.FromName("ActiveCaption");
        private static readonly Color backGround = Color.FromName("ControlLightLight");
    }
}
