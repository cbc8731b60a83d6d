using System.Windows.Forms;
using Brivino.Gui.Mvvm;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    /// <summary>
    /// Dialog that lists and edits required claim attachments.
    /// </summary>
    public interface IManageRequiredAttachmentsView : IInvoker
    {
        /// <summary>
        /// Binb viewModel to the view.
        /// </summary>
        /// <param name="viewModel">The viewModel to bind.</param>
        void Bind(IManageRequiredAttachmentsViewModel viewModel);

        /// <summary>
        /// Prepare the view, and return the DialogResult.
        /// </summary>
        /// <returns></returns>
        DialogResult View(IManageRequiredAttachmentsViewModel viewModel);
    }
}
