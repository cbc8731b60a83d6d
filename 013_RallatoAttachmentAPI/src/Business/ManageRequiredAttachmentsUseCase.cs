/*
 * Runs the required-attachment management flow. Execute has the presenter build a view model from
 * the requirement DAO, then shows that view model in the view. Present must come before
 * GetViewModel, because the shown presenter creates its view model only in Present.
 */
using Pelnero.Common.DataAccess;
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;

namespace Rallato.AttachmentAPI.Business
{
    public class ManageRequiredAttachmentsUseCase
    {
        public ManageRequiredAttachmentsUseCase(
            IRequiredAttachmentDao requirementDao,
            IManageRequiredAttachmentsView view,
            IManageRequiredAttachmentPresenter presenter)
        {
            this.requirementDao = requirementDao;
            this.view = view;
            this.presenter = presenter;
        }

        public void Execute()
        {
            presenter.Present(requirementDao);
            IManageRequiredAttachmentsViewModel viewModel = presenter.GetViewModel();
            view.View(viewModel);
        }

        private readonly IRequiredAttachmentDao requirementDao;

        private readonly IManageRequiredAttachmentsView view;

        private readonly IManageRequiredAttachmentPresenter presenter;
    }
}
