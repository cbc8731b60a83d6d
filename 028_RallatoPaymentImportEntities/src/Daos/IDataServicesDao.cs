/*
 * Contract for the remote data-services calls: getting a JWT, registering and unregistering
 * credentials, acknowledging a received ServiceData item with a success flag and message, and
 * sending a payment request. It also exposes two service addresses as read-only properties.
 */
using Pelnero.Common.Entities.Worldpay;
using Rallato.RequestToPay.Entities;


namespace Rallato.PaymentImport.Entities.Daos
{
    public interface IDataServicesDao
    {
        string GetJWT();
        PracticePayRegistrationResponse Register(RegisterWorldpayCredentialsRequest registerWorldpayCredentialsRequest, string credentialsRegistrationId);
        PracticePayUnregistrationResponse Unregister(string userId);
        void SendAcknowledgement(ServiceData serviceData, bool isSuccessful, string message);

        SendPaymentRequestResponse SendPaymentRequest(RequestToPayRequest request);

        string DsoPayAddress { get; }

        string DataServicesAccessAddress { get; }
    }
}
