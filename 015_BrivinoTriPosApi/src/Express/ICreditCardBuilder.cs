/*
 * Builds request objects for a credit sale, void, return and reversal, and for a debit reversal,
 * each from a request model plus header data.
 */
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.RequestModels;

namespace Brivino.TriPos.Api.Express
{
    public interface ICreditCardBuilder
    {
        /// <summary>
        /// Of these builders, only the sale takes a token.
        /// </summary>
        CreditCardSale BuildCreditCardSale(string token, SaleRequest saleRequest, HeaderData headerData);
        CreditCardVoid BuildCreditCardVoid(ExpressVoidRequest voidRequest, HeaderData headerData);
        CreditCardReversal BuildCreditCardReversal(ExpressVoidRequest reversalRequest, HeaderData headerData);
        DebitCardReversal BuildDebitCardReversal(ExpressVoidRequest reversalRequest, HeaderData headerData);
        CreditCardReturn BuildCreditCardReturn(ExpressReturnRequest returnRequest, HeaderData headerData);
    }
}
