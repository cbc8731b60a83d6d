/*
 * Presenter contract that receives both the guarantor list request and the generate request.
 */
namespace Pelnero.BillingStatements.Generate
{
    public interface IGenerateBillingStatementPresenter
    {
        void Present(GenerateBillingStatementsGuarantorListRequest guarantorListRequest, GenerateBillingStatementsRequest request);
    }
}
