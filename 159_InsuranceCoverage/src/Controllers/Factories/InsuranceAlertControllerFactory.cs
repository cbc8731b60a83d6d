/*
 * Builds an InsuranceAlertController over a GetAlertIndicatorUseCase, which sits on an
 * InsuranceService. Every Make call creates new instances of all ten DAOs.
 */
using Pelnero.DataAccess.Faircom;
using Brivino.Core;
using InsuranceCoverage.Dao;
using InsuranceCoverage.Services;
using InsuranceCoverage.UseCases;
using ProcedureCodeDao = Pelnero.DataAccess.Faircom.ProcedureCodeDao;

namespace InsuranceCoverage.Controllers.Factories
{
    public class InsuranceAlertControllerFactory : IFactory<InsuranceAlertController>
    {
        public InsuranceAlertController Make()
        {
            // ProcedureCodeDao here is the aliased Pelnero.DataAccess.Faircom type, not one from
            // InsuranceCoverage.Dao. InsurancePlanControllerFactory builds the same ten DAOs in
            // the same order.
            return new InsuranceAlertController(
                new GetAlertIndicatorUseCase(
                    new InsuranceService(
                        new InsuranceWithPatientDao(),
                        new InsuranceExceptionsDao(),
                        new InsuranceCoverageDeductibleDao(),
                        new InsuranceCoverageMaximumDao(),
                        new ParticipatingProvidersDao(),
                        new ProcedureCodeDao(),
                        new ConnectionDao(),
                        new InsuranceCoverageDao(),
                        new PaymentTableDao(),
                        new ClaimDao())));
        }
    }
}
