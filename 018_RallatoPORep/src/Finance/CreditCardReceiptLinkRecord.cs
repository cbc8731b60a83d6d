/*
 * A persistent link row that joins a credit-card receipt to a procedure link, with both ids
 * forming a composite key. Each setter marks the record dirty only on a real change. Insert
 * validation adds one rule on top of the base check: neither id may be zero.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Finance
{
    [TableMapping("CreditCardReceiptLink")]
    public class CreditCardReceiptLinkRecord : Persistent
    {
        private int creditCardReceiptId;
        private int procedureLinkId;

        [ColumnMapping("receiptid")]
        [KeyColumn()]
        public int CreditCardReceiptId {
            get { return this.creditCardReceiptId; }
            set
            {
                if (this.creditCardReceiptId != value)
                {
                    this.creditCardReceiptId = value;
                    this.Dirty = true;
                }
            }
        }

        [ColumnMapping("procedurelinkid")]
        [KeyColumn()]
        public int ProcedureLinkId
        {
            get { return this.procedureLinkId; }
            set
            {
                if (this.procedureLinkId != value)
                {
                    this.procedureLinkId = value;
                    this.Dirty = true;
                }
            }
        }

        public override bool ValidateForInsert()
        {
            return ValidateForInsert((IConnection)null);
        }

        public override bool ValidateForInsert(IConnection con)
        {
            // The base result is kept and then forced to false when either key is 0, so receipt 5
            // with procedure link 0 fails.
            bool result = base.ValidateForInsert(con);
            if (this.creditCardReceiptId == 0 || this.procedureLinkId == 0)
            {
                result = false;
            }
            return result;
        }
    }
}
