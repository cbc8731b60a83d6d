/*
 * Builds the data for an insurance transaction analysis report. Transactions matching the report
 * options are loaded, grouped by insurance carrier and then by claim, and turned into carrier,
 * claim and transaction rows with totals. Generate drives the pipeline: BuildCarrierData calls
 * BuildClaimsData, which calls BuildClaimData and BuildTransactionsData for each claim. Totals
 * roll upward from transactions to claims, then to carriers, then to a grand total. Rows are
 * sorted only after every level is built, and the header is chosen from the options' date range
 * type and insurance plan kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Common.Finance;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Common.Repository;
using Rallato.POAssist.Progress.Items;
using Report.Common.Models;
using Report.Common.ReportBase;
using Report.Common.Properties;
using Report.InsuranceTransactionAnalysis.Data;
using Report.InsuranceTransactionAnalysis.Models;
using BillingType = Report.Common.Models.BillingType;
using Provider = Report.Common.Models.Provider;

namespace Report.InsuranceTransactionAnalysis
{
    /// <summary>
    /// All of its state is the three injected dependencies, so each instance serves one set of
    /// report options.
    /// </summary>
    public class InsuranceTransactionAnalysisReport : TransactionReportBase, IReport
    {
        private readonly Models.ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ReportHeaderDirector _headerDirector;

        public string Title => Properties.Resources.Title;

        public InsuranceTransactionAnalysisReport(Models.ReportOptionsData options, IUnitOfWork unitOfWork, ReportHeaderDirector headerDirector)
        {
            _options = options;
            _unitOfWork = unitOfWork;
            _headerDirector = headerDirector;
        }

        public string GetTemplate()
        {
            return Properties.Resources.Template;
        }

        public object Generate()
        {
            // The filter text and its parameters are both built from the same options, so they
            // must be changed together. Grouping is by carrier Id, so two carriers with the same
            // name but different Ids become separate sections.
            var carrierGroups = _unitOfWork.GetRepository<Models.Transaction>().LoadAdHoc(TransactionPersistent.BuildTransactionFilter(_options), TransactionPersistent.BuildTransactionParams(_options)).GroupBy(t => t.Claim.InsuranceCarrier.Id);

            List<CarrierData> carriers = new List<CarrierData>();

            carrierGroups.ForEach(groupedTransactions =>
            {
                CarrierData carrierData = BuildCarrierData(groupedTransactions);
                // BuildCarrierData returns null only for an empty group, and such groups are left
                // out of the report.
                if (carrierData != null)
                {
                    carriers.Add(carrierData);
                }
            });

            carriers.ForEach(carrier =>
            {
                carrier.Claims.ForEach(claim =>
                {
                    // This is true only when the claim's provider is among the selected providers
                    // and that entry is not inactive. A provider missing from the selection yields
                    // null, which is not equal to false, so the claim is marked not active.
                    claim.IsActiveProvider = _options.SelectedProviders.FirstOrDefault(p => p.Id == claim.Provider)?.IsInactive == false;
                    // Each level is sorted by its row type's own comparison, innermost first:
                    // transactions, then claims, then carriers.
                    claim.Transactions.Sort();
                });

                carrier.Claims.Sort();
            });

            carriers.Sort();

            // IsAnyTransactions is false when the query returned nothing, because carriers are
            // only created from non-empty groups.
            return new ReportData
            {
                Carriers = carriers,
                IsAnyTransactions = carriers.Any(),
                Options = _options,
                GrandTotal = BuildTotalFromCarriers(carriers),
                Header = BuildHeader()
            };
        }

        /// <summary>
        /// The grand total is the field-by-field sum of the carrier totals. FillDisplayData runs
        /// once, after all sums are in, so the display strings match the final values.
        /// </summary>
        private protected static Total BuildTotalFromCarriers(List<CarrierData> carriers)
        {
            Total total = new Total();

            carriers.ForEach(carrier =>
            {
                total.ChargeAdjustments += carrier.Total.ChargeAdjustments;
                total.CreditAdjustments += carrier.Total.CreditAdjustments;
                total.Received += carrier.Total.Received;
                total.Sent += carrier.Total.Sent;
                total.ChargeAdjustmentsValue += carrier.Total.ChargeAdjustmentsValue;
                total.CreditAdjustmentsValue += carrier.Total.CreditAdjustmentsValue;
                total.PaidValue += carrier.Total.PaidValue;
                total.BilledValue += carrier.Total.BilledValue;
                total.EstimatedValue += carrier.Total.EstimatedValue;
                total.NetAmountValue += carrier.Total.NetAmountValue;
                total.Payments += carrier.Total.Payments;
            });

            total.FillDisplayData();

            return total;
        }

        private HeaderData BuildHeader()
        {
            string subTitle = string.Empty;

            // Any date range type other than Sent or Received leaves the subtitle empty.
            switch (_options.ClaimDateRange)
            {
                case ClaimDateRange.Sent:
                    subTitle = Properties.Resources.SubTitleClaimSentDateString;
                    break;
                case ClaimDateRange.Received:
                    subTitle = Properties.Resources.SubTitleClaimReceivedString;
                    break;
            }


            // The title gets the prefix "Dental" when UseDentalInsurancePlan is set and "Medical"
            // otherwise. ReportMain uses the same rule for the saved report description.
            return _headerDirector.Construct(new ReportHeaderBuilder()
                .WithTitle(_options.UseDentalInsurancePlan ? $"Dental {Title}" : $"Medical {Title}")
                .WithSubTitle(subTitle)
                .WithDateString("Claims for ", _options.DateStart, _options.DateEnd)
                .WithSelectedProviders(_options.SelectedProviders.Select(p => p.Id))
                .WithSelectedBillingTypes(_options.SelectedBillingTypes.Select(b => b.Id)));
        }

        private protected CarrierData BuildCarrierData(IEnumerable<Models.Transaction> transactions)
        {
            CarrierData carrierData = null;

            // Every transaction in the group has the same carrier, so any one of them can supply
            // the carrier's name, group and number.
            var arbitraryTransaction = transactions.FirstOrDefault();

            if (arbitraryTransaction != null)
            {
                InsuranceCarrier insuranceCarrier = arbitraryTransaction.Claim.InsuranceCarrier;

                carrierData =
                new CarrierData
                {
                    CarrierGroup = insuranceCarrier.Group,
                    CarrierName = insuranceCarrier.Name,
                    CarrierNumber = insuranceCarrier.GroupNumber,
                    Claims = BuildClaimsData(transactions)
                };

                // The carrier total is computed from the finished claim rows, so it must come
                // after Claims is set.
                carrierData.Total = BuildTotalFromClaims(carrierData.Claims);
            }

            return carrierData;
        }

        /// <summary>
        /// check for 1 of each of 
        /// 1. Bill To payment type
        /// 2. Bill To description
        /// 3. Date payment received
        /// 4. Check number that's shared by all payments entered on the same date
        /// 5. Claim associated with the payments
        /// </summary>
        private protected static int CalculatePaymentsCount(IEnumerable<Models.Transaction> transactions)
        {
            // For example, two check payments for claim 7 with the same check number, date and
            // description share one key, so they count as one payment. A key whose amounts sum to
            // zero, such as 50 and -50, is not counted at all.
            Dictionary<Tuple<EPaymentType, string, DateTime, string, int>, decimal> payments =
                new Dictionary<Tuple<EPaymentType, string, DateTime, string, int>, decimal>();

            transactions.Where(transaction => transaction.ChartStatus == EChartStatus.Financial &&
                                              transaction.ProcLogClass  == EProcLogClass.Payment).ForEach(
                transaction =>
                {
                    var paymentKey = new Tuple<EPaymentType, string, DateTime, string, int>(
                        transaction.AuthStatus,
                        transaction.Check,
                        transaction.ProcedureDate,
                        transaction.AuthStatus == EPaymentType.CheckPayment || transaction.AuthStatus == EPaymentType.CreditCardPayment ? transaction.Description : string.Empty,
                        transaction.Claim.Id);

                    if (!payments.ContainsKey(paymentKey))
                    {
                        payments.Add(paymentKey, transaction.Amount);
                    }
                    else
                    {
                        payments[paymentKey] += transaction.Amount;
                    }
                });

            return payments.Count(payment => payment.Value != decimal.Zero);
        }

        private protected List<ClaimData> BuildClaimsData(IEnumerable<Models.Transaction> transactions)
        {
            List<ClaimData> claims = new List<ClaimData>();

            transactions.GroupBy(t => t.Claim.Id).ForEach(groupedTransaction =>
            {
                var firstTransaction = groupedTransaction.FirstOrDefault();

                if (firstTransaction != null)
                {
                    var claimData = BuildClaimData(groupedTransaction, firstTransaction);

                    var claimCopy = claimData;
                    // Paid and adjustment values are summed from the transaction rows through
                    // claimCopy. Billed and estimated values come from the claim record instead.
                    claimData.Transactions.ForEach(transaction =>
                    {
                        claimCopy.PaidValue += transaction.PaidValue;
                        claimCopy.CreditAdjustmentsValue += transaction.CreditAdjustmentsValue;
                        claimCopy.ChargeAdjustmentsValue += transaction.ChargeAdjustmentsValue;
                    });

                    // The payment count works on the raw transactions, because it needs the check,
                    // date and payment type, which the built rows do not keep.
                    claimData.Payments = CalculatePaymentsCount(groupedTransaction);

                    // The net amount is a plain sum of four values, so the signs stored on the
                    // amounts decide whether payments and adjustments reduce it. For example, 200
                    // + (-150) + 0 + (-20) gives 30.
                    claimData.NetAmountValue = claimData.BilledValue + claimData.PaidValue + claimData.ChargeAdjustmentsValue + claimData.CreditAdjustmentsValue;

                    claimData.FillDisplayData();

                    #region statuses

                    // These checks run after FillDisplayData. A claim display is blanked only when
                    // the claim value is zero and no transaction row shows a value. A claim whose
                    // payments cancel out keeps whatever FillDisplayData produced.
                    if (claimData.PaidValue == decimal.Zero)
                    {
                        if(claimData.Transactions.All(t => string.IsNullOrWhiteSpace(t.PaidDisplay)))
                        {
                            claimData.PaidDisplay = string.Empty;
                        }
                    }

                    if(claimData.CreditAdjustmentsValue == decimal.Zero)
                    {
                        if(claimData.Transactions.All(t => string.IsNullOrWhiteSpace(t.CreditAdjustmentsDisplay)))
                        {
                            claimData.CreditAdjustmentsDisplay = string.Empty;
                        }
                    }

                    if(claimData.ChargeAdjustmentsValue == decimal.Zero)
                    {
                        if(claimData.Transactions.All(t => string.IsNullOrWhiteSpace(t.ChargeAdjustmentsDisplay)))
                        {
                            claimData.ChargeAdjustmentsDisplay = string.Empty;
                        }
                    }

                    #endregion

                    // The secondary status depends only on the claim record, not on the
                    // transactions.
                    FillSecondaryClaim(ref claimData, firstTransaction.Claim);

                    claims.Add(claimData);
                }

            });

            return claims;
        }

        /// <summary>
        /// Claim-level fields are read from the first transaction's claim, since every transaction
        /// in the group shares that claim.
        /// </summary>
        private protected ClaimData BuildClaimData(IEnumerable<Models.Transaction> transactions, Models.Transaction firstTransaction)
        {
            ClaimData claimData =
                new ClaimData
                {
                    BilledValue = firstTransaction.Claim.TotalBilled,
                    EstimatedValue = firstTransaction.Claim.Estimated,
                    Provider = firstTransaction.Claim.RenderProvId,
                    SentDate = firstTransaction.Claim.DateSent,
                    SentDateDisplay = firstTransaction.Claim.DateSent.ToString("d"),
                    ReceivedDate = firstTransaction.Claim.DateReceived,
                    ReceivedDateDisplay = firstTransaction.Claim.PartiallyPaid ? "Partial Paid" :
                                          firstTransaction.Claim.DateReceived == DateTime.MinValue ? String.Empty : firstTransaction.Claim.DateReceived.ToString("d"),
                    Status = firstTransaction.Claim.ClaimStatus,
                    Transactions = BuildTransactionsData(transactions),
                    EntryDate = firstTransaction.Claim.DateOfClaim,
                };

            // fill in the individual data fields
            var subscriberPointingTransaction = transactions.FirstOrDefault(transaction => transaction.ChartStatus == EChartStatus.Financial &&
            transaction.ProcedureCodeId != 0 && transaction.ProcedureCodeId != transaction.PatientId);

            // The first financial transaction whose ProcedureCodeId is non-zero and differs from
            // PatientId supplies LinkedPatient as the claim's person. Without such a transaction,
            // the first transaction's Patient is used.
            var Patient = (subscriberPointingTransaction == null) ? firstTransaction.Patient : subscriberPointingTransaction.LinkedPatient;

            claimData.BirthDate = Patient.BirthDate;
            claimData.Name = Patient.ToString();
            claimData.IsActive = Patient.Status != Rallato.Common.Patient.EPatientStatus.Inactive;
            // DateTime.MinValue stands for a missing birth date and shows as blank.
            claimData.BirthDateDisplay = claimData.BirthDate == DateTime.MinValue ? string.Empty : claimData.BirthDate.ToString("d");

            return claimData;
        }

        /// <summary>
        /// The checks run in order: no secondary insurance, then no primary claim Id, then partial
        /// payment, then the secondary claim's status. The first match wins.
        /// </summary>
        private protected static void FillSecondaryClaim(ref ClaimData claimData, Models.Claim claim)
        {
            claimData.IsNumber = false;

            if (claim.SecondaryInsuranceId == 0)
            {
                claimData.Secondary = "none";
            }
            else if (claim.PrimaryClaimId == 0)
            {
                claimData.Secondary = "needed";
            }
            else if (claim.SecondaryClaim.PartiallyPaid)
            {
                claimData.Secondary = "part paid";
            }
            else
            {
                // For statuses other than Created, Sent and Paid, Secondary keeps whatever value
                // it already had.
                switch (claim.SecondaryClaim.ClaimStatus)
                {
                    case EClaimStatus.Created:
                        claimData.Secondary = "created";
                        break;
                    case EClaimStatus.Sent:
                        claimData.Secondary = "sent";
                        break;
                    case EClaimStatus.Paid:
                        // The paid figure is credit adjustments minus received plus charge
                        // adjustments on the secondary claim, formatted as currency. IsNumber
                        // marks that this text is an amount.
                        claimData.Secondary = (claim.SecondaryClaim.TotalCreditAdjustment - claim.SecondaryClaim.TotalReceived + claim.SecondaryClaim.TotalChargeAdjustment).ToString("C");
                        claimData.IsNumber = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Sent counts every claim, and Received counts only claims with Paid status, so a total of
        /// 5 claims with 3 paid gives Sent 5 and Received 3.
        /// </summary>
        private protected static Total BuildTotalFromClaims(IEnumerable<ClaimData> claims)
        {
            Total total = new Total();

            claims.ForEach(claim =>
            {
                total.Sent++;
                total.Received += claim.Status == EClaimStatus.Paid ? 1 : 0;
                total.BilledValue += claim.BilledValue;
                total.EstimatedValue += claim.EstimatedValue;
                total.PaidValue += claim.PaidValue;
                total.CreditAdjustmentsValue += claim.CreditAdjustmentsValue;
                total.ChargeAdjustmentsValue += claim.ChargeAdjustmentsValue;
                total.NetAmountValue += claim.NetAmountValue;
                total.Payments += claim.Payments;

                claim.Transactions.ForEach(transaction =>
                {
                    // These count transactions that have a non-zero adjustment, not the adjustment
                    // amounts.
                    total.CreditAdjustments += transaction.CreditAdjustmentsValue == decimal.Zero ? 0 : 1;
                    total.ChargeAdjustments += transaction.ChargeAdjustmentsValue == decimal.Zero ? 0 : 1;
                });
            });

            total.FillDisplayData();

            return total;
        }

        private protected List<TransactionData> BuildTransactionsData(IEnumerable<Models.Transaction> transactions)
        {
            List<TransactionData> transactionsData = new List<TransactionData>();

            transactions.ForEach(transaction =>
            {
                var transactionData = new TransactionData()
                {
                    Provider = transaction.ProvId,
                    IsActive = !transaction.IsInactiveProvider,
                    ProcedureDateDisplay = transaction.ProcedureDate.ToString("d")
                };

                // A transaction with any other chart status keeps only its provider, active flag
                // and procedure date.
                switch (transaction.ChartStatus)
                {
                    case EChartStatus.Completed:
                        FillCompletedProcedure(ref transactionData, transaction);
                        break;
                    case EChartStatus.Financial:
                        FillFinancialProcedure(ref transactionData, transaction);
                        break;
                }

                transactionsData.Add(transactionData);
            });

            return transactionsData;
        }

        private protected static void FillCompletedProcedure(ref TransactionData transactionData, Models.Transaction transaction)
        {
            // Additional codes are parsed from the surface string using the procedure's treatment
            // area and flag. They are then combined with the tooth range to build the tooth text.
            var additionalCodes = transaction.SurfaceString.ParseAdditionalCode(transaction.ProcedureCode.TreatmentArea, transaction.ProcedureCode.AdditionalCodesFlag);

            transactionData.Tooth = ProcedureContainer.GetToothString(
                transaction.ToothRangeStart,
                transaction.ToothRangeEnd,
                transaction.ProcedureCode.TreatmentArea,
                additionalCodes);
            transactionData.Code = transaction.ProcedureCode.ADACode;
            transactionData.Description = transaction.ProcedureCode.Description;
            // Completed procedures fill only the billed columns. Financial ones fill only a paid
            // or an adjustment column, so each row has at most one amount.
            transactionData.BilledValue = transaction.Amount;
            transactionData.BilledDisplay = transaction.Amount.ToString("C");
        }

        private protected static void FillFinancialProcedure(ref TransactionData transactionData, Models.Transaction transaction)
        {
            switch (transaction.ProcLogClass)
            {
                case EProcLogClass.Adjustment:
                    transactionData.Code = Resources.AdjustmentShort;
                    transactionData.Description = transaction.Definition.Description;
                    transactionData.IsAdjustment = true;

                    // A description starting with '+' makes this a charge adjustment. Anything
                    // else is a credit adjustment, including an empty description, where
                    // FirstOrDefault returns '\0'.
                    if (transactionData.Description.FirstOrDefault() == '+')
                    {
                        transactionData.ChargeAdjustmentsValue = transaction.Amount;
                        transactionData.ChargeAdjustmentsDisplay = transaction.Amount.ToString("C");
                    }
                    else
                    {
                        transactionData.CreditAdjustmentsValue = transaction.Amount;
                        transactionData.CreditAdjustmentsDisplay = transaction.Amount.ToString("C");
                    }

                    break;
                case EProcLogClass.Payment:
                    transactionData.IsPayment = true;
                    transactionData.Code = Resources.PaymentShort;
                    // The payment description comes from the base class and uses the claim's
                    // partial-paid flag and the payment type.
                    transactionData.Description = BuildDescriptionForClaim(transaction.Claim.PartiallyPaid, transaction.AuthStatus);
                    transactionData.PaidValue = transaction.Amount;
                    transactionData.PaidDisplay = transaction.Amount.ToString("C");
                    break;
            }
        }
    }
}
