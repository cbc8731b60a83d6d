/*
 * Carries the two settings loaded for the submission dialog: whether promos show, and the direct
 * print option that picks the button focused first. Both are fixed at construction.
 */
using Rallato.PORep.Ledger;

namespace Pelnero.BillingStatements.Generate
{
    public class GenerateBillingStatementsRequest
    {
        public bool IsShowPromosEnabled { get; }
        public EDirectPrintOption DirectPrintOption { get; }

        public GenerateBillingStatementsRequest(bool isShowPromosEnabled, EDirectPrintOption directPrintOption)
        {
            IsShowPromosEnabled = isShowPromosEnabled;
            DirectPrintOption = directPrintOption;
        }
    }
}
