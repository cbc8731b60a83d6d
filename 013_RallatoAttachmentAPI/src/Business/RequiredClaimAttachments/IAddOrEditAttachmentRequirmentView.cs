/*
 * Contract for a view, which is also an invoker, that shows an add-or-edit requirement view model.
 */
using Pelnero.Common.Entities;
using Brivino.Gui.Mvvm;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public interface IAddOrEditAttachmentRequirmentView : IInvoker { void View(IAddOrEditAttachmentRequirmentViewModel viewModel); }
}
