/*
 * Use case contract that generates billing statements from a guarantor list request.
 */
namespace Pelnero.BillingStatements.Generate
{
    public interface IGenerateBillingStatementUseCase
    {
        void Execute(GenerateBillingStatementsGuarantorListRequest guarantorListRequest);
    }
}
