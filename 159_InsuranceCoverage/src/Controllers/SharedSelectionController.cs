/*
 * Declares and implements carrier selection. Each SelectCarrier call returns the carrier chosen by
 * SelectCarrierUseCase.SelectOne.
 */
using Brivino.Core;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.UseCases;
using InsuranceCoverage.Views;

namespace InsuranceCoverage.Controllers
{
    public interface ISharedSelectionController
    {
        InsuranceCarrier SelectCarrier();
    }

    public class SharedSelectionController: ISharedSelectionController
    {
        public static IFactory<ISharedSelectionController> Factory { get; set; } =
            new Controllers.Factories.SharedSelectionControllerFactory();

        public InsuranceCarrier SelectCarrier()
        {
            // Nothing is cached between calls, so every selection builds a new form and DAO.
            var useCase = new SelectCarrierUseCase(new SelectInsuranceCarrierForm(), new InsuranceWithPatientDao());
            
            return useCase.SelectOne();
        }

    }
}
