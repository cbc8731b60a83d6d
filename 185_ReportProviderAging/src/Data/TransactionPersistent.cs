/*
 * Maps each row of the SelectProviderAging resource query to one transaction with its amount,
 * dates, chart status, aging banks, patient, guarantor, provider, and primary and secondary
 * claims. An ad hoc filter builder, registered under a key, turns ReportOptionsData into a SQL
 * WHERE fragment and a matching parameter array. The filter narrows the query to the chosen
 * providers, a cutoff date, financial or completed charts and a guarantor name range. The
 * repository then fills the three unmapped properties, Patient, Guarantor and Aging, before
 * converting the record to a Transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common.Claims;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Repository;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;

using Report.ProviderAging.Models;

using Tuple_Params = System.Tuple<string, object[]>;

namespace Report.ProviderAging.Data
{
    [DynamicQueryStatement(queryBuilderName: nameof(SelectProviderAgingQuery))]
    public class TransactionPersistent : Persistent
    {
        #region AdHocFilterBuilders.

        /// <summary>
        /// Ties ProviderAgingTransactionsFilterBuilder to callers through its AdHocFilterBuilder
        /// attribute, so both sides must use the same string.
        /// </summary>
        public const string ProviderAgingTransactionsFilterKey = "ProviderAgingTransactionsFilterKey";

        #endregion

        #region DynamicQueries.

        public static string SelectProviderAgingQuery()
        {
            return Properties.Resources.SelectProviderAging;
        }

        #endregion

        [ColumnMapping("Id")]
        public int Id { get; set; }

        [ColumnMapping("Amount")]
        public decimal Amount { get; set; }

        [ColumnMapping("ProcedureDate")]
        public DateTime ProcedureDate { get; set; }

        [ColumnMapping("ChartStatus")]
        public EChartStatus ChartStatus { get; set; }

        [ColumnMapping("ProcedureLogClass")]
        public EProcLogClass ProcedureLogClass { get; set; }

        [ColumnMapping("ProcedureLogOrder")]
        public byte ProcedureLogOrder { get; set; }

        [ColumnMapping("ProcCodeId")]
        public int ProcCodeId { get; set; }

        [ColumnMapping("SurfM")]
        public byte SurfM { get; set; }

        [ColumnMapping("IsInitialBalance")]
        public bool IsInitialBalance { get; set; }

        [ColumnMapping("Bank0to30")]
        public decimal Bank0to30 { get; set; }

        [ColumnMapping("Bank31to60")]
        public decimal Bank31to60 { get; set; }

        [ColumnMapping("Bank61to90")]
        public decimal Bank61to90 { get; set; }

        [ColumnMapping("Bank91AndHigher")]
        public decimal Bank91AndHigher { get; set; }

        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        [ColumnMapping("GuarantorId")]
        public int GuarantorId { get; set; }

        [ColumnMapping("ProviderId")]
        public string ProviderId { get; set; }

        [ColumnMapping("PrimaryClaimId")]
        public int PrimaryClaimId { get; set; }

        [ColumnMapping("PrimaryClaimStatus")]
        public EClaimStatus PrimaryClaimStatus { get; set; }

        [ColumnMapping("SecondaryClaimId")]
        public int SecondaryClaimId { get; set; }

        [ColumnMapping("SecondaryClaimStatus")]
        public EClaimStatus SecondaryClaimStatus { get; set; }
        
        /// <summary>
        /// This property has no column mapping; TransactionRepository sets it, along with Guarantor
        /// and Aging, from separate lookups keyed by PatientId and GuarantorId.
        /// </summary>
        public Report.Common.Models.Patient Patient { get; set; }

        public Report.Common.Models.Patient Guarantor { get; set; }
        
        public Aging Aging { get; set; }

        #region AdHocFilterBuilder.

        [AdHocFilterBuilder(ProviderAgingTransactionsFilterKey)]
        public static Tuple_Params ProviderAgingTransactionsFilterBuilder(object[] @params)
        {
            // Expects the report options as the first parameter. The filter text and the parameter
            // array are both built from these same options, so their placeholders and values line
            // up.
            var options = @params[0] as ReportOptionsData;

            return new Tuple_Params(
                    BuildTransactionFilter(options),
                    BuildTransactionParams(options)
                );
        }

        private static string BuildTransactionFilter(ReportOptionsData options)
        {
            // Filter part for Providers.
            var providerFilterStringBuilder = new StringBuilder();
            // Emits one placeholder per selected provider, e.g. three providers give "t.ProvId IN
            // (?,?,?) AND". The parameter builder adds the providers first, in the same order.
            providerFilterStringBuilder.Append(
                $"t.ProvId IN ({string.Join(",", options.Providers.Select(_ => "?"))}) " + "AND ");

            // Filter part for Procedure / Create Date.
            providerFilterStringBuilder.Append($"t.{(options.UseProcedureDate ? "ProcDate" : "CreateDate")} <= ? AND ");

            // Filter part for Chart Status
            providerFilterStringBuilder.Append(
                        "t.ChartStatus IN (?,?) AND "
                    );

            // Filter part for Guarantors.
            providerFilterStringBuilder.Append(
                        @"
            t.GuarId IN 
            (
            SELECT DISTINCT p.GuarId From admin.Patient p
            WHERE
                    (
                    TRIM(', ' FROM CONCAT(CONCAT(TRIM(LastName), ', '), CONCAT(CONCAT(TRIM(FirstName), ' '), MI))) >= ?
                    OR
                    TRIM(', ' FROM CONCAT(CONCAT(TRIM(LastName), ', '), CONCAT(CONCAT(TRIM(FirstName), ' '), MI))) LIKE ?
                    )
                    AND
                    (
                    TRIM(', ' FROM CONCAT(CONCAT(TRIM(LastName), ', '), CONCAT(CONCAT(TRIM(FirstName), ' '), MI))) <= ?
                    OR
                    TRIM(', ' FROM CONCAT(CONCAT(TRIM(LastName), ', '), CONCAT(CONCAT(TRIM(FirstName), ' '), MI))) LIKE ?
                    )
            )"
        );

            return providerFilterStringBuilder.ToString();
        }

        /// <summary>
        /// Values must follow the filter's placeholder order exactly: providers, cutoff date, the
        /// two chart statuses, then the start and end name bounds, each as an exact value followed
        /// by a LIKE prefix.
        /// </summary>
        private static object[] BuildTransactionParams(ReportOptionsData options)
        {
            // Parameters for filter.
            var paramsToCheck = new System.Collections.ArrayList();
            paramsToCheck.AddRange(options.Providers);
            paramsToCheck.Add(options.Date);
            paramsToCheck.Add(EChartStatus.Financial);
            paramsToCheck.Add(EChartStatus.Completed);

            paramsToCheck.Add(options.StartPatient ?? string.Empty);
            // The name is formatted as "Last, First MI", and the LIKE prefix widens each bound to
            // names that start with it. For an end bound of "Smith", "Smith, John" sorts after
            // "Smith" yet still matches. A null bound becomes "" and "%", and "%" matches any
            // non-null name, so that side is unbounded.
            paramsToCheck.Add((options.StartPatient ?? string.Empty) + "%");

            paramsToCheck.Add(options.EndPatient ?? string.Empty);
            paramsToCheck.Add((options.EndPatient ?? string.Empty) + "%");
            
            return paramsToCheck.ToArray();
        }

        #endregion
    }
}
