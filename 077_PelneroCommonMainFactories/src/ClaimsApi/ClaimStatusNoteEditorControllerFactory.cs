/*
 * Factory that builds the claim status note editor controller. It binds the claim status DAO, the
 * connection DAO and the note editor view on the factory's Ninject kernel.
 */
using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Wpf;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Common;

namespace Pelnero.Common.Main.Factories.ClaimsApi
{
    public class ClaimStatusNoteEditorControllerFactory : NinjectFactory<ClaimStatusNoteEditorController>, Brivino.Core.IFactory<ClaimStatusNoteEditorController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IClaimStatusDao>().To<ClaimStatusDao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            // The view interface resolves to the ClaimStatusNoteEdit class from the WPF namespace.
            Kernel.Bind<IClaimStatusNoteEditorView>().To<ClaimStatusNoteEdit>();
        }
    }
}
