/*
 * Use case contract for sending statements electronically for a guarantor list request.
 */
namespace Pelnero.BillingStatements.Generate
{
    public interface ISendElectronicallyUseCase
    {
        void Execute(GenerateBillingStatementsGuarantorListRequest guarantorListRequest);
    }
}
