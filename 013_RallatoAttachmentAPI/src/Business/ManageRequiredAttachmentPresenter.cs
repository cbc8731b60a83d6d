/*
 * Builds the required-attachments view model in Present and hands it out through GetViewModel.
 * GetViewModel returns null until Present has run, and each call to Present replaces the previous
 * view model.
 */
using Pelnero.Common.DataAccess;
using Brivino.Gui.Mvvm;

namespace Rallato.AttachmentAPI.Business
{
    public class ManageRequiredAttachmentPresenter : IManageRequiredAttachmentPresenter
    {
        public ManageRequiredAttachmentPresenter(IInvoker view)
        {
            this.view = view;
        }

        public IManageRequiredAttachmentsViewModel GetViewModel()
        {
            return viewModel;
        }

        public void Present(IRequiredAttachmentDao requirementDao)
        {
            viewModel = new RequiredClaimAttachments.ManageRequiredClaimAttachmentsViewModel(view, requirementDao);
        }

        private readonly IInvoker view;

        private IManageRequiredAttachmentsViewModel viewModel;
    }
}
