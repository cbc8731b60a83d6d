/*
 * Runs a bulk dialog that lists appointment reasons whose procedure code was removed, each with a
 * recommended replacement, and lets the user assign replacements and apply them to the selected
 * reasons. One ApptReasonProcedureCodeReplacer is built per reason at construction and matched
 * back to view rows by its reason object. Update and Skip both log an entry for every reason and
 * then clear the replacer list, so a later call logs and changes nothing. Logging goes through an
 * optional logger, with sub-lines indented by a tab.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Shared;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.Models;
using Rallato.Office.API.ProcedureCodes.ViewModels;
using Rallato.Office.API.ProcedureCodes.Views;

namespace Rallato.Office.API.ProcedureCodes.Presenters
{
    public class ApptReasonProcedureCodeReplacementPresenter : Presenter<IApptReasonProcedureCodeReplacementView>
    {
        private readonly IProcedureCodesUnitOfWork _unitOfWork;
        private readonly ISimpleLogger _logger;
        private readonly IEnumerable<ApptReason> _reasons;
        private readonly List<ApptReasonProcedureCodeReplacer> _currentReplacers;

        public ApptReasonProcedureCodeReplacementPresenter(IApptReasonProcedureCodeReplacementView view, IProcedureCodesUnitOfWork unitOfWork, ISimpleLogger logger, IEnumerable<ApptReason> reasons) : base(view)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _reasons = reasons;

            _currentReplacers = _reasons.Select(r => new ApptReasonProcedureCodeReplacer(r)).ToList();
        }

        public override bool Launch(bool isModal, IWin32Window parent)
        {
            DialogResult? viewResult = View?.LaunchRequest(isModal, parent);

            // The dialog counts as completed unless it ends with None, Abort or No.
            var result = (viewResult != DialogResult.None && viewResult != DialogResult.Abort && viewResult != DialogResult.No);

            return result;
        }

        public override void OnInteractionStart()
        {
            base.OnInteractionStart();

            View.UpdateCommand = new DelegateCommand(CanUpdate, Update);
            View.SkipCommand = new DelegateCommand(Skip);
            View.SelectReplacementCommand = new DelegateCommand(CanSelectReplacement, SelectReplacement);

            View.Reasons = _currentReplacers.Select(r =>
                new ApptReasonReplacementViewModel(r.Reason, r.GetRecommendedReplacement ())).ToList();


            LogMessage("Appointment Reasons");
        }

        protected virtual bool CanUpdate()
        {
            // This is true only when every selected reason has a replacement. An empty selection
            // passes All but fails Any, so update stays disabled while the warning is hidden; a
            // null selection shows the warning.
            var anyAssigned = View.SelectedReasons?.All(r => r.ReplacementCode != null);
            var anySelected = View.SelectedReasons?.Any();

            var canUpdate = anySelected == true && anyAssigned ==  true;

            View.ShowEmptyReplacementCodeWarning = anyAssigned != true;

            return canUpdate;
        }

        protected virtual void SelectReplacement()
        {
            // Rows are matched to replacers by comparing reason objects with ==. When the view's
            // SetReplacement returns true, the highlighted row takes the replacer's replacement
            // and the reason's name.
            var replacer = _currentReplacers.FirstOrDefault(x => x.Reason == View.HighlightedCode.Reason);
            
            if (View.SetReplacement(_unitOfWork, replacer))
            {
                View.HighlightedCode.ReplacementCode = replacer.GetReplacement();
                View.HighlightedCode.NewReason = replacer.Reason.Name;
            }

            View.UpdateCommand.RaiseCanExecuteChanged();
        }

        protected virtual bool CanSelectReplacement()
        {
            return View.HighlightedCode != null;
        }

        protected virtual void Skip()
        {
            foreach (var r in _currentReplacers)
            {
                WriteToLog(r);
                LogSubMessage("Status: Skipped");
            }
           _currentReplacers.Clear();
        }

        protected virtual void Update()
        {
            var anyFailed = false;
            foreach (var replacer in _currentReplacers)
            {
                WriteToLog(replacer);
                // Reasons not selected in the view are logged as skipped, and their replacers are
                // not run.
                if (View.SelectedReasons.Any(r => r.Reason == replacer.Reason))
                {
                    if (replacer.Update())
                    {
                        // The logged code is the reason's ADA code as read after Update returns.
                        LogSubMessage("Status: Replaced with " + replacer.Reason.ADACode);
                    }
                    else
                    {
                        LogSubMessage("Status: Failed to replace");
                        anyFailed = true;
                    }
                }
                else
                {
                    LogSubMessage("Status: Skipped");
                }
            }

            _currentReplacers.Clear();

            // A failed replacement ends the request as failed.
            if (anyFailed)
            {
                View.FinishAsFailedRequest();
            }
        }

        protected virtual void WriteToLog(ApptReasonProcedureCodeReplacer replacer)
        {
            LogMessage("Found Appointment Reason with removed code: " + replacer.Reason.Name);
            LogSubMessage("Removed Procedure Code: " + replacer.Reason.Code?.ADACode);
            LogSubMessage("Recommended replacement code: " + replacer.GetRecommendedReplacement ()?.ADACode);
        }

        protected virtual void LogMessage(string message)
        {
            _logger?.LogMessage(message);
        }

        protected virtual void LogSubMessage(string message)
        {
            LogMessage("\t" + message);
        }
    }
}
