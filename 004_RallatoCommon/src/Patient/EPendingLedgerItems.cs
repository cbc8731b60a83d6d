/*
 * Bit flags for the kinds of pending ledger items; values combine with OR, so procedures plus
 * payment is 0x05.
 */
using System;

namespace Rallato.Common.Patient
{
    [Flags]
    public enum EPendingLedgerItems
    {
        NoPendingLedgerItems     = 0x00
        ,          
        PendingLedgerProcedures  = 0x01
        ,          
        PendingLedgerBalanceForward= 0x02
        ,          
        PendingLedgerPayment     = 0x04
        ,          
        PendingLedgerClaims      = 0x08 
    }
}
