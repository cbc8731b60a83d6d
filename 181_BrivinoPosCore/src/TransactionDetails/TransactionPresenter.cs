using System;

namespace Brivino.Pos.Core.TransactionDetails
{
    /// <summary>
    /// Tells whoever shows the account's transactions (the host's ledger window) that a card
    /// transaction changed them, so that it reloads its view.
    /// </summary>
    public class TransactionPresenter : ITransactionPresenter
    {
        /// <summary>Raised on every refresh request.</summary>
        public static event EventHandler RefreshRequested;

        public void Refresh()
        {
            RefreshRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Asks for the ledger to be reloaded when no presenter instance is at hand.</summary>
        public static void RefreshLedger()
        {
            RefreshRequested?.Invoke(null, EventArgs.Empty);
        }
    }
}
