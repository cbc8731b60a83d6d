using Brivino.Core.Entities;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Xunit;

namespace Brivino.Pos.Core.Tests
{
    /// <summary>181's saved-card charge; the practice's settings and the card processor are the test's.</summary>
    public class SavedCardPurchaseTests : ISavedCardPurchaseService, IGlobalSettingsService
    {
        private readonly GlobalSettings settings = new GlobalSettings { PaymentAgreementPaymentType = 4 };
        private int charges;

        public SavedCardPurchaseTests()
        {
            BrivinoProductFactory.Instance = new ProductFactory("Practice", "Support", "555-0100");   // as the host sets it
        }

        public TransactionReceiptResponse ExecutePurchaseOnToken(SavedCardPurchaseRequest request)
        {
            charges++;
            return new TransactionReceiptResponse { ResultType = TransactionResultType.Approved };
        }

        public GlobalSettings GetGlobalSettings(IDataId dataId) => settings;
        public void SaveGlobalSettings(IDataId dataId, GlobalSettings globalSettings) { }

        [Fact]
        public void NoCardIsChargedOnceThePaymentTypeIsCleared()
        {
            var useCase = new ProcessSavedCardPurchaseUseCase(this, this);
            var request = new ProcessTokenRequest { Amount = "25.00", Token = "tok-1111", LastFour = "1111" };
            var approved = useCase.ProcessToken(request);
            Assert.Equal(TransactionResultType.Approved, approved.ResultType);
            Assert.Equal("1111", approved.ApprovedReceipt.LastFour);

            // The practice clears the payment agreements' payment type in Setup.
            settings.PaymentAgreementPaymentType = -1;
            var blocked = useCase.ProcessToken(request);
            Assert.Equal(TransactionResultType.Error, blocked.ResultType);
            Assert.StartsWith("Payment type has not been selected", blocked.ErrorMessageDetails.Message);
            Assert.Equal(1, charges);
        }
    }
}
