/*
 * Factory that builds the claim status list controller by registering its collaborators on its
 * Ninject kernel. These are the claim status DAO, the WPF-namespace list view, the database
 * connection DAO, the WinForms message presenter and view, and the password check service.
 */
using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Wpf;
using Pelnero.Common.DataAccess;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Common;
using Brivino.Core;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Gui.WinForms;

namespace Pelnero.Common.Main.Factories.ClaimsApi
{
    class ClaimStatusListControllerFactory : NinjectFactory<ClaimStatusListController>, IFactory<ClaimStatusListController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IClaimStatusDao>().To<ClaimStatusDao>();
            Kernel.Bind<IClaimStatusListView>().To<ClaimStatusList>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            // The message presenter and its view are bound together so the kernel can build the
            // presenter's view as well.
            Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
            Kernel.Bind<IMessageView>().To<MessageView>();
            Kernel.Bind<IPasswordCheckService>().To<PasswordCheckService>();
        }
    }
}
