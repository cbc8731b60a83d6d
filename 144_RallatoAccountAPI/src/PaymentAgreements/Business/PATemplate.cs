/*
 * Wraps one PmtAgreeRecord and exposes its payment agreement terms as template properties that
 * read and write straight through to that record, then persists it by inserting when it has no ID
 * yet and updating otherwise.
 */
using Rallato.AccountAPI.PaymentAgreements.Business;
using Rallato.PORep;
using Rallato.Persist.Common;
using Rallato.Shared.Forms;

namespace Rallato.AccountAPI.PaymentAgreements.Business
{
    public class PATemplate : IPaymentAgreementTemplate
    {
        private readonly PmtAgreeRecord _paRec;
        
        /// <summary>
        /// A null agreement is replaced by an empty record, so the properties never have to check
        /// for null.
        /// </summary>
        public PATemplate(PmtAgreeRecord agreement) {
            if (agreement == null)
                _paRec = new PmtAgreeRecord();
            else
                _paRec = agreement;
        }

        public PATemplate() {
            _paRec = new PmtAgreeRecord();
        }
        
        public decimal FinChargePercent
        {
            get => _paRec.FinanceChargePercent;
            set => _paRec.FinanceChargePercent = value;
        }

        public int GracePeriod
        {
            get => _paRec.GracePeriod;
            // The record holds the grace period in a byte, so the value is narrowed; in an
            // unchecked context 300 becomes 44.
            set => _paRec.GracePeriod = (byte)value;
        }

        public decimal LateChargePercent
        {
            get => _paRec.LateChargePercent;
            set => _paRec.LateChargePercent = value;
        }

        public decimal MinBalanceToCharge
        {
            get => _paRec.MinBalanceToCharge;
            set => _paRec.MinBalanceToCharge = value;
        }

        public decimal MinLateCharge
        {
            get => _paRec.MinLateCharge;
            set => _paRec.MinLateCharge = value;
        }

        public string Name
        {
            get => _paRec.Description;
            set => _paRec.Description = value;
        }

        public int Id => _paRec.PAID;

        /// <summary>
        /// A PAID of 0 marks a record not yet stored, so it is inserted; any other ID is updated.
        /// </summary>
        public bool Save()
        {
            return _paRec.PAID == 0 ? _paRec.Insert() : _paRec.Update();
        }

        public bool Delete()
        {
            // For an unsaved record (PAID 0) this returns false without calling Delete.
            return _paRec.PAID != 0 && _paRec.Delete();
        }


    }
}
