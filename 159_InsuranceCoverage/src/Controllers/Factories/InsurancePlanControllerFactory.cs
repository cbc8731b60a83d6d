/*
 * Builds an InsurancePlanController from three use cases. The benefits, claim deductible and
 * default coverage table use cases each wrap a presenter paired with a newly created form. All
 * three presenters share one InsuranceService instance.
 */
using Brivino.Core;
using InsuranceCoverage.Dao;
using InsuranceCoverage.Presenters;
using InsuranceCoverage.Services;
using InsuranceCoverage.UseCases;
using InsuranceCoverage.Views;
using ProcedureCodeDao = Pelnero.DataAccess.Faircom.ProcedureCodeDao;
using ConnectionDao = Pelnero.DataAccess.Faircom.ConnectionDao;
using Rallato.Shared.Legacy;

namespace InsuranceCoverage.Controllers.Factories
{
    public class InsurancePlanControllerFactory : IFactory<InsurancePlanController>
    {
        public InsurancePlanController Make()
        {
            // A single service instance serves all three presenters, so they work through the same
            // ten DAO objects.
            var insuranceService = new InsuranceService(new InsuranceWithPatientDao(), new InsuranceExceptionsDao(),
                new InsuranceCoverageDeductibleDao(), new InsuranceCoverageMaximumDao(), new ParticipatingProvidersDao(),
                new ProcedureCodeDao(), new ConnectionDao(), new InsuranceCoverageDao(), new PaymentTableDao(),
                new ClaimDao());
            var displayMessageBoxPresenter = new DisplayMessageBoxPresenter();
            // Only the benefits use case also gets a PermissionsUseCase and the message box
            // presenter.
            var benefitsUseCase = new OpenDBICUseCase(
                new InsurancePresenter(new InsurancePlanInformationView(), insuranceService),
                new PermissionsUseCase(), displayMessageBoxPresenter);
            var claimUseCase = new ClaimDeductibleDetailUseCase(new ClaimDeductiblePresenter(new DeductibleClaimInfoForm(), insuranceService));
            // The default coverage table presenter uses the same service as the other two.
            var coverageTableUseCase = new DefaultCoverageTableEditorUseCase(new DefaultCoverageTablePresenter(new DefaultCoverageTableForm(), insuranceService));
            
            return new InsurancePlanController(benefitsUseCase, claimUseCase, coverageTableUseCase);
        }
    }
}
