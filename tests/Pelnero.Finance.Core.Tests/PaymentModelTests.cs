using System;
using Brivino.Pos.Entities;
using Pelnero.Common.Entities;
using Rallato.PORep.Finance;
using Xunit;

namespace Pelnero.Finance.Core.Tests
{
    public class PaymentModelTests
    {
        class Clock : ITime
        {
            public DateTime Now;
            public DateTime GetCurrentTime() => Now;
        }

        static PaymentModel Model(DateTime transaction, Clock clock) => new PaymentModel(
            new DorroRixment
            {
                PaymentRecord = new PaymentRecord { PaymentId = 311, IsDorroRix = true },
                CreditCardReceipt = new CreditCardReceipt(PosProvider.Worldpay) { TransactionDateTime = transaction, OrderId = "ORD-7781", LastFour = "4242", CardType = CreditCardType.Visa }
            },
            true, true, true, true, true, true, clock);

        [Fact]
        public void ALateCardPaymentStaysVoidableUntilTheNextDaysBatch()
        {
            var clock = new Clock { Now = new DateTime(2026, 12, 5, 21, 0, 0) };
            PaymentModel model = Model(new DateTime(2026, 12, 4, 23, 15, 0), clock);

            Assert.True(model.HasExistingDorroRixPaymentWithReceipt);
            Assert.Equal("ORD-7781", model.ExistingDorroRixOrderId);
            Assert.Equal("VISA", model.CreditCardCardTypeText);
            Assert.False(model.IsVoidBatchTimePassed);
            Assert.True(model.IsReceiptValid);
            clock.Now = new DateTime(2026, 12, 5, 22, 30, 0);
            Assert.True(model.IsVoidBatchTimePassed);
        }

        [Fact]
        public void AnEarlyPaymentClosesAtThatDaysBatchAndAClockBehindMakesTheReceiptInvalid()
        {
            var clock = new Clock { Now = new DateTime(2026, 12, 4, 22, 30, 0) };
            PaymentModel model = Model(new DateTime(2026, 12, 4, 9, 0, 0), clock);
            Assert.True(model.IsVoidBatchTimePassed);
            clock.Now = new DateTime(2026, 12, 3, 9, 0, 0);
            Assert.False(model.IsReceiptValid);

            var noPayment = new PaymentModel(true, true, true, true, true, clock);
            Assert.True(noPayment.IsVoidBatchTimePassed);
            Assert.False(noPayment.IsReceiptValid);
            Assert.Equal(string.Empty, noPayment.ExistingDorroRixLastFour);
        }
    }
}
