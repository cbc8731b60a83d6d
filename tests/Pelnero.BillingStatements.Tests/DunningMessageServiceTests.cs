using System;
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Xunit;

namespace Pelnero.BillingStatements.Tests
{
    public class DunningMessageServiceTests
    {
        /// <summary>The practice's stored reminder texts, one per dunning type.</summary>
        private class Messages : IDunningMessageDao
        {
            public readonly Dictionary<DunningType, string> Texts = new Dictionary<DunningType, string>();
            public bool DunningMessageExists(DunningType dunningType) { return Texts.ContainsKey(dunningType); }
            public bool DunningMessageExists(DunningType dunningType, IConnection connection) { return DunningMessageExists(dunningType); }
            public string LoadDunningMessage(DunningType dunningType) { return Texts.TryGetValue(dunningType, out var text) ? text : null; }
            public string LoadDunningMessage(DunningType dunningType, IConnection connection) { return LoadDunningMessage(dunningType); }
        }

        private static BillingStatement Statement(int insuranceId, DateTime lastPayDate)
        {
            return new BillingStatement
            {
                ReportDate = new DateTime(2026, 3, 1),
                LastPayDate = lastPayDate,
                PrimaryInsuranceId = insuranceId,
                Balance0to30Days = 10m,
                BalanceOver90Days = 5m
            };
        }

        [Fact]
        public void StatementReminderFollowsLastPaymentThenOldestAgingBucket()
        {
            var messages = new Messages();
            messages.Texts[DunningType.Standard_Over90] = "over 90";
            messages.Texts[DunningType.Insurance_Over90] = "insurance over 90";
            messages.Texts[DunningType.LastPayment_0_30] = "thank you for your payment";
            var service = new DunningMessageService(messages);

            // No payment on record: the oldest bucket wins, with or without insurance.
            Assert.Equal("over 90", service.GetDunningMessage(Statement(0, DateTime.MinValue), null));
            Assert.Equal("insurance over 90", service.GetDunningMessage(Statement(7, DateTime.MinValue), null));
            // A payment 10 days before the report date takes the last-payment message.
            Assert.Equal("thank you for your payment", service.GetDunningMessage(Statement(0, new DateTime(2026, 2, 19)), null));

            // With no text for that message, the aging message stands in for it.
            messages.Texts.Remove(DunningType.LastPayment_0_30);
            Assert.Equal("over 90", service.GetDunningMessage(Statement(0, new DateTime(2026, 2, 19)), null));
        }
    }
}
