/*
 * Declares the view for editing an appointment reason's procedure code, holding current and
 * replacement code text, a CDT year and commands to select and save a replacement.
 */
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;

namespace Rallato.Office.API.ProcedureCodes.Views
{
    public interface IApptReasonEditView : IView
    {
        string CdtYear { get; set; }
        string CurrentAdaCode { get; set; }
        string CurrentDescription { get; set; }
        string ReplacementAdaCode { get; set; }
        string ReplacementDescription { get; set; }
        string ApptReasonDescription { get; set; }

        ICommand SaveSelectedReplacementCommand { get; set; }
        ICommand SelectReplacementCommand { get; set; }

        /// <summary>
        /// The result is typed as object, so callers must cast it to the code type they expect.
        /// </summary>
        object GetReplacementCode();

        event ViewActionRequestEventHandler ValidateReplacementEvent;
    }
}
