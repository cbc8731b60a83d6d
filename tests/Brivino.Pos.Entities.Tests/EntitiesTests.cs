using Brivino.Pos.Entities;
using Xunit;

namespace Brivino.Pos.Entities.Tests
{
    public class EntitiesTests
    {
        [Fact]
        public void CardNamesMapToTypesAndAbbreviations()
        {
            Assert.Equal("MC", CreditCardTypeUtility.GetCardType("Maestro").GetAbbreviation());
            Assert.Equal(CreditCardType.Unknown, CreditCardTypeUtility.GetCardType(null));
            Assert.Equal(CreditCardType.Other, CreditCardTypeUtility.GetCardType("store card"));
        }

        [Fact]
        public void ReceiptKeepsOnlyFilledValuesAndSetFlags()
        {
            var receipt = new CreditCardReceipt();
            receipt.AddValue(ReceiptTypes.AuthCode, "");
            receipt.AddValue(ReceiptTypes.IsEmv, false);
            receipt.AddValue(ReceiptTypes.ReferenceNumber, "R1");
            Assert.Null(receipt.GetValue(ReceiptTypes.AuthCode));
            Assert.False(receipt.ContainsValue(ReceiptTypes.IsEmv));
            Assert.Equal("R1", receipt.GetValue(ReceiptTypes.ReferenceNumber));
            Assert.Equal(TransactionResultType.Error, new TransactionReceiptResponse().ResultType);
        }
    }
}
