/*
 * Builds the provider aging report data. It loads providers and filtered transactions, computes
 * aging buckets per patient or family, and turns them into report sections and grand totals.
 * Generate drives the flow. BuildReportSectionsData and BuildGrandTotalsPart each split
 * transactions by provider, or into one group, and then by subject. Provider groups run in
 * parallel into concurrent bags, whose order is arbitrary, so results are sorted afterwards. The
 * options decide whether subjects are patients or guarantors, whether sections are per provider or
 * per subject, and whether output is CSV or HTML.
 */
using Report.Common.Models;
using Report.ProviderAging.Models;
using Report.Common.ReportBase;
using Report.ProviderAging.Properties;
using System.Linq;
using Report.Common.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rallato.Common.Helpers;
using System.Collections.Concurrent;
using Rallato.POAssist.Finance;
using Rallato.Common.Repository;
using System;
using Report.ProviderAging.Services;
using Patient = Report.ProviderAging.Models.Patient;

namespace Report.ProviderAging
{
    public class ProviderAgingReport : IReport
    {
        private readonly ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IPaymentAgreementService _agreementService;
        private readonly IAgingsCalculationService _agingsCalculationService;
        private readonly ReportHeaderDirector _headerDirector;

        public ProviderAgingReport(
            ReportOptionsData options,
            IUnitOfWork unitOfWork,
            IPaymentAgreementService agreementService,
            IAgingsCalculationService agingsCalculationService,
            ReportHeaderDirector headerDirector)
        {
            _options = options;
            _unitOfWork = unitOfWork;
            _agreementService = agreementService;
            _agingsCalculationService = agingsCalculationService;
            _headerDirector = headerDirector;
        }

        public string Title => Resources.Title;
        /// <summary>
        /// Guards adds to the per-guarantor agreement cache in GetPaymentAgreement, which parallel
        /// workers call concurrently.
        /// </summary>
        private object _getPaymentAgreementLockObject = new object();

        /// <summary>
        /// The chosen template must agree with the stream type ReportMain reports for the same
        /// IsCSVExport flag.
        /// </summary>
        public string GetTemplate()
        {
            return _options.IsCSVExport 
                ? Resources.TemplateCSV 
                : Resources.TemplateHTML;
        }

        public object Generate()
        {
            var providers = _unitOfWork.GetRepository<Provider>().LoadAll();

            // Filtering lives in the ad hoc query found by this key, which receives the whole
            // options object as its parameter.
            var transactions = _unitOfWork.GetRepository<Transaction>().LoadAdHocByKey("ProviderAgingTransactionsFilterKey", new object[] { _options });

            // Agings are computed as of the report date and keyed by patient id, or by family id
            // when balances are not included by patient.
            var calculatedAgings = _agingsCalculationService.CalculateExtended(
                _options.Date, 
                transactions, 
                t => _options.AreBalancesIncludedByPatient ? t.PatientId : t.FamilyId);

            // Sections arrive from a ConcurrentBag in arbitrary order, so patients and the
            // sections themselves are sorted here to give stable output.
            var transactionBalances = BuildReportSectionsData(providers, transactions, calculatedAgings).ToList();
            transactionBalances.ForEach(t => {
                t.Patients.Sort();
                // Grouped sections hold a totals row followed by its percentage row, added as a
                // pair, so only ungrouped sections have their provider rows sorted.
                if (!_options.IsGroupingByProviderEnabled)
                {
                    t.Providers.Sort();
                }
            });
            transactionBalances.Sort();

            var reportData =
                new ReportData
                {
                    Header = _headerDirector.Construct(
                        new ReportHeaderBuilder()
                            .WithTitle(Title)
                            .WithSubTitle(_options.UseProcedureDate ? Resources.SubTitleProcedureDateString : Resources.SubTitleEntryDateString)
                            .WithDateString("Aged balances as of", _options.Date)
                            .WithSelectedProviders(_options.Providers, true, true)
                            .WithSelectedBillingTypes(_options.BillingTypes)
                    ),
                    Transactions = transactionBalances,
                    Options = _options,
                    GrandTotals = BuildGrandTotals(providers, transactions, calculatedAgings)
                };

            return reportData;
        }

        /// <summary>
        /// The unconditional call passes false, which puts every transaction into one group and
        /// yields a single "ALL" totals/percentage pair. Per-provider pairs are added only when the
        /// body is not grouped by provider, because grouped sections already carry their own
        /// totals. Example: three providers, ungrouped, gives the ALL pair followed by three
        /// provider pairs; grouped gives the ALL pair alone.
        /// </summary>
        private List<ProviderTransactionData> BuildGrandTotals(
            IEnumerable<Provider> providers, 
            IEnumerable<Transaction> transactions,
            IEnumerable<Agings> calculatedAgings)
        {
            var totals = BuildGrandTotalsPart(providers, transactions, calculatedAgings, false).ToList();

            if (!_options.IsGroupingByProviderEnabled)
            {
                totals.AddRange(BuildGrandTotalsPart(providers, transactions, calculatedAgings, true));
            }

            return totals;
        }

        /// <summary>
        /// Each outer group yields one (totals, percentage) pair. An empty transaction list yields
        /// no groups and an empty result.
        /// </summary>
        private IEnumerable<ProviderTransactionData> BuildGrandTotalsPart(
            IEnumerable<Provider> providers, 
            IEnumerable<Transaction> transactions, 
            IEnumerable<Agings> calculatedAgings, 
            bool isGroupingByProviderEnabled)
        {
            var providerTransactionData = 
                new ConcurrentBag<(ProviderTransactionData totals, ProviderTransactionData percentageTotals)>();

            // Groups are materialized before the parallel loop. patientData is local to each
            // worker, and only the bag is shared.
            Parallel.ForEach(
                transactions.GroupBy(t => isGroupingByProviderEnabled ? t.ProviderId : string.Empty).ToList(),
                byProviderTransactions => 
                {
                    var patientData = new List<ReportPartData>();

                    foreach (var bySubjectTransactions in byProviderTransactions.GroupBy(TransactionSubjectIdSelector).ToList())
                    {
                        var patient = GetFirstPatientOrGuarantor(bySubjectTransactions);
                        var provider = 
                            new ReportPartData(
                                calculatedAgings.Where(a => PatientAgingSelector(a, patient.Id, byProviderTransactions.Key, bySubjectTransactions, isGroupingByProviderEnabled)).ToList(), 
                                bySubjectTransactions);

                        patientData.Add(provider);
                    }
                    
                    // A null or blank key, which is what the false flag produces for every
                    // transaction, is titled "ALL".
                    if (string.IsNullOrWhiteSpace(byProviderTransactions.Key))
                    {
                        providerTransactionData.Add(CalculateProviderTotals(patientData, "ALL"));
                    }
                    else
                    {
                        // First throws InvalidOperationException when a transaction's provider id
                        // is not among the loaded providers.
                        var currentProvider = providers.First(p => p.Id == byProviderTransactions.Key);
                        providerTransactionData.Add(CalculateProviderTotals(patientData, currentProvider.ToString("id<I> LFM")));
                    }
                    Task.Delay(TimeSpan.FromMilliseconds(10d)).Wait();
                });

            // Pairs are ordered by provider id with natural ordering, so "2" comes before "10".
            // They are then flattened so each totals row is directly followed by its percentage
            // row.
            return providerTransactionData.OrderBy(p => p.totals.ProviderId, new NaturalComparer())
                .SelectMany(p => new[] { p.totals, p.percentageTotals });
        }

        private IEnumerable<TransactionData> BuildReportSectionsData(
            IEnumerable<Provider> providers,
            IEnumerable<Transaction> transactions, 
            IEnumerable<Agings> calculatedAgings)
        {
            var transactionsData = new ConcurrentBag<TransactionData>();
            // Last-payment info is loaded once and only read by the parallel workers.
            var paymentsInfo = _unitOfWork.GetRepository<LastPaymentsInfo>().LoadAll().ToList();
            var guarantorAgreements = new ConcurrentDictionary<int, PaymentAgreement>();

            Parallel.ForEach(
                 transactions.GroupBy(t => _options.IsGroupingByProviderEnabled ? t.ProviderId : string.Empty).ToList(),
                byProviderTransactions => 
                {
                    var transactionData = new TransactionData();

                    foreach (var bySubjectTransactions in byProviderTransactions.GroupBy(TransactionSubjectIdSelector).ToList())
                    {
                        // Materialized because it is enumerated several times below.
                        var subjectTransactions = bySubjectTransactions.ToList();
                        var patient = GetFirstPatientOrGuarantor(subjectTransactions);

                        // The agreement is looked up by guarantor, so sibling patients share one
                        // service call.
                        var agreement = GetPaymentAgreement(guarantorAgreements, patient);

                        var agingBuckets = 
                            calculatedAgings.Where(a =>PatientAgingSelector(a, patient.Id, byProviderTransactions.Key, subjectTransactions, _options.IsGroupingByProviderEnabled)).ToList();

                        // Payments match on patient id in per-patient mode and on guarantor id
                        // otherwise. Credit-loss info narrows the same rows to this section's
                        // provider only when grouping by provider.
                        var lastPrimaryPaymentsInfo = 
                            paymentsInfo.Where(t => _options.AreBalancesIncludedByPatient ? patient.Id == t.PatientId : patient.GuarantorId == t.GuarantorId)
                                .ToList();

                        var lastCreditLossInfo =
                            lastPrimaryPaymentsInfo.Where(t => !_options.IsGroupingByProviderEnabled || t.ProviderId == byProviderTransactions.Key)
                                .ToList();

                        var reportSectionData = new PatientTransactionData(
                            patient, 
                            subjectTransactions, 
                            agreement, 
                            agingBuckets, 
                            lastPrimaryPaymentsInfo,
                            lastCreditLossInfo,
                            _options.Date);

                        transactionData.Patients.Add(reportSectionData);

                        // Ungrouped, each subject becomes its own section. It gets one row per
                        // provider with that provider's agings and transactions, is added, and is
                        // then replaced by a fresh TransactionData. Example: subjects A and B give
                        // two sections.
                        if (!_options.IsGroupingByProviderEnabled)
                        {
                            var byProviders = subjectTransactions.GroupBy(t => t.ProviderId).ToList();

                            transactionData.Providers.AddRange(
                                byProviders.Select(p =>
                                {
                                    // A missing provider throws with its id in the message rather
                                    // than failing later on null.
                                    var provider = providers.FirstOrDefault(rp => rp.Id == p.Key)
                                        ?? throw new InvalidOperationException($"Cannot find provider with {p.Key} id.");

                                    var agings = agingBuckets.Where(a => a.ProviderId == provider.Id).ToList();

                                    var providerTransactions = 
                                        p.Select(t => t).ToList();

                                    return new ProviderTransactionData(provider.ToString("id<I>"), agings, providerTransactions);
                                }));

                            transactionsData.Add(transactionData);

                            transactionData = new TransactionData();
                        }
                    }

                    // Grouped, one section per provider holds all of that provider's subjects,
                    // titled "id<I> LFM", followed by totals and percentage rows computed from
                    // those patients.
                    if (_options.IsGroupingByProviderEnabled)
                    {
                        var currentProvider = providers.First(p => p.Id == byProviderTransactions.Key);

                        transactionData.Title = currentProvider.ToString("id<I> LFM");

                        var providerTotals = CalculateProviderTotals(transactionData.Patients, currentProvider.ToString("id<I>"));
                        transactionData.Providers.Add(providerTotals.totals);
                        transactionData.Providers.Add(providerTotals.percentageTotals);

                        transactionsData.Add(transactionData);
                    }
                    Task.Delay(TimeSpan.FromMilliseconds(10d)).Wait();
                });

            return transactionsData;
        }

        /// <summary>
        /// Returns true when the aging's SubjectId equals patientId and subjectTransactions is not
        /// empty. When grouping by provider, the aging's ProviderId must also equal providerId,
        /// compared ordinally and case-sensitively.
        /// </summary>
        private bool PatientAgingSelector(
            Agings agings, 
            int patientId, 
            string providerId, 
            IEnumerable<Transaction> subjectTransactions, 
            bool isGroupingByProviderEnabled)
        {
            var filteredBySubject = subjectTransactions.Any(t => patientId == agings.SubjectId);

            if (isGroupingByProviderEnabled)
            {
                return filteredBySubject && string.Equals(agings.ProviderId, providerId, System.StringComparison.Ordinal);
            }

            return filteredBySubject;
        }

        private PaymentAgreement GetPaymentAgreement(IDictionary<int, PaymentAgreement> guarantorAgreements, Patient patient)
        {
            // Double-checked lookup. The unlocked check skips the lock once a guarantor is cached.
            // The second check inside the lock keeps two threads from both calling the service,
            // where the second Add would throw on the duplicate key.
            if (!guarantorAgreements.ContainsKey(patient.GuarantorId))
            {
                lock (_getPaymentAgreementLockObject)
                {
                    if (!guarantorAgreements.ContainsKey(patient.GuarantorId))
                    {
                        guarantorAgreements.Add(patient.GuarantorId, _agreementService.GetAgreement(patient.GuarantorId));
                    }
                }
            }

            return guarantorAgreements[patient.GuarantorId];
        }

        /// <summary>
        /// In per-patient mode this is the first transaction's patient. Otherwise it is the first
        /// patient who is their own guarantor, falling back to the first transaction's Guarantor.
        /// It throws on empty input, which GroupBy groups never are.
        /// </summary>
        private Patient GetFirstPatientOrGuarantor(IEnumerable<Transaction> transactions)
        {
            return transactions.FirstOrDefault(t => _options.AreBalancesIncludedByPatient || t.Patient.Id == t.Patient.GuarantorId)?.Patient
                ?? transactions.First().Guarantor;
        }

        /// <summary>
        /// Per patient the key is the patient id. Otherwise it is the guarantor id, so a whole
        /// guarantor's transactions form one subject.
        /// </summary>
        private int TransactionSubjectIdSelector(Transaction transaction)
        {
            return _options.AreBalancesIncludedByPatient
                            ? transaction.Patient.Id
                            : transaction.Patient.GuarantorId;
        }

        private (ProviderTransactionData totals, ProviderTransactionData percentageTotals) CalculateProviderTotals(IEnumerable<ReportPartData> patientData, string title)
        {
            var totals = new ProviderTotalsData(patientData, title);
            // The percentage row is derived from the finished totals row, so the totals must be
            // built first.
            var percentageTotals = new ProviderTotalsPercentageData(totals);

            return (totals, percentageTotals);
        }
    }
}
