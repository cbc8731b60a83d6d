/*
 * Builds the daily provider transactions report. Generate loads the day's transactions through a
 * named ad hoc filter and the report options. It groups them into patient rows under each selected
 * provider that has transactions, and computes per-provider totals and grand totals from the same
 * transaction list. It then logs an audit entry and returns the report data object. Totals are
 * found by name in the Totals lists and changed in place. Only items that exist are filled. The
 * general section must be filled before the patient-seen section, which reads the charges item
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Rallato.Common.Repository;
using Rallato.POAssist.Progress.Items;
using Report.Common.Models;
using Report.Common.ReportBase;
using Report.Common.ReportBase.Formatters;
using Report.Common.Services;
using Report.DailyProviderTransactions.Models;
using DailyProviderTransactionsProperties = Report.DailyProviderTransactions.Properties.Resources;
using CommonProperties = Report.Common.Properties.Resources;

namespace Report.DailyProviderTransactions
{
    public class DailyProviderTransactionsReport : TransactionReportBase, IReport
    {
        /// <summary>
        /// Bit mask tested against the patient's PrivacyFlags. For example, flags 3 give 3 &amp; 1
        /// = 1, so the phone is hidden; flags 2 give 0, so the formatted phone is shown.
        /// </summary>
        private const int PhonePrivacyFlag = 1;

        /// <summary>
        /// Supplies the filter values, the selected providers and billing types, and the
        /// transactions date used across every section.
        /// </summary>
        private readonly ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IAuditService _auditService;

        /// <summary>
        /// Only stores the dependencies. No data is loaded until Generate runs.
        /// </summary>
        public DailyProviderTransactionsReport(ReportOptionsData options, IAuditService auditService,
            IUnitOfWork unitOfWork)
        {
            _options = options;
            _auditService = auditService;
            _unitOfWork = unitOfWork;
        }

        public string Title => DailyProviderTransactionsProperties.DailyProviderTransactionsTitle;

        public string GetTemplate() => DailyProviderTransactionsProperties.DailyProviderTransactionsTemplate;

        public object Generate()
        {
            // This one enumerable is reused by the provider section and the grand totals, so each
            // consumer enumerates it again.
            var transactions = _unitOfWork.GetRepository<Transaction>()
                .LoadAdHocByKey("DailyProviderTransactionsTransactionsFilterKey", _options);

            // IsAnyTransactions comes from this list after providers with no patient rows are
            // removed, not from the raw transaction count.
            var reportProvidersData = GenerateTransactionsSection(transactions);
            var reportData = new DailyProviderTransactionsReportData
            {
                Options = _options,
                Providers = reportProvidersData,
                GrandTotals = GenerateGrandTotalsSection(transactions),
                IsAnyTransactions = reportProvidersData.Any(),
                Header =
                {
                    SelectedProviders = BuildProviderHeaderString(),
                    SelectedBillingTypes = BuildBillingTypesHeaderString()
                }
            };
            // The grand totals, rendered with the "audit" format, are logged, and the returned
            // audit number is stored on the report.
            reportData.AuditNumber = _auditService.LogReportGenerated(AuditReportDefinition.DailyProviderTransactions,
                reportData.GrandTotals.ToString("audit"));
            // The "d" format gives the short date pattern of the current culture.
            reportData.DisplayDate = _options.TransactionsDate.ToString("d");
            return reportData;
        }

        /// <summary>
        /// Passes both the selected ids and the full provider id list, so the formatter can compare
        /// the selection against everything available.
        /// </summary>
        private string BuildProviderHeaderString()
        {
            var allProviders = _unitOfWork.GetRepository<Provider>().LoadAll();
            var selectedProviderIds = _options.SelectedProviders.Select(p => p.Id);

            return SelectedItemsStringFormatter.Providers(allProviders)
                .Format(selectedProviderIds, allProviders.Select(p => p.Id));
        }

        private string BuildBillingTypesHeaderString()
        {
            var allBillingTypes = _unitOfWork.GetRepository<BillingType>().LoadAll();

            // Ids are turned into strings on both sides, so the selected and available sequences
            // have the same element type for the formatter.
            var selectedBillingTypeIds = _options.SelectedBillingTypes.Select(b => b.Id.ToString());
            return SelectedItemsStringFormatter.BillingTypes()
                .Format(selectedBillingTypeIds, allBillingTypes.Select(b => b.Id.ToString()));
        }

        /// <summary>
        /// Starts with one empty entry per selected provider, keeping its inactive flag.
        /// Transactions whose provider is not in that list are skipped. Each match is found by a
        /// linear FirstOrDefault search over the providers.
        /// </summary>
        private List<ProviderTransaction> GenerateTransactionsSection(IEnumerable<Transaction> transactions)
        {
            var providers = _unitOfWork.GetRepository<Provider>().LoadAll()
                .Where(p => _options.SelectedProviders.Select(sp => sp.Id).Contains(p.Id))
                .Select(p => new ProviderTransaction(p.Id, p.IsInactive)).ToList();

            foreach (var transaction in transactions)
            {
                var reportProvider =
                    providers.FirstOrDefault(p => p.ProviderId == transaction.ProviderId);
                if (reportProvider != null)
                {
                    var reportPatientTransaction = BuildReportPatientItem(transaction);
                    reportProvider.Patients.Add(reportPatientTransaction);
                }
            }
            //Remove provider with no transactions
            providers.Where(r => r.Patients.Count == 0).ToList().ForEach(provider => { providers.Remove(provider); });

            // Per-provider totals are rebuilt from the full transaction list filtered by provider
            // id, not from the patient rows built above.
            providers.ForEach(provider =>
            {
                // A provider with only finance and late charge rows gets a Totals built with the
                // short flag. All returns true only for a non-empty list, but empty providers are
                // already gone by this point.
                var isAllTransactionsAreLateOrFinanceCharges = provider.Patients.All(t =>
                    t.IsFinanceCharge || t.IsLateCharge);
                // Sorting uses PatientTransaction's default comparison.
                provider.Patients.Sort();
                provider.IsAllTransactionsAreLateOrFinanceCharges = isAllTransactionsAreLateOrFinanceCharges;
                provider.Totals = GenerateProviderTotalsSection(provider.ProviderId, transactions,
                    isAllTransactionsAreLateOrFinanceCharges);
            });

            return providers;
        }

        private Totals GenerateProviderTotalsSection(string providerId,
            IEnumerable<Transaction> transactions, bool buildShortTotals)
        {
            var providerTotals = new Totals(buildShortTotals);
            var providerTransactions = transactions.Where(t => t.ProviderId == providerId);

            // The order matters: FillPatientSeenTotalsSection divides by the charges item that
            // FillGeneralTotalsSection adds to General.
            FillGeneralTotalsSection(ref providerTotals, providerTransactions);
            FillBalanceTotalsSection(ref providerTotals, providerTransactions);
            FillPatientSeenTotalsSection(ref providerTotals, providerTransactions);

            return providerTotals;
        }

        private Totals GenerateGrandTotalsSection(IEnumerable<Transaction> transactions)
        {
            // Built without the short flag, unlike the provider totals.
            var grandTotals = new Totals();

            FillGeneralTotalsSection(ref grandTotals, transactions);
            FillBalanceTotalsSection(ref grandTotals, transactions);
            FillPatientSeenTotalsSection(ref grandTotals, transactions);

            return grandTotals;
        }

        /// <summary>
        /// Each item is looked up by its resource name and set only if the Totals instance contains
        /// it.
        /// </summary>
        private void FillPatientSeenTotalsSection(ref Totals totals, IEnumerable<Transaction> providerTransactions)
        {
            var newPatientSeenItem =
                totals.PatientSeen.FirstOrDefault(i => i.Name == DailyProviderTransactionsProperties.ReportTotalsNewPatientsSeenName);
            if (newPatientSeenItem != null)
            {
                // A new patient is one with a procedure dated on their first visit date. Each
                // patient counts once, however many such procedures they have.
                newPatientSeenItem.Value = providerTransactions
                    .Where(t => t.ProcLogClass == EProcLogClass.Procedure &&
                                t.ProcedureDate == t.Patient.FirstVisitDate)
                    .Select(t => t.Patient.Id)
                    .Distinct()
                    .Count();
            }

            var patientSeenItem =
                totals.PatientSeen.FirstOrDefault(i => i.Name == DailyProviderTransactionsProperties.ReportTotalsPatientsSeenName);
            if (patientSeenItem != null)
            {
                // Counts distinct patients with at least one procedure transaction of any amount.
                patientSeenItem.Value = providerTransactions
                    .Where(t => t.ProcLogClass == EProcLogClass.Procedure)
                    .Select(t => t.Patient.Id)
                    .Distinct()
                    .Count();
            }

            var averageChargesPerPatientItem =
                totals.PatientSeen.FirstOrDefault(i =>
                    i.Name == DailyProviderTransactionsProperties.ReportTotalsAverageChargePerPatientName);
            if (averageChargesPerPatientItem != null)
            {
                var chargesItem =
                    totals.General.FirstOrDefault(i => i.Name == DailyProviderTransactionsProperties.ReportTotalsChargesItemName);
                // The charges total is divided by the distinct patients seen, and the result is 0
                // when there are no patients. For example, charges of 300 over 4 patients give 75.
                averageChargesPerPatientItem.Value = chargesItem != null && patientSeenItem.Value > 0
                    ? chargesItem.Value / patientSeenItem.Value
                    : 0;
            }

            var averageChargesPerProcedureItem =
                totals.PatientSeen.FirstOrDefault(i =>
                    i.Name == DailyProviderTransactionsProperties.ReportTotalsAverageChargePerProcedureName);
            if (averageChargesPerProcedureItem != null)
            {
                var chargesItem =
                    totals.General.FirstOrDefault(i => i.Name == DailyProviderTransactionsProperties.ReportTotalsChargesItemName);
                // The divisor counts procedure transactions, including negative ones. For example,
                // charges of 300 over 6 procedures give 50.
                var chargesCount = providerTransactions.Count(t => t.ProcLogClass == EProcLogClass.Procedure);
                averageChargesPerProcedureItem.Value = chargesItem != null && chargesCount > 0
                    ? chargesItem.Value / chargesCount
                    : 0;
            }
        }

        private static void FillBalanceTotalsSection(ref Totals totals, IEnumerable<Transaction> providerTransactions)
        {
            var balance =
                totals.Balance.FirstOrDefault(i => i.Name == DailyProviderTransactionsProperties.ReportTotalsBalanceForDayName);
            if (balance != null)
            {
                // The day's balance is the signed sum of every transaction for the scope, across
                // all classes.
                balance.Value = providerTransactions.Sum(t => t.Amount);
            }

            var chargesBilledToInsurance =
                totals.Balance.FirstOrDefault(i => i.Name == DailyProviderTransactionsProperties.ReportTotalsChargesBilledToInsuranceName);
            if (chargesBilledToInsurance != null)
            {
                // Sums the procedure amounts whose Claim id is not 0.
                chargesBilledToInsurance.Value = providerTransactions
                    .Where(t => t.ProcLogClass == EProcLogClass.Procedure && t.Claim?.Id != 0)
                    .Sum(t => t.Amount);
            }
        }

        /// <summary>
        /// Groups transactions by class in three passes: non-negative non-offsetting, negative
        /// non-offsetting, and offsetting adjustments. Keeping the signs apart lets
        /// GetTotalItemName split adjustments into charge and credit items by the sign of each
        /// group's sum.
        /// </summary>
        private static void FillGeneralTotalsSection(ref Totals totals, IEnumerable<Transaction> providerTransactions)
        {
            var groupedTransactions = providerTransactions
                .Where(t => t.Amount >= 0 && !IsOffsettingAdjustment(t))
                .GroupBy(t => t.ProcLogClass).ToList();
            groupedTransactions.AddRange(providerTransactions
                .Where(t => t.Amount < 0 && !IsOffsettingAdjustment(t))
                .GroupBy(t => t.ProcLogClass));
            groupedTransactions.AddRange(providerTransactions.Where(IsOffsettingAdjustment)
                .GroupBy(t => t.ProcLogClass));
            foreach (var transactionGroup in groupedTransactions)
            {
                var totalsValue = transactionGroup.Sum(t => t.Amount);
                string totalItemName = GetTotalItemName(transactionGroup, totalsValue);
                // Groups whose class has no mapped name (postClaim, Preauthor) and groups that sum
                // to zero add no item.
                if (totalItemName != null && totalsValue != 0)
                {
                    // Several groups can map to the same name. Payment and Insurance both map to
                    // payments, and charges can appear in both the positive and the negative pass,
                    // so the amount is added to an existing item rather than replacing it. For
                    // example, charges of 100 and -20 give a single charges item of 80.
                    var existingTotalItem = totals.General.FirstOrDefault(i => i.Name == totalItemName);
                    var totalItem = existingTotalItem ?? new TotalsItem(totalItemName);
                    totalItem.Value += totalsValue;

                    if (!totals.General.Contains(totalItem))
                    {
                        totals.General.Add(totalItem);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a transaction group to the name of the General item it adds to, or returns null for
        /// unmapped classes.
        /// </summary>
        private static string GetTotalItemName(IGrouping<EProcLogClass, Transaction> transactionGroup, decimal value)
        {
            string totalItemName = null;
            switch (transactionGroup.Key)
            {
                case EProcLogClass.Procedure:
                    totalItemName = DailyProviderTransactionsProperties.ReportTotalsChargesItemName;
                    break;
                case EProcLogClass.Payment:
                case EProcLogClass.Insurance:
                    totalItemName = DailyProviderTransactionsProperties.ReportTotalsPaymentsItemName;
                    break;
                case EProcLogClass.Adjustment:
                    // Checking only the first element is enough, because the three passes never
                    // mix offsetting and non-offsetting transactions in one group.
                    if (IsOffsettingAdjustment(transactionGroup.FirstOrDefault()))
                    {
                        totalItemName = DailyProviderTransactionsProperties.ReportTotalsOffsettingAdjustmentsItemName;
                    }
                    else
                    {
                        // The sign of the group's sum picks the item. Adjustments of 30 and 20 in
                        // the non-negative pass give 50 under charge adjustments, and an
                        // adjustment of -15 goes to credit adjustments.
                        totalItemName = value >= 0
                            ? DailyProviderTransactionsProperties.ReportTotalsChargeAdjustmentsItemName
                            : DailyProviderTransactionsProperties.ReportTotalsCreditAdjustmentsItemName;
                    }
                    break;
                case EProcLogClass.FinanceCharge:
                    totalItemName = DailyProviderTransactionsProperties.ReportTotalsFinanceChargesItemName;
                    break;
                case EProcLogClass.LateCharge:
                    totalItemName = DailyProviderTransactionsProperties.ReportTotalsLateChargesItemName;
                    break;
            }

            return totalItemName;
        }

        /// <summary>
        /// An offsetting adjustment is an Adjustment with SurfaceM equal to 1. A null transaction
        /// returns false, which covers FirstOrDefault on an empty group.
        /// </summary>
        private static bool IsOffsettingAdjustment(Transaction transaction)
        {
            return transaction != null
                   && transaction.ProcLogClass == EProcLogClass.Adjustment
                   && transaction.SurfaceM == 1;
        }

        /// <summary>
        /// Builds one patient row. The sign of the amount places it under Charges or Credits, and
        /// the chart status then adds procedure or financial details.
        /// </summary>
        private static PatientTransaction BuildReportPatientItem(Transaction transaction)
        {
            var report = new PatientTransaction(transaction.Patient.ToString())
            {
                IsActive = transaction.Patient.Status != EPatientStatus.Inactive,
                Phone = ((int)transaction.Patient.PrivacyFlags & PhonePrivacyFlag) == PhonePrivacyFlag
                    ? DailyProviderTransactionsProperties.PrivatePhone
                    : transaction.Patient.Address.Phone.FormatPhone(),
                BillingType = transaction.Aging.BillingTypeId
            };

            if (transaction.Amount >= 0)
            {
                // "C" formats the amount as currency in the current culture.
                report.Charges = transaction.Amount.ToString("C");
            }
            else
            {
                report.Credits = transaction.Amount.ToString("C");
            }

            switch (transaction.ChartStatus)
            {
                case EChartStatus.Completed:
                    FillCompletedProcedure(ref report, transaction);
                    break;
                case EChartStatus.Financial:
                    FillFinancialProcedure(ref report, transaction);
                    break;
                // These statuses keep only the base fields set above.
                case EChartStatus.Undefined:
                case EChartStatus.QUOTED:
                case EChartStatus.TreatmentPlanA:
                case EChartStatus.Condition:
                case EChartStatus.Existing:
                case EChartStatus.ExistingOther:
                    break;
                default:
                    // Any other status throws, which aborts the whole report.
                    throw new ArgumentOutOfRangeException();
            }

            return report;
        }

        /// <summary>
        /// A completed procedure must have a procedure code, or a ReportOperationException stops
        /// the report.
        /// </summary>
        private static void FillCompletedProcedure(ref PatientTransaction report, Transaction transaction)
        {
            if (transaction.ProcedureCode == null)
            {
                throw new ReportOperationException(DailyProviderTransactionsProperties.DailyProviderTransactionsTitle,
                    "Completed procedure must have a Procedure Code.");
            }
            // The additional code is parsed from the surface string using the code's treatment
            // area and flag, and is then passed to the tooth string builder along with the tooth
            // range.
            var additionalCode = transaction.SurfaceString.ParseAdditionalCode(transaction.ProcedureCode.TreatmentArea,
                transaction.ProcedureCode.AdditionalCodesFlag);

            report.Tooth = ProcedureContainer.GetToothString(transaction.ToothRangeStart, transaction.ToothRangeEnd,
                transaction.ProcedureCode.TreatmentArea, additionalCode);
            report.Code = transaction.ProcedureCode.ADACode;
            report.Description = transaction.ProcedureCode.Description;
            report.IsDifficult = transaction.ProcedureCode.IsDifficult;
        }

        /// <summary>
        /// Sets the code, description and flags by transaction class. FinanceCharge and LateCharge
        /// set the flags that decide whether a provider gets short totals.
        /// </summary>
        private static void FillFinancialProcedure(ref PatientTransaction report, Transaction transaction)
        {
            switch (transaction.ProcLogClass)
            {
                case EProcLogClass.Payment:
                    report.Code = CommonProperties.PaymentShort;
                    report.Description = transaction.PayDefinition.Description;
                    // The offsetting flag is taken from SurfaceM for payments too, not only for
                    // adjustments.
                    report.OffsettingAdjustment = transaction.SurfaceM == 1;
                    report.IsPayment = true;
                    break;

                case EProcLogClass.Adjustment:
                    report.Code = CommonProperties.AdjustmentShort;
                    report.Description = transaction.AdjustmentDefinition.Description;
                    // A description starting with '+' puts the amount under Charges whatever its
                    // sign, so the split from BuildReportPatientItem is overridden. An empty
                    // description yields the default char and goes to Credits.
                    if (report.Description.FirstOrDefault() == '+')
                    {
                        report.Charges = transaction.Amount.ToString("C");
                        report.Credits = string.Empty;
                    }
                    else
                    {
                        report.Credits = transaction.Amount.ToString("C");
                        report.Charges = string.Empty;
                    }
                    report.OffsettingAdjustment = transaction.SurfaceM == 1;
                    report.IsAdjustment = true;
                    break;

                case EProcLogClass.Insurance:
                    report.IsPayment = true;
                    report.Code = CommonProperties.PaymentShort;
                    // Claim is dereferenced without a null check, so an Insurance transaction is
                    // expected to carry a claim.
                    report.Description = BuildDescriptionForClaim(transaction.Claim.PartiallyPaid, transaction.AuthStatus);
                    break;

                case EProcLogClass.FinanceCharge:
                    report.Description = DailyProviderTransactionsProperties.FinanceCharge;
                    report.IsFinanceCharge = true;
                    break;

                case EProcLogClass.LateCharge:
                    report.Description = DailyProviderTransactionsProperties.LateCharge;
                    report.IsLateCharge = true;
                    break;

                // These classes keep the fields already set by BuildReportPatientItem.
                case EProcLogClass.Procedure:
                case EProcLogClass.postClaim:
                case EProcLogClass.Preauthor:
                    break;

                default:
                    // Unlisted classes throw, which aborts the report.
                    throw new ArgumentOutOfRangeException();
            }

            if (transaction.ProcedureCodeId != 0 && transaction.ProcedureCodeId != transaction.PatientId)
            {
                report.IsActive = transaction.LinkedPatient.Status != EPatientStatus.Inactive;
                report.PatientFullName = transaction.LinkedPatient.ToString();
                report.Phone =
                    ((int)transaction.LinkedPatient.PrivacyFlags & PhonePrivacyFlag) == PhonePrivacyFlag
                        ? DailyProviderTransactionsProperties.PrivatePhone
                        : transaction.LinkedPatient.Address.Phone.FormatPhone();
            }
        }
    }
}
