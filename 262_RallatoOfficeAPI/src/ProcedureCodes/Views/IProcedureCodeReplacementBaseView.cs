/*
 * Defines two view contracts for replacing procedure codes. One is for appointment reasons and the
 * other for multi-codes, which adds the current multi-code's code and description, a count, a
 * current number and a skip-all command. Each takes a settable full list and exposes a read-only
 * selected subset, a highlighted item, skip, update and select-replacement commands, and a flag
 * for the empty-replacement warning.
 */
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.ViewModels;
using System.Collections.Generic;

namespace Rallato.Office.API.ProcedureCodes.Views
{
    public interface IApptReasonProcedureCodeReplacementView : IView
    {
        bool ShowEmptyReplacementCodeWarning { get; set; }
        IEnumerable<ApptReasonReplacementViewModel> Reasons { get; set; }
        IEnumerable<ApptReasonReplacementViewModel> SelectedReasons { get; }

        ICommand SelectReplacementCommand { get; set; }
        ICommand SkipCommand { get; set; }
        ICommand UpdateCommand { get; set; }

        void FinishAsFailedRequest();
        ApptReasonReplacementViewModel HighlightedCode { get; }
        /// <summary>
        /// Passes the view the unit of work and the current replacer so it can set the replacement,
        /// and the caller receives a bool result.
        /// </summary>
        bool SetReplacement(IProcedureCodesUnitOfWork unitOfWork, IApptReasonProcedureCodeReplacer currentReplacer);
    }

    public interface IMultiCodeProcedureCodeReplacementView : IView
    {
        ICommand SkipCommand { get; set; }
        ICommand SkipAllCommand { get; set; }
        ICommand UpdateCommand { get; set; }
        ICommand SelectReplacementCommand { get; set; }

        bool ShowEmptyReplacementCodeWarning { get; set; }
        string MultiCodeCode { get; set; }
        string MultiCodeDescription { get; set; }
        uint MultiCodesCount { get; set; }
        uint CurrentMultiCodeNumber { get; set; }
        IEnumerable<CodeReplacementViewModel> Codes { get; set; }
        IEnumerable<CodeReplacementViewModel> SelectedCodes { get; }
        CodeReplacementViewModel HighlightedCode { get; }

        void FinishAsFailedRequest();

        object GetReplacementCode();
    }
}
