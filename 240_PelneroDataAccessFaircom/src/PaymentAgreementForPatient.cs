/*
 * Loads the payment agreement rows of one guarantor from admin.paymentagreementview. The caller
 * may supply a connection and may ask for each result to be stamped with an as-of date. Every
 * overload ends in Load(int, IConnection), and the date overloads run that query first and then
 * set AsOfDate on each result.
 */
namespace Pelnero.DataAccess.Faircom
{
    using System;
    using System.Collections.Generic;

    using Pelnero.Common.Entities;

    using Rallato.Persist.Common;
    using Rallato.Persist.Core;
    using Rallato.POAssist.Finance;

    /// <summary>Retrieve all patient payment agreements</summary>
    public class PaymentAgreementForPatient : IPaymentAgreementDao
    {
        public List<IPaymentAgreementWithData> Load(int guarId)
        {
            return Load(guarId, (IConnection)null);
        }
        public List<IPaymentAgreementWithData> Load(int guarId, IConnection connectionParam)
        {
            // A connection created here is disposed by this method; a caller-supplied one
            // stays owned by the caller.
            IConnection connection = connectionParam ?? new Manager().CreateConnection();
            try
            {
                // guarId is formatted straight into the SQL text, so 42 gives "... WHERE guarid =
                // 42". Each row is read as a PaymentAgreementWithDataRecord and copied into a list
                // typed by the interface.
                return new List<IPaymentAgreementWithData>(connection.ExecuteSQLQuerySelect<PaymentAgreementWithDataRecord>(
                        string.Format("select * from admin.paymentagreementview WHERE guarid = {0}", guarId)));
            }
            finally
            {
                if (connectionParam == null)
                {
                    connection.Dispose();
                }
            }
        }
        public List<IPaymentAgreementWithData> Load(int guarId, DateTime asOfDate)
        {
            return Load(guarId, asOfDate, (IConnection)null);
        }
        public List<IPaymentAgreementWithData> Load(int guarId, DateTime asOfDate, IConnection connectionParam)
        {
            // The date does not filter the query. It is only assigned afterwards, and an empty
            // result returns an empty list.
            List<IPaymentAgreementWithData> data = Load(guarId, connectionParam);
            foreach (IPaymentAgreementWithData payAgrementData in data)
            {
                payAgrementData.AsOfDate = asOfDate;
            }
            return data;
        }

    }
}
