/*
 * Drives a dialog for choosing the code that replaces an appointment reason's procedure code,
 * working through an IApptReasonProcedureCodeReplacer. The view first shows the reason's current
 * code, its name and the replacer's proposed replacement. The user can pick a code from the view,
 * or type an ADA code that is checked against the unit of work's procedure codes when the view
 * raises its validation event. Saving hands the chosen code and the edited name back to the
 * replacer.
 */
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;
using Rallato.PORep;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.Models;
using Rallato.Office.API.ProcedureCodes.Views;

namespace Rallato.Office.API.ProcedureCodes.Presenters
{
    public class ApptReasonEditPresenter : Presenter<IApptReasonEditView>
    {
        private readonly IApptReasonProcedureCodeReplacer _replacer;
        private readonly IProcedureCodesUnitOfWork _unitOfWork;
        private ProcedureCode _replacementProcedureCode;

        public ApptReasonEditPresenter(IApptReasonEditView view, IProcedureCodesUnitOfWork unitOfWork, IApptReasonProcedureCodeReplacer replacer): base(view)
        {
            _unitOfWork = unitOfWork;
            _replacer = replacer;
        }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            View.ValidateReplacementEvent += OnViewValidateReplacementEvent;

            SetupView();
            InitializeCommands();
        }

        protected virtual void SetupView()
        {
            // Without a replacer or a unit of work, the view is asked to finish at once.
            // InitializeCommands still runs after this returns.
            if (_replacer == null || _unitOfWork == null)
            {
                View.FinishRequest();
                return;
            }

            View.CurrentAdaCode = _replacer.Reason.ADACode;
            View.CurrentDescription = _replacer.Reason.Code.Description;
            View.ApptReasonDescription = _replacer.Reason.Name;

            _replacementProcedureCode = _replacer.GetReplacement();

            SetReplacementCodeInfo();
        }

        protected virtual void InitializeCommands()
        {
            View.SelectReplacementCommand = new DelegateCommand(SelectReplacement);
            View.SaveSelectedReplacementCommand =
                new DelegateCommand(CanSaveSelected, SaveSelected);
        }

        private bool CanSaveSelected()
        {
            // Save needs a non-blank reason name and a replacement shown in the view. A null
            // replacement clears both replacement fields, which keeps save disabled.
            return !string.IsNullOrWhiteSpace(View.ApptReasonDescription) &&
                   !string.IsNullOrWhiteSpace(View.ReplacementAdaCode) &&
                   !string.IsNullOrWhiteSpace(View.ReplacementDescription);
        }

        protected virtual void SaveSelected()
        {
            _replacer.SetReplacement(_replacementProcedureCode);
            _replacer.Reason.Name = View.ApptReasonDescription;
        }

        protected virtual void SelectReplacement()
        {
            // Only a ProcedureCodeRecord from the view is accepted; anything else keeps the
            // current replacement, but the save command is still re-evaluated.
            if (View.GetReplacementCode() is ProcedureCodeRecord record)
            {
                _replacementProcedureCode = new ProcedureCode(record);
                SetReplacementCodeInfo();
            }

            View.SaveSelectedReplacementCommand.RaiseCanExecuteChanged();
        }


        private void SetReplacementCodeInfo()
        {
            View.ReplacementAdaCode = _replacementProcedureCode?.ADACode;
            View.ReplacementDescription = _replacementProcedureCode?.Description;
        }

        private bool ValidateReplacementCode()
        {
            var oldCode = View.ReplacementAdaCode;
            // Runs only when the typed ADA code differs from the held replacement, and then
            // returns true. An unknown or deprecated code keeps the old replacement, and
            // SetReplacementCodeInfo writes its values back, so typing "B" over "A" with no valid
            // "B" restores "A".
            if (oldCode != _replacementProcedureCode?.ADACode)
            {
                var replacementFromInput = _unitOfWork.ProcedureCodes.LoadByADACode(oldCode);
                if (replacementFromInput != null && !replacementFromInput.IsDeprecated)
                {
                    _replacementProcedureCode = replacementFromInput;
                }

                SetReplacementCodeInfo();
                View.SaveSelectedReplacementCommand.RaiseCanExecuteChanged();
                return true;
            }

            return false;
        }

        private void OnViewValidateReplacementEvent(object sender, ViewActionRequestEventArgs e)
        {
            e.CanProceed = ValidateReplacementCode();
        }
    }
}
