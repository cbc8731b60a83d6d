/*
 * Builds a GuarantorNoteService through Ninject, mapping the guarantor-note and account-note DAO
 * interfaces to the same classes the electronic-statements factory binds them to.
 */
using Pelnero.BillingStatements;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class GuarantorNoteServiceFactory : NinjectFactory<GuarantorNoteService>, IFactory<GuarantorNoteService>
	{
		protected override void Configure()
		{
			Kernel.Bind<IGuarantorNoteDao>().To<GuarantorNoteDao>();
			Kernel.Bind<IAccountNoteDao>().To<AccountNoteDao>();
		}
	}
}
