using Rallato.Common.Insurance;
using Brivino.Core;
using InsuranceCoverage.Controllers.Factories;
using InsuranceCoverage.UseCases;

namespace InsuranceCoverage.Controllers
{
    /// <summary>
    /// Controller class for the InsuranceAlert library
    /// </summary>
    public class InsuranceAlertController
    {
        private readonly GetAlertIndicatorUseCase alertUseCase;

        /// <summary>
        /// Custom constructor to inject an instance to the <see cref="GetAlertIndicatorUseCase"/> for use in the controller.
        /// </summary>
        /// <param name="alertUseCase">Instance of <see cref="GetAlertIndicatorUseCase"/>.</param>
        public InsuranceAlertController(GetAlertIndicatorUseCase alertUseCase)
        {
            this.alertUseCase = alertUseCase;
        }

        /// <summary>
        /// Fetches the insurance alert indicator count for the patient and insurance position.
        /// </summary>
        /// <param name="patId">Patient number.</param>
        /// <param name="position">The <see cref="EInsurancePosition"/>.</param>
        public int GetInsuranceAlertDetail(int patId, EInsurancePosition position)
        {
            // Returns the alert count straight from the use case; the controller adds no logic of
            // its own.
            return alertUseCase.GetAlerts(patId, position);
        }

        /// <summary>
        /// The Controller factory.
        /// </summary>
        public static IFactory<InsuranceAlertController> Factory { get; set; }
            = new InsuranceAlertControllerFactory();
    }
}
