/*
 * Assembles an InsuranceMigrationController whose migrate use case gets a connection DAO, the
 * benefit migrator DAO, a presenter over the migration form and a message provider. Each Make call
 * creates new forms and objects.
 */
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Forms;
using Brivino.Core;
using InsuranceCoverage.Dao;
using InsuranceCoverage.Presenters;
using InsuranceCoverage.UseCases;
using InsuranceCoverage.Views;
using MigratePatientsToNewPlanPresenter = InsuranceCoverage.Presenters.MigratePatientsToNewPlanPresenter;

namespace InsuranceCoverage.Controllers.Factories
{
    public class InsuranceMigrationControllerFactory : IFactory<InsuranceMigrationController>
    {
        public InsuranceMigrationController Make()
        {
            // The presenter holds two forms: the migration form, and the form for naming a new
            // maximum/deductible definition, which is reached through
            // InsuranceNewDefintionPresenter.
            var presenter = new MigratePatientsToNewPlanPresenter(
                new MigrateInsurancePlanPatientsForm(), 
                new InsuranceNewDefintionPresenter(new AddNewMaximumDeductibleNameForm()));
            
            return new InsuranceMigrationController(
                new MigratePatientsToNewPlanUseCase(
                    new ConnectionDao(),
                    new BenefitMigratorDao(),
                    presenter,
                    new MessageProvider()));
        }
    }
}
