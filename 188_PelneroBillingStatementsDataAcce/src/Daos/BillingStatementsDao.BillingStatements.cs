/*
 * Loads billing statements for a request by running the statement query and turning each returned
 * row into a BillingStatement. The overload without a connection passes null, so FindStatements
 * opens a new connection for the query.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Requests;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public partial class BillingStatementsDao
    {
        public List<BillingStatement> Load(BillingStatementsRequest billingStatementsRequest)
        {
            return Load(billingStatementsRequest, null);
        }

        public List<BillingStatement> Load(BillingStatementsRequest billingStatementsRequest,
            IConnection connection
            )
        {
            // A null request throws before any connection is opened or any query is built.
            if (billingStatementsRequest == null)
            {
                throw new ArgumentNullException("billingStatementsRequest");
            }

            var statements = FindStatements(billingStatementsRequest, connection);

            // Both request dates are copied onto every statement, but only ReportDate is cut to
            // its date part.
            return ConvertToBillingStatements(statements, billingStatementsRequest.BalanceForwardDate, billingStatementsRequest.ReportDate);
        }

        /// <summary>
        /// Each row is mapped by fixed rules. Email is lower-cased, SendByEmail is set when Email
        /// is non-empty, and SendByText is set when MobilePhone has non-whitespace text. A blank
        /// Line2 becomes null, and TotalInsuranceEstimate is 0 on every statement.
        /// AllClaimsPartiallyPaid is true when the two claim counts match, and that includes both
        /// being 0 when claim skipping is off.
        /// </summary>
        private static List<BillingStatement> ConvertToBillingStatements(List<MyStatement> internalStatements, DateTime balanceForwardDate, DateTime reportDate)
        {
            return internalStatements.ConvertAll(x => new BillingStatement
            {
                //PatientData
                LastName = x.LastName,
                FirstName = x.FirstName,
                DateOfBirth = x.BirthDate,
                UseTitle = x.UseTitle,
                Title = x.Title,
                MI = x.MI,
                PatientId = x.patid,
                PatientGuid = x.patguid,
                ChartNumber = x.ChartNumber,
                Email = x.Email.ToLower(CultureInfo.CurrentCulture),
                SendByEmail = x.Email.Length > 0,
                SendByText = !String.IsNullOrWhiteSpace(x.MobilePhone),
                //Address
                Address = new Address
                {
                    Line1 = x.Line1,
                    Line2 = String.IsNullOrWhiteSpace(x.Line2) ? null : x.Line2,
                    City = x.City,
                    State = x.State,
                    Zip = x.zip,
                    Phone = x.phone,
                    MobilePhone = x.MobilePhone
                },
                LastVisitDate = x.LastVisitDate,
                //Aging
                LastPaymentAmount = x.LastPaymentAmount,
                LastBillingDate = x.LastBillingDate,
                Balance0to30Days = x.Aging0To30,
                Balance31to60Days = x.Aging31To60,
                Balance61to90Days = x.Aging61To90,
                BalanceOver90Days = x.AgingOver90,
                BalanceForwardAmount = x.BalanceForward,
                BalanceForwardDate = balanceForwardDate,
                Total = x.TotalAmount,
                Credit = x.CreditAmount,
                Debit = x.DebitAmount,
                StatementCredit = x.StatementCredit,
                StatementDebit = x.StatementDebit,
                ReportDate = reportDate.Date,
                TotalInsuranceEstimate = 0.00M,
                ProviderId = x.ProviderId,
                LastPayDate = x.LastPayDate,
                PrimaryInsuranceId = x.PrimaryInsuranceId,
                GuarantorBillingPreference = x.BillingPref,
                PhoneTextConsent = x.PhoneTextConsent,
                AllClaimsPartiallyPaid = x.PartiallyPaid == x.TotalPendingClaims
            });
        }
    }
}
