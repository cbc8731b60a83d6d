using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Pelnero.BillingStatements.Entities.History;
using Pelnero.BillingStatements.Entities.Submission;
using Pelnero.Common.Entities;
using Xunit;

namespace Pelnero.BillingStatements.Entities.Tests
{
    public class BillingStatementsEntitiesTests
    {
        static BillingStatement Statement() => new BillingStatement
        {
            PatientId = 42, PatientGuid = "0f8c1d2e-0000-4000-8000-000000000042", LastName = "Rivera", FirstName = "Ana",
            ChartNumber = "RIV001", ReferenceNumber = 9001, Email = "ana@example.test", DateOfBirth = new DateTime(1980, 5, 17),
            Total = 125.50m, Address = new Address { Line1 = "12 Elm St", City = "Springfield", State = "IL", Zip = "62704", MobilePhone = "5551234567" }
        };

        [Fact]
        public void StatementIsSubmittedUnderTheServiceNames()
        {
            var statement = Statement();
            statement.LineItemGroups.Add(new List<LineItem> { new LineItem { Description = "D1110 prophylaxis", PatientAmount = 85.5m } });
            var submission = new Statement(statement)
            {
                Address = new AddressSubmission(statement.Address),
                LineItemGroups = statement.LineItemGroups.ConvertAll(g => g.ConvertAll(i => new LineItemSubmission(i)))
            };

            JObject json = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(submission));

            Assert.Equal(42, (int)json["legacyRecipientId"]);
            Assert.Equal("(555)123-4567", (string)json["recipientCellPhone"]);
            Assert.Equal(125.50m, (decimal)json["totalBalance"]);
            Assert.False(((JObject)json["recipientAddress"]).ContainsKey("addressLine2"));
            Assert.False(json.ContainsKey("statementMessage"));
            var item = (JObject)json["lineItemGroups"][0][0];
            Assert.Equal(85.5m, (decimal)item["patientAmount"]);
            Assert.False(item.ContainsKey("insuranceEstimate"));
        }

        [Fact]
        public void FailReasonNamesTheFirstMissingOrWrongDetail()
        {
            var statement = Statement();
            Assert.True(statement.IsValidForSendEmail());
            Assert.Equal("Not selected to be sent", BillingStatement.GetSubmissionFailReason(statement));
            statement.Email = " ";
            Assert.False(statement.IsValidForSendEmail());
            Assert.Equal("Missing email address", BillingStatement.GetSubmissionFailReason(statement));
            statement.DateOfBirth = DateTime.MinValue;
            Assert.Equal("Missing email and date of birth", BillingStatement.GetSubmissionFailReason(statement));
            statement.Address.Zip = "6270";
            Assert.False(statement.IsValidForSendMail());
            Assert.Equal("Invalid zip code", BillingStatement.GetSubmissionFailReason(statement));
        }

        [Fact]
        public void HistoryRowsFollowTheChosenColumns()
        {
            var csv = new AccountSubmissionCSVSource(new[] { AccountSubmissionColumns.Date, AccountSubmissionColumns.TotalBilled, AccountSubmissionColumns.MailStatus, "Unknown", AccountSubmissionColumns.EmailStatusMessage });
            csv.ConvertListToRow(new List<AccountSubmission>
            {
                new AccountSubmission
                {
                    SubmissionDate = new DateTime(2026, 12, 1), Billed = 125.5m,
                    MostRecentMailStatus = new StatementStatus { StatusCode = AccountSubmissionStatusCode.Delivered },
                    MostRecentEmailStatus = new StatementStatus { Message = "opened" }
                },
                new AccountSubmission { MostRecentMailStatus = new StatementStatus(), MostRecentEmailStatus = new StatementStatus() }
            });

            var rows = csv.Rows.Select(r => r.ToList()).ToList();
            Assert.Equal(new[] { "12/01/2026", "125.5", "Delivered", "opened" }, rows[0]);
            Assert.Equal(new[] { "", "0", "", null }, rows[1]);
        }
    }
}
