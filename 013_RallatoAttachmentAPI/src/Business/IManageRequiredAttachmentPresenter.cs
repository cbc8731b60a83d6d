/*
 * Contract for a presenter that shows requirements from a data-access object and exposes their
 * view model.
 */
namespace Rallato.AttachmentAPI.Business
{
    using Pelnero.Common.DataAccess;

    public interface IManageRequiredAttachmentPresenter
    {
        void Present( IRequiredAttachmentDao requirementDao );

        IManageRequiredAttachmentsViewModel GetViewModel();
    }
}
