/*
 * Contract for loading, saving and removing online payments, and for loading payments together
 * with patient data. The overloads that take an IConnection load or remove on a connection the
 * caller supplies. Remove reports its outcome as a bool.
 */
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace Rallato.PaymentImport.Entities.Daos
{
    public interface IOnlinePaymentDao
    {
        List<OnlinePayment> LoadPayments();

        List<OnlinePayment> LoadPayments(IConnection con);

        void Save(OnlinePayment payment);

        bool Remove(OnlinePayment payment);

        bool Remove(OnlinePayment payment, IConnection con);

        List<OnlinePaymentWithPatientData> LoadPaymentsAndPatientData();
    }
}
