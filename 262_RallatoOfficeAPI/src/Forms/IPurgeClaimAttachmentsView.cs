/*
 * View contract that is also an invoker and shows a PurgeClaimAttachmentViewModel.
 */
using Rallato.Office.API.Managers;
using Brivino.Gui.Mvvm;

namespace Rallato.Office.API.Forms
{
    public interface IPurgeClaimAttachmentsView : IInvoker 
    {
        void View(PurgeClaimAttachmentViewModel viewModel);
    }
}
