using System.Net.Http;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.ResponseModels;
using Brivino.TriPos.Api.Settings;
using Xunit;

namespace Brivino.TriPos.Api.Tests
{
    [Collection("TriPos")]
    public class TriPosTests
    {
        internal class Settings : ITriPosSettingsService
        {
            public TriPosSettings GetSettings() => new TriPosSettings { DeveloperKey = "k", DeveloperSecret = "s", Port = "8080" };
        }

        [Fact]
        public void VoidThatCannotReachTheProcessorComesBackAsHostErrorNotApproved()
        {
            var response = new TriPosCloudService(new Settings()).Void(new ExpressVoidRequest { TransactionId = "1", TransactionAmount = 5m }, new HeaderData());
            Assert.Equal(StatusCode.HostError, response.StatusCode);
            Assert.False(response.IsApproved);
        }

        [Fact]
        public void CloudSaleThatCannotBeSentThrowsTriPosException()
        {
            Brivino.Pos.Entities.BrivinoProductFactory.Instance = new Brivino.Core.Entities.ProductFactory("Practice", "Support", "555-0100");
            var e = Assert.Throws<TriPosException>(() => new TriPosCloudService(new Settings()).Sale(new RequestModels.SaleRequest { TransactionAmountDecimal = 5m }, new HeaderData()));
            Assert.StartsWith("Practice was unable to communicate", e.Message);
        }

        [Fact]
        public void SignatureCoversTheRequestAndChangesWithTheSecret()
        {
            var message = new HttpRequestMessage(HttpMethod.Post, "http://localhost:8080/api/v1/sale");
            string Sign(string secret) => AuthorizationHeader.Create(message.Headers, message.RequestUri, "{}", "POST", "1.0", "TP-HMAC-SHA1", "n", "d", "key", secret).ToString();
            Assert.Contains("Credential=key", Sign("a"));
            Assert.NotEqual(Sign("a"), Sign("b"));
        }
    }
}
