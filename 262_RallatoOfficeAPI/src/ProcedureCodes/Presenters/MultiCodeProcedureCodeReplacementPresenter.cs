/*
 * Walks a sequence of multi-codes one at a time, showing each one's procedure codes and
 * replacements and pausing until the user chooses Update, Skip or Skip All. The pause is a
 * TaskCompletionSource created per multi-code and completed by the view's commands;
 * ConfigureAwait(true) resumes the loop on the captured context. Each multi-code gets its own
 * MultiCodeProcedureCodeReplacer in _currentReplacer, which the commands, view setup and logging
 * all read. When the walk ends, the view is finished, or finished as failed if any update reported
 * failure.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Rallato.PORep;
using Rallato.Shared;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.Models;
using Rallato.Office.API.ProcedureCodes.ViewModels;
using Rallato.Office.API.ProcedureCodes.Views;

namespace Rallato.Office.API.ProcedureCodes.Presenters
{
    public class MultiCodeProcedureCodeReplacementPresenter : Presenter<IMultiCodeProcedureCodeReplacementView>
    {
        public enum MultiCodeUpdateResult
        {
            Update,
            Skip,
            SkipAll
        }

        private readonly IProcedureCodesUnitOfWork _unitOfWork;
        private readonly ISimpleLogger _log;
        private readonly IEnumerable<MultiCode> _multiCodes;

        private MultiCodeProcedureCodeReplacer _currentReplacer;

        private TaskCompletionSource<MultiCodeUpdateResult> _updateCompletionSource;

        public MultiCodeProcedureCodeReplacementPresenter(IMultiCodeProcedureCodeReplacementView view, IProcedureCodesUnitOfWork unitOfWork, ISimpleLogger log, IEnumerable<MultiCode> multiCodes) : base(view)
        {
            _unitOfWork = unitOfWork;
            _log = log;
            _multiCodes = multiCodes;
        }

        public override bool Launch(bool isModal, IWin32Window parent)
        {
            DialogResult? viewResult = View?.LaunchRequest(isModal, parent);

            var result = (viewResult != DialogResult.None && viewResult != DialogResult.Abort && viewResult != DialogResult.No);

            return result;
        }

        public override async void OnInteractionStart()
        {
            base.OnInteractionStart();

            InitializeCommands();

            // OnInteractionStart is async void, so it returns to its caller at the first await
            // while the walk continues.
            if (await GoThroughMultiCodesAsync(_multiCodes).ConfigureAwait(true))
            {
                View.FinishRequest();
            }
            else
            {
                View.FinishAsFailedRequest();
            }
        }

        protected virtual async Task<bool> GoThroughMultiCodesAsync(IEnumerable<MultiCode> multiCodes)
        {
            // The total is set before the loop; the displayed number counts only the multi-codes
            // actually shown.
            View.MultiCodesCount = (uint)multiCodes.Count();
            View.CurrentMultiCodeNumber = 0;

            var updateResult = MultiCodeUpdateResult.Update;
            var isUpdateFailed = false;

            _log.LogMessage("Multi-Codes");

            foreach (var mcode in multiCodes)
            {
                _currentReplacer = CreateReplacer(mcode);

                // After Skip All, later multi-codes still get a replacer and are logged as
                // skipped, but they are never shown. For example, with three multi-codes, Update
                // on the first and Skip All on the second leaves the counter at 2 and skips the
                // third unseen.
                if (updateResult != MultiCodeUpdateResult.SkipAll)
                {
                    View.CurrentMultiCodeNumber++;

                    SetupView();
                    updateResult = await WaitForCompletionResult().ConfigureAwait(true);
                }

                switch (updateResult)
                {
                    case MultiCodeUpdateResult.Skip:
                    case MultiCodeUpdateResult.SkipAll:
                        Skip();
                        break;
                    default:
                        if (!await UpdateAsync().ConfigureAwait(true))
                        {
                            isUpdateFailed = true;
                        }
                        break;
                }
            }

            _currentReplacer = null;

            return !isUpdateFailed;
        }

        protected virtual MultiCodeProcedureCodeReplacer CreateReplacer(MultiCode mcode)
        {
            return new MultiCodeProcedureCodeReplacer(mcode, _unitOfWork);
        }

        protected virtual void Skip()
        {
            // Every code's replacement is cleared and no update is run, so the log reports each
            // deprecated code as skipped.
            foreach(var code in _currentReplacer.MultiCode)
            {
                _currentReplacer.SetReplacementFor(code, null);
            }

            WriteToLog(GetLogForReplacer(_currentReplacer));
        }

        protected virtual async Task<bool> UpdateAsync()
        {
            // Codes left unselected in the view lose their replacement first, so the replacer runs
            // with replacements only for the selected codes.
            foreach (var code in View.Codes.Where(c => c.IsSelected == false))
            {
                _currentReplacer.SetReplacementFor(code.Code, null);
            }

            // Both logs are built before UpdateAsync from the replacements as they stand then; the
            // result decides which one is written.
            var successLog = GetLogForReplacer(_currentReplacer);
            var faileLog = GetLogForReplacer(_currentReplacer, true);

            if (await _currentReplacer.UpdateAsync().ConfigureAwait(true))
            {
                WriteToLog(successLog);
                return true;
            }
            else
            {
                WriteToLog(faileLog);
                return false;
            }
        }

        protected virtual void WriteToLog(IEnumerable<string> log)
        {
            foreach (var line in log)
            {
                _log?.LogMessage(line);
            }
        }

        protected virtual IEnumerable<string> GetLogForReplacer(MultiCodeProcedureCodeReplacer replacer)
        {
            return GetLogForReplacer(replacer, false);
        }

        protected virtual IEnumerable<string> GetLogForReplacer(MultiCodeProcedureCodeReplacer replacer, bool isFailed)
        {
            var res = new List<string>();

            res.Add("Found Multi-code with removed procedure code: " + replacer.MultiCode.ADACode);

            // Only deprecated codes are reported. Each gets its removed code, the recommendation,
            // and a status of replaced, failed or skipped, depending on whether a replacement is
            // set and on isFailed.
            foreach (var procedureCode in replacer.MultiCode.Where(c => c.IsDeprecated))
            {
                var replaceCode = replacer.GetReplacementFor(procedureCode);
                var recomCode = replacer.GetRecommendedReplacementFor(procedureCode);

                res.Add("\tRemoved Procedure Code: " + procedureCode.ADACode);
                res.Add("\tRecommended replacement code: " + recomCode?.ADACode);

                if(replaceCode != null)
                {
                    if (isFailed)
                    {
                        res.Add("\tStatus: Failed to replace");
                    }
                    else
                    {
                        res.Add("\tStatus: Replaced with " + replaceCode?.ADACode);
                    }
                }
                else
                {
                    res.Add("\tStatus: Skipped");
                }
            }

            return res;
        }

        protected virtual void SetupView()
        {
            if (_currentReplacer == null)
            {
                return;
            }

            View.MultiCodeCode = _currentReplacer.MultiCode.ADACode;
            View.MultiCodeDescription = _currentReplacer.MultiCode.Description;
            // One row per code in the multi-code, each paired with the replacer's current
            // replacement for it.
            View.Codes = _currentReplacer.MultiCode.Select(c =>
                new CodeReplacementViewModel(c, _currentReplacer.GetReplacementFor(c))
            ).ToList();
        }

        protected virtual void InitializeCommands()
        {
            // Skip and Skip All have no CanExecute check. When no wait is pending, the ?. makes
            // them do nothing, and TrySetResult ignores a second result for the same wait.
            View.UpdateCommand = new DelegateCommand(CanUpdate, () => _updateCompletionSource?.TrySetResult(MultiCodeUpdateResult.Update));
            View.SkipCommand = new DelegateCommand(() => _updateCompletionSource?.TrySetResult(MultiCodeUpdateResult.Skip));
            View.SkipAllCommand = new DelegateCommand(()=> _updateCompletionSource?.TrySetResult(MultiCodeUpdateResult.SkipAll));
            View.SelectReplacementCommand = new DelegateCommand(CanSelectReplacement, SelectReplacement);
        }

        protected virtual void SelectReplacement()
        {
            if (View.GetReplacementCode() is ProcedureCodeRecord record)
            {
                var replacementCode = new ProcedureCode(record);
                _currentReplacer.SetReplacementFor(View.HighlightedCode.Code, replacementCode);
                // The row gets the same object that was given to the replacer, keeping the view
                // and the replacer in step.
                View.HighlightedCode.ReplacementСode = replacementCode;
            }

            View.UpdateCommand.RaiseCanExecuteChanged();
        }

        protected virtual bool CanSelectReplacement()
        {
            return View.HighlightedCode != null;
        }

        protected virtual bool CanUpdate()
        {
            // Update is enabled only while a choice is awaited, at least one code is selected and
            // every selected code has a replacement. The warning shows when any selected code
            // lacks one or the selection is null.
            var canUpdate =
                View.SelectedCodes?.All(c => c.ReplacementСode != null) == true &&
                IsWaitingForComletionResult() &&
                View.SelectedCodes?.Any() == true;

            View.ShowEmptyReplacementCodeWarning = View.SelectedCodes?.All(c => c.ReplacementСode != null) != true;

            return canUpdate;
        }

        protected virtual bool IsWaitingForComletionResult()
        {
            return _updateCompletionSource != null;
        }

        protected virtual async Task<MultiCodeUpdateResult> WaitForCompletionResult()
        {
            _updateCompletionSource = new TaskCompletionSource<MultiCodeUpdateResult>();

            // The source is cleared once a result arrives, which disables Update through
            // IsWaitingForComletionResult until the next multi-code is shown.
            var result = await _updateCompletionSource.Task.ConfigureAwait(true);
            _updateCompletionSource = null;

            return result;
        }
    }
}
