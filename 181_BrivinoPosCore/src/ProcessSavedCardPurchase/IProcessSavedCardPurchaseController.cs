/*
 * Declares one call that turns a ProcessTokenRequest into a TransactionResultType.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ProcessSavedCardPurchase
{
    public interface IProcessSavedCardPurchaseController 
    {
        TransactionResultType Execute(ProcessTokenRequest request);
    }
}
