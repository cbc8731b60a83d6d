/*
 * Supplies the controller that saves consent to the office journal. It binds the use case and the
 * journal, connection and patient record DAOs so that Ninject can inject them while it constructs
 * the concrete controller.
 */
using Pelnero.BillingStatements.Consent;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Common;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories
{
	public class SaveConsentToOfficeJournalControllerFactory : NinjectFactory<SaveConsentToOfficeJournalController>, IFactory<SaveConsentToOfficeJournalController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IJournalDao>().To<JournalDao>();
			Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
			Kernel.Bind<ISaveConsentToOfficeJournalUseCase>().To<SaveConsentToOfficeJournalUseCase>();
			Kernel.Bind<IPatientRecordDao>().To<PatientRecordDao>();
		}
	}
}
