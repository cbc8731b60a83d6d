/*
 * Forwards plan-wide and single-patient migration requests to MigratePatientsToNewPlanUseCase.
 * Because the constructor is internal, outside callers get instances through the static Factory.
 */
using Rallato.Common.Insurance;
using Brivino.Core;
using InsuranceCoverage.UseCases;

namespace InsuranceCoverage.Controllers
{
	public class InsuranceMigrationController
	{
		/// <summary>
		/// The factory is settable and replaceable. Its default builds the full migration object
		/// graph.
		/// </summary>
		public static IFactory<InsuranceMigrationController> Factory { get; set; } =
			new Controllers.Factories.InsuranceMigrationControllerFactory();

		private readonly MigratePatientsToNewPlanUseCase migrateUseCase;
		
		internal InsuranceMigrationController(MigratePatientsToNewPlanUseCase migrateUseCase)
		{
			this.migrateUseCase = migrateUseCase;
		}

		public void MigratePlan(int originPlanId, int destinationPlanId, bool employerMatch)
		{
			this.migrateUseCase.ExecutePlanJoin(originPlanId, destinationPlanId, employerMatch);
		}
		
		public bool MigratePatient(int patid, int position, int oldInsuredId, int oldCarrierId, bool wasSubscriber, int newInsuredId, bool resetBenefits)
		{
			// The int position reaches the use case through a plain enum cast, so any int value is
			// passed on unchanged.
			return this.migrateUseCase.ExecutePatientMigrate(patid, (EInsurancePosition)position, oldInsuredId, oldCarrierId, wasSubscriber, newInsuredId, resetBenefits);
		}
		
	}
}
