using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.POAssist.Repository;

namespace Report.NewPatientSummary.Data
{
    /// <summary>
    /// Represents a persistent of procedure
    /// </summary>
    [TableMapping("FullProcLog")]
    public class TransactionPersistent : Persistent
    {
        #region Fields
        /// <summary>
        /// A key maintained by <see cref="NewPatientSummaryRepository"/> related
        /// to new patient query
        /// </summary>
        public const string NewPatientTransactionsFilterKey = "NewPatientTransactionsFilterKey";
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the procedure identifier
        /// </summary>
        [ColumnMapping("ProcId")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the procedure amount
        /// </summary>
        [ColumnMapping("Amt")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the chart status of the procedure
        /// </summary>
        [ColumnMapping("ChartStatus")]
        public EChartStatus ChartStatus { get; set; }

        /// <summary>
        /// Gets or sets the statement class of this procedure
        /// </summary>
        [ColumnMapping("ProcLogClass")]
        public EProcLogClass ProcLogClass { get; set; }

        /// <summary>
        /// Gets or sets a procedure code identifier
        /// </summary>
        [ColumnMapping("ProcCodeId")]
        public int ProcedureCodeId { get; set; }

        /// <summary>
        /// Gets or sets a patient identifier
        /// </summary>
        [ColumnMapping("PatId")]
        public int PatientId { get; set; }

        /// <summary>
        /// Gets or sets a guarantor identifier
        /// </summary>
        [ColumnMapping("GuarId")]
        [ForeignKey("Patient", "GuarId")]
        public int GuarantorId { get; set; }

        /// <summary>
        /// Gets or sets a guarantor identifier of the related patient
        /// </summary>
        [ForeignColumn("Patient", "GuarId", "GuarId")]
        public int ForeignGuarantorId { get; set; }
        #endregion

        #region Filter builders

        /// <summary>
        /// Builds a query which returns a list of procedure ids for which this
        /// specific report will be ran
        /// </summary>
        /// <param name="params">Parameters to build query. Must be a 
        /// 1. list of providers identifiers (strings) 
        /// 2. list of billing types identifiers 
        /// 3. start date
        /// 4. end date
        /// </param>
        /// <returns>A built query</returns>
        [AdHocFilterBuilder(NewPatientTransactionsFilterKey)]
        public static Tuple<string, object[]> NewPatientTransactionsFilterBuilder(object[] @params)
        {
            // The parameters are positional, and a missing or wrongly typed item throws
            // InvalidOperationException with its position named.
            var providers = @params.ElementAtOrDefault(0) as IEnumerable<string> ??
                            throw new InvalidOperationException("First item should be providers ids");

            var billingTypes = @params.ElementAtOrDefault(1) as IEnumerable<byte> ??
                               throw new InvalidOperationException("Second item should be billing types ids");

            // A null RangeStartDate fails here, because "as DateTime?" yields null and the ??
            // throws.
            var start = @params.ElementAtOrDefault(2) as DateTime? ??
                        throw new InvalidOperationException("Third item should be date start");

            var end = @params.ElementAtOrDefault(3) as DateTime? ??
                      throw new InvalidOperationException("Fourth item should be date end");

            // Placeholder order: the three chart statuses, the two proc log classes, then billing
            // types, providers, start and end; the parameter list must follow this exact order.
            var query =
                $@"(p.ChartStatus IN (?, ?) OR (p.ChartStatus = ? AND p.ProcLogClass IN (?,?))) AND p.GuarId IN 
            (
                SELECT a.GuarId FROM admin.Aging a
                WHERE a.GuarId = p.GuarId AND a.BillingType IN ({string.Join(",", billingTypes.Select(p => "?"))})
            )
            AND f.ProvId1 IN ({string.Join(",",providers.Select(p => "?"))})
            AND f.FirstVisitDate >= ? AND f.FirstVisitDate <= ?";

            var parameters = new ArrayList
            {
                EChartStatus.Completed,
                EChartStatus.TreatmentPlanA,
                EChartStatus.Financial,
                EProcLogClass.Payment,
                EProcLogClass.Insurance
            };
            
            // Billing types are added before providers, because the Aging subquery comes before
            // ProvId1 in the SQL text.
            parameters.AddRange(billingTypes.ToArray());
            parameters.AddRange(providers.ToArray());
            parameters.Add(start);
            parameters.Add(end);

            return new Tuple<string, object[]>(query, parameters.ToArray());
        }

        #endregion
    }
}
