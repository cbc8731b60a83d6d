using System.Collections.Generic;
using Brivino.Pos.Entities;
using Newtonsoft.Json;
using Xunit;

namespace Rallato.PaymentImport.Entities.Tests
{
    public class PaymentImportEntitiesTests
    {
        [Fact]
        public void OnlinePaymentIsReadFromTheServiceDataAndWrappedForImport()
        {
            var data = JsonConvert.DeserializeObject<ServiceData>(
                "{\"Data\":{\"id\":7,\"posprovider\":2,\"transactionid\":\"TX-1001\",\"transactionamount\":40.25,\"patientid\":\"0f8c1d2e-0000-4000-8000-000000000042\"," +
                "\"quickbillsubmissionid\":\"5501\",\"deliveryType\":\"email\"},\"ServiceDataType\":\"OnlinePayment\",\"AcknowledgeUrls\":[\"http://127.0.0.1:8793/ack/7\"]}");
            OnlinePayment payment = data.Data;
            Assert.Equal(PosProvider.Worldpay, payment.PosProvider);
            Assert.Equal(40.25m, payment.TransactionAmount);
            Assert.Equal("0f8c1d2e-0000-4000-8000-000000000042", payment.PatientGuid);
            Assert.Equal("", payment.Note);
            Assert.Equal("http://127.0.0.1:8793/ack/7", Assert.Single(data.AcknowledgeUrls));
            Assert.Contains("\"patientid\":\"0f8c1d2e", JsonConvert.SerializeObject(payment));

            var wrapper = new OnlinePaymentWithPatientDataWrapper(new OnlinePaymentWithPatientData { Id = 7, TransactionAmount = 40.25m, PatientLastName = "Rivera", Note = "web" });
            var changes = new List<string>();
            wrapper.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
            Assert.Equal(ImportStatus.NotImported, wrapper.ImportStatus);
            Assert.Equal("Rivera", wrapper.PatientLastName);
            wrapper.ImportStatus = ImportStatus.Imported;
            wrapper.ImportStatus = ImportStatus.Imported;
            Assert.Equal(new[] { "ImportStatus", "ImportStatus" }, changes);
        }

        [Fact]
        public void RegistrationResponseCarriesEitherDataOrErrors()
        {
            var ok = JsonConvert.DeserializeObject<PracticePayRegistrationResponse>("{\"statusCode\":\"200\",\"data\":{\"dsId\":\"DS-55\",\"midRegistrationId\":\"reg-31\"}}");
            Assert.Equal("reg-31", ok.data.midRegistrationId);
            var refused = JsonConvert.DeserializeObject<PracticePayRegistrationResponse>("{\"statusCode\":\"400\",\"errors\":[{\"code\":\"MID-404\",\"description\":\"acceptor id not found\"}]}");
            Assert.Null(refused.data);
            Assert.Equal("MID-404", Assert.Single(refused.errors).code);
        }
    }
}
