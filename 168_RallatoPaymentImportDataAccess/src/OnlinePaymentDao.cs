using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;

namespace Rallato.PaymentImport.DataAccess
{
    /// <summary>
    /// The queue of online payments that were received but not posted (admin.onlinepayment); the
    /// pending payments screen lists them with the patient's name, address and contact.
    /// </summary>
    public class OnlinePaymentDao : IOnlinePaymentDao
    {
        private const string Columns = "o.id, o.posprovider, o.transactionid, o.transactiondate, o.transactionamount, o.approvalnumber, o.referencenumber, o.cardtype, o.lastfour, o.rawtransactiondata, o.patientid, o.patientname, o.paymenttype, o.quickbillreferenceid, o.quickbillsubmissionid, o.sourcefield, o.note, o.deliverytype";

        // Persist types a parameter by its value, so a missing text goes in as empty.
        public List<OnlinePayment> LoadPayments()
        {
            using (Connection con = Manager.GetNewConnection())
                return LoadPayments(con);
        }

        public List<OnlinePayment> LoadPayments(IConnection con)
        {
            return con.ExecuteSQLQuerySelect<OnlinePayment>("SELECT " + Columns + " FROM admin.onlinepayment o ORDER BY o.id");
        }

        public void Save(OnlinePayment payment)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("INSERT INTO admin.onlinepayment (posprovider, transactionid, transactiondate, transactionamount, approvalnumber, referencenumber, cardtype, lastfour, rawtransactiondata, patientid, patientname, paymenttype, quickbillreferenceid, quickbillsubmissionid, sourcefield, note, deliverytype) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                    new SPParamTuple("@posprovider", (int)payment.PosProvider), new SPParamTuple("@transactionid", payment.TransactionId ?? string.Empty),
                    new SPParamTuple("@transactiondate", payment.TransactionDate), new SPParamTuple("@transactionamount", payment.TransactionAmount),
                    new SPParamTuple("@approvalnumber", payment.ApprovalNumber ?? string.Empty), new SPParamTuple("@referencenumber", payment.ReferenceNumber ?? string.Empty),
                    new SPParamTuple("@cardtype", payment.CardType ?? string.Empty), new SPParamTuple("@lastfour", payment.LastFour ?? string.Empty),
                    new SPParamTuple("@rawtransactiondata", payment.RawTransactionData ?? string.Empty), new SPParamTuple("@patientid", payment.PatientGuid ?? string.Empty),
                    new SPParamTuple("@patientname", payment.PatientName ?? string.Empty), new SPParamTuple("@paymenttype", payment.PaymentType ?? string.Empty),
                    new SPParamTuple("@quickbillreferenceid", payment.QuickBillReferenceId ?? string.Empty), new SPParamTuple("@quickbillsubmissionid", payment.QuickBillSubmissionId ?? string.Empty),
                    new SPParamTuple("@sourcefield", (int)payment.SourceField), new SPParamTuple("@note", payment.Note ?? string.Empty),
                    new SPParamTuple("@deliverytype", payment.DeliveryType ?? string.Empty));
        }

        public bool Remove(OnlinePayment payment)
        {
            using (Connection con = Manager.GetNewConnection())
                return Remove(payment, con);
        }

        public bool Remove(OnlinePayment payment, IConnection con)
        {
            return con.ExecuteSQLNonQuery("DELETE FROM admin.onlinepayment WHERE id = ?", new SPParamTuple("@id", payment.Id)) > 0;
        }

        public List<OnlinePaymentWithPatientData> LoadPaymentsAndPatientData()
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLQuerySelect<OnlinePaymentWithPatientData>("SELECT " + Columns + ", p.lastname, p.firstname, p.mi, a.street1, a.street2, a.city, a.state, a.zipcode, p.pager, p.emailaddr FROM admin.onlinepayment o LEFT JOIN admin.patient p ON o.patientid <> '' AND p.patguid = o.patientid LEFT JOIN admin.address a ON a.addrid = p.addrid ORDER BY o.id");
        }
    }
}
