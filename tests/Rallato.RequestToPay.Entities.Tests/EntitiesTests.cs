using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Rallato.RequestToPay.Entities;
using Xunit;

namespace Rallato.RequestToPay.Entities.Tests
{
    public class EntitiesTests
    {
        [Fact]
        public void PaymentRequestTravelsUnderTheGatewaysKeyNames()
        {
            var request = new RequestToPayRequest { PatientGuid = "p1", PaymentAmount = "12.50", TextToPay = true, Mids = new MidsDto { AccountId = "a1" } };
            var stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(RequestToPayRequest)).WriteObject(stream, request);
            var json = Encoding.UTF8.GetString(stream.ToArray());
            Assert.Contains("\"patientId\":\"p1\"", json);
            Assert.Contains("\"midsdto\":{", json);
            Assert.Contains("\"accountId\":\"a1\"", json);
            Assert.True(new RequestToPaySettings().TextToPayEnabled);
        }
    }
}
