/*
 * Passes insurance plan screen requests to one of three use cases given at construction. Execute
 * and ExecuteWithoutPatient both go to the benefits use case: the first loads a patient's
 * insurance at a position and starting page, and the second loads by carrier and claim with no
 * patient. ExecuteClaimDetail opens claim deductible detail, and ExecuteDefaultCoverageTableEditor
 * opens the default coverage table editor for a coverage id.
 */
using Rallato.Common.Insurance;
using Brivino.Core;
using InsuranceCoverage.Presenters;
using InsuranceCoverage.Services;
using InsuranceCoverage.UseCases;

namespace InsuranceCoverage.Controllers
{
    public class InsurancePlanController {

        /// <summary>
        /// The factory is settable, so the one callers use can be replaced. Its default is
        /// InsurancePlanControllerFactory, which builds the whole graph.
        /// </summary>
        public static IFactory<InsurancePlanController> Factory { get; set; } =
            new Factories.InsurancePlanControllerFactory();

        private readonly OpenDBICUseCase benefitsUseCase;
        private readonly ClaimDeductibleDetailUseCase claimUseCase;
        private readonly DefaultCoverageTableEditorUseCase coverageTableUseCase;

        public InsurancePlanController(OpenDBICUseCase benefitsUseCase, 
            ClaimDeductibleDetailUseCase claimUseCase,
            DefaultCoverageTableEditorUseCase coverageTableUseCase
            )
        {
            this.benefitsUseCase = benefitsUseCase;
            this.claimUseCase = claimUseCase;
            this.coverageTableUseCase = coverageTableUseCase;
        }

        public void Execute(
            int patId,
            EInsurancePosition position,
            bool isEditMode,
            EInsurancePage defaultPage)
        {
            this.benefitsUseCase.LoadInsurancePatient(patId, position, isEditMode, defaultPage);
        }

        public void ExecuteWithoutPatient(int carrierId, int claimId, bool isEditMode)
        {
            // This call takes no patient id; the carrier and claim ids identify what is loaded.
            this.benefitsUseCase.LoadInsuranceWithoutPatient(carrierId, claimId, isEditMode);
        }

        public void ExecuteClaimDetail(int claimId, bool isEditMode)
        {
            claimUseCase.Execute(claimId, isEditMode);
        }

        public void ExecuteDefaultCoverageTableEditor(int coverageId)
        {
            coverageTableUseCase.Execute(coverageId);

        }
    }
}
