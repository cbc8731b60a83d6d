/*
 * Holds the current totals record for one provider, loaded by LoadTotalsRec, and exposes its
 * amounts and family count for reading and changing before UpdateRecord writes them back. Every
 * property reads or writes the held record directly, so LoadTotalsRec must run before any of them.
 */
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data
{
    public class TotalsRecordDao : ITotalsRecordDao
    {
         private TotalsRecord _totalsRecord;

         public void LoadTotalsRec(string provId, IConnection con)
        {
            // Replaces any previously loaded totals with the current totals for the given provider
            // id.
            _totalsRecord = TotalsRecord.LoadCurrentTotalsByProvId(provId, con);
        }

        public bool UpdateRecord(IConnection con)
        {
            // Returns the record's own success flag; property changes stay in memory until this
            // call.
            return _totalsRecord.Update(con);
        }

        public string ProvId
        {
            get { return _totalsRecord.Provid; }
            // Changing ProvId only edits the held record's provider field; it does not load
            // another provider's totals.
            set { _totalsRecord.Provid = value; }
        }

        public decimal Rec_0
        {
            get { return _totalsRecord.Rec0; }
            set { _totalsRecord.Rec0 = value; }
        }

        public decimal Rec_30
        {
            get { return _totalsRecord.Rec30; }
            set { _totalsRecord.Rec30 = value; }
        }

        public decimal Rec_60
        {
            get { return _totalsRecord.Rec60; }
            set { _totalsRecord.Rec60 = value; }
        }

        public decimal Rec_90
        {
            get { return _totalsRecord.Rec90; }
            set { _totalsRecord.Rec90 = value; }
        }

        /// <summary>
        /// Rec120 has no underscore, unlike Rec_0 through Rec_90; callers must use the name as it
        /// stands.
        /// </summary>
        public decimal Rec120
        {
            get { return _totalsRecord.Rec120; }
            set { _totalsRecord.Rec120 = value; }
        }

        public decimal CurrentCreditBalance
        {
            get { return _totalsRecord.CurrentCreditBalance; }
            set { _totalsRecord.CurrentCreditBalance = value; }
        }

        public decimal TotalCharges
        {
            get { return _totalsRecord.Totalcharges; }
            set { _totalsRecord.Totalcharges = value; }
        }

        public decimal ChargesAdj
        {
            get { return _totalsRecord.Chargesadj; }
            set { _totalsRecord.Chargesadj = value; }
        }

        public decimal Payments
        {
            get { return _totalsRecord.Payments; }
            set { _totalsRecord.Payments = value; }
        }

        public decimal PaymentsAdj
        {
            get { return _totalsRecord.Paymentsadj; }
            set { _totalsRecord.Paymentsadj = value; }
        }

        public decimal ChargesYTD
        {
            get { return _totalsRecord.Chargesytd; }
            set { _totalsRecord.Chargesytd = value; }
        }

        public decimal ChargesadjYTD
        {
            get { return _totalsRecord.Chargesadjytd; }
            set { _totalsRecord.Chargesadjytd = value; }
        }

        public decimal PaymentsYTD
        {
            get { return _totalsRecord.Paymentsytd; }
            set { _totalsRecord.Paymentsytd = value; }
        }

        public decimal PaymentsadjYTD
        {
            get { return _totalsRecord.Paymentsadjytd; }
            set { _totalsRecord.Paymentsadjytd = value; }
        }

        /// <summary>
        /// FamilyCount is an integer held beside the decimal amounts and is stored and saved with
        /// the same record.
        /// </summary>
        public int FamilyCount
        {
            get { return _totalsRecord.FamilyCount; }
            set { _totalsRecord.FamilyCount = value; }
        }
    }
}
