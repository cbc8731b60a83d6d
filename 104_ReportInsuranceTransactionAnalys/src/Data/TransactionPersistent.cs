/*
 * Maps each row of the transaction select statement onto typed properties through ColumnMapping
 * attributes. It also builds the WHERE text and its positional parameter values from a
 * ReportOptionsData. BuildTransactionFilter and BuildTransactionParams are a pair: every "?" the
 * first emits must be matched, in the same order, by one value the second adds, so a change to one
 * needs the same change in the other. That order is claim type, carrier flag, claim dates, billing
 * types, providers, start carrier, end carrier. Transaction and SecondaryClaim then copy the
 * mapped columns in their record constructors.
 */
using Rallato.Common.Claims;
using Rallato.Common.Finance;
using Rallato.Common.Mouth;
using Rallato.Common.Patient;
using Rallato.Common.PORep;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Report.InsuranceTransactionAnalysis.Models;
using System;
using System.Linq;
using System.Text;

namespace Report.InsuranceTransactionAnalysis.Data
{
    /// <summary>
    /// The attribute refers by name to SelectTransactionQuery, so renaming that method means
    /// changing this string too.
    /// </summary>
    [DynamicQueryStatement("SelectTransactionQuery")]
    public class TransactionPersistent : Persistent
    {
        /// <summary>
        /// Returns the select statement kept in the project resources as SelectTransaction; the
        /// filter built below is separate text with its own placeholders.
        /// </summary>
        public static string SelectTransactionQuery()
        {
            return Properties.Resources.SelectTransaction;
        }

        [ColumnMapping("Id")]
        public int Id { get; set; }

        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        [ColumnMapping("ProcedureCodeId")]
        public int ProcedureCodeId { get; set; }

        [ColumnMapping("SecondaryInsuranceId")]
        public int SecondaryInsuranceId { get; set; }

        [ColumnMapping("PrimaryClaimId")]
        public int PrimaryClaimId { get; set; }

        [ColumnMapping("ProvId")]
        public string ProvId { get; set; }

        [ColumnMapping("RenderProvId")]
        public string RenderProvId { get; set; }

        [ColumnMapping("Amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// These Secondary* columns, with SecondaryClaimStatus and SecondaryClaimPartiallyPaid, are
        /// what SecondaryClaim's record constructor copies; PayAdjusted becomes its credit
        /// adjustment total and ChgAdjusted its charge adjustment total.
        /// </summary>
        [ColumnMapping("SecondaryClaimTotalReceived")]
        public decimal SecondaryClaimTotalReceived { get; set; }

        [ColumnMapping("SecondaryClaimTotalPayAdjusted")]
        public decimal SecondaryClaimTotalPayAdjusted { get; set; }

        [ColumnMapping("SecondaryClaimTotalChgAdjusted")]
        public decimal SecondaryClaimTotalChgAdjusted { get; set; }

        [ColumnMapping("ProcedureDate")]
        public DateTime ProcedureDate { get; set; }

        [ColumnMapping("AuthStatus")]
        public EPaymentType AuthStatus { get; set; }

        /// <summary>
        /// Raw bytes; Transaction decodes them as ASCII and trims NUL characters to form its
        /// Description.
        /// </summary>
        [ColumnMapping("SurfaceString")]
        public Byte[] SurfaceString { get; set; }

        [ColumnMapping("ChartStatus")]
        public EChartStatus ChartStatus { get; set; }

        [ColumnMapping("ProcLogClass")]
        public EProcLogClass ProcLogClass { get; set; }

        [ColumnMapping("ToothRangeStart")]
        public ERallatoToothNumber ToothRangeStart { get; set; }

        [ColumnMapping("ToothRangeEnd")]
        public ERallatoToothNumber ToothRangeEnd { get; set; }

        [ColumnMapping("TreatmentArea")]
        public EProcedureTreatmentArea TreatmentArea { get; set; }

        [ColumnMapping("AdditionalCodesFlag")]
        public EAdditionalCodesFlag AdditionalCodesFlag { get; set; }

        [ColumnMapping("ADACode")]
        public string ADACode { get; set; }

        [ColumnMapping("ADADescription")]
        public string ADADescription { get; set; }

        [ColumnMapping("ClaimId")]
        public int ClaimId { get; set; }

        //other columns
        [ColumnMapping("PartiallyPaid")]
        public bool PartiallyPaid { get; set; }

        [ColumnMapping("TotalBilled")]
        public decimal TotalBilled { get; set; }

        [ColumnMapping("Estimated")]
        public decimal Estimated { get; set; }

        [ColumnMapping("DateSent")]
        public DateTime DateSent { get; set; }

        [ColumnMapping("DateReceived")]
        public DateTime DateReceived { get; set; }

        [ColumnMapping("DateOfClaim")]
        public DateTime DateOfClaim { get; set; }

        [ColumnMapping("ClaimStatus")]
        public EClaimStatus ClaimStatus { get; set; }

        [ColumnMapping("SecondaryClaimStatus")]
        public EClaimStatus SecondaryClaimStatus { get; set; }

        [ColumnMapping("InsuranceName")]
        public string InsuranceName { get; set; }

        [ColumnMapping("InsuranceGroup")]
        public string InsuranceGroup { get; set; }

        [ColumnMapping("InsuranceGroupNumber")]
        public string InsuranceGroupNumber { get; set; }

        [ColumnMapping("InsuranceId")]
        public int InsuranceId { get; set; }

        [ColumnMapping("PatientStatus")]
        public EPatientStatus PatientStatus { get; set; }

        [ColumnMapping("PatientFirstName")]
        public string PatientFirstName { get; set; }

        [ColumnMapping("PatientLastName")]
        public string PatientLastName { get; set; }

        [ColumnMapping("PatientMiddleName")]
        public string PatientMiddleName { get; set; }

        [ColumnMapping("PatientBirthDate")]
        public DateTime PatientBirthDate { get; set; }

        [ColumnMapping("LinkedPatientStatus")]
        public EPatientStatus LinkedPatientStatus { get; set; }

        [ColumnMapping("LinkedPatientFirstName")]
        public string LinkedPatientFirstName { get; set; }

        [ColumnMapping("LinkedPatientLastName")]
        public string LinkedPatientLastName { get; set; }

        [ColumnMapping("LinkedPatientMiddleName")]
        public string LinkedPatientMiddleName { get; set; }

        [ColumnMapping("LinkedPatientBirthDate")]
        public DateTime LinkedPatientBirthDate { get; set; }

        [ColumnMapping("AdjustmentDescription")]
        public string AdjustmentDescription { get; set; }

        [ColumnMapping("CheckNumber")]
        public string CheckNumber { get; set; }

        [ColumnMapping("IsInactiveProviderTransaction")]
        public bool IsInactiveProviderTransaction { get; set; }

        [ColumnMapping("SecondaryClaimPartiallyPaid")]
        public bool SecondaryClaimPartiallyPaid { get; set; }

        /// <summary>
        /// Emits only "?" placeholders; no option value is written into the SQL text.
        /// </summary>
        public static string BuildTransactionFilter(ReportOptionsData options)
        {
            var whereClause = new StringBuilder();

            //Claim and Insurance filter
            whereClause.Append("c.InsType != ? AND i.InsFlag = ? AND ");

            // Sent adds two placeholders (end date, then start date); Received adds the same two
            // for DateReceived plus one for PartialPaidFlag; SentReceived adds four, accepting a
            // claim whose sent or received date falls in the range. Any other value throws.
            switch (options.ClaimDateRange)
            {
                case ClaimDateRange.Sent:
                    whereClause.Append("c.DateSent <= ? AND c.DateSent >= ? ");
                    break;
                case ClaimDateRange.SentReceived:
                    whereClause.Append("((c.DateSent <= ? AND c.DateSent >= ?) OR (c.DateReceived <= ? AND c.DateReceived >= ?)) ");
                    break;
                case ClaimDateRange.Received:
                    // Claims whose PartialPaidFlag equals the third value, which
                    // BuildTransactionParams sets to 1, are dropped.
                    whereClause.Append("c.DateReceived <= ? AND c.DateReceived >= ? AND c.PartialPaidFlag != ? ");
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(options.ClaimDateRange), options.ClaimDateRange, null);
            }

            //Billing type filter
            whereClause.Append($@"AND a.BillingType IN ({String.Join(",", options.SelectedBillingTypes.Select(b => "?"))}) ");

            //Provider filter
            whereClause.Append($@"AND c.RenderProvId IN ({String.Join(",", options.SelectedProviders.Select(p => "?"))}) ");

            //Insurance filter
            if (!String.IsNullOrWhiteSpace(options.StartCarrier))
            {
                //All results on first initial of carrier
                whereClause.Append(
                @"AND (TRIM(', ' FROM CONCAT(CONCAT(TRIM(i.InsCoName), ', '), i.GroupName)) >= ");
                // Carrier labels are "InsCoName, GroupName" with ', ' trimmed from the ends, so a
                // blank group name leaves no dangling separator. The subquery takes the
                // alphabetically first label that starts with the start text, and a row passes if
                // its label is at or after that one or at or after the typed text itself.
                whereClause.Append(
                @"(SELECT TOP 1 InsStartRange FROM (SELECT TRIM(', ' FROM CONCAT(CONCAT(TRIM(i1.InsCoName), ', '), i1.GroupName)) as InsStartRange FROM admin.InsCarrier as i1) ");
                whereClause.Append(
                @"as t1 WHERE t1.InsStartRange LIKE ? ORDER BY t1.InsStartRange ASC) ");
                // If no label matches the LIKE, the subquery yields no value, the comparison with
                // it is not true, and this plain comparison alone decides.
                whereClause.Append(
                @"OR TRIM(', ' FROM CONCAT(CONCAT(TRIM(i.InsCoName), ', '), i.GroupName)) >= ?) ");
            }

            // Mirrors the start filter but takes the last label, in descending order, that starts
            // with the end text, so every carrier whose label begins with that text is kept.
            // Example: end text "Delta" keeps "Delta Dental", which a plain <= "Delta" would drop.
            if (!String.IsNullOrWhiteSpace(options.EndCarrier))
            {
                whereClause.Append(
                @"AND (TRIM(', ' FROM CONCAT(CONCAT(TRIM(i.InsCoName), ', '), i.GroupName)) <= ");
                whereClause.Append(
                @"(SELECT TOP 1 InsEndRange FROM (SELECT TRIM(', ' FROM CONCAT(CONCAT(TRIM(i2.InsCoName), ', '), i2.GroupName)) as InsEndRange FROM admin.InsCarrier as i2) ");
                whereClause.Append(
                @"as t2 WHERE t2.InsEndRange LIKE ? ORDER BY t2.InsEndRange DESC) ");
                whereClause.Append(
                @"OR TRIM(', ' FROM CONCAT(CONCAT(TRIM(i.InsCoName), ', '), i.GroupName)) <= ?) ");
            }

            return whereClause.ToString();
        }

        /// <summary>
        /// Produces the values for BuildTransactionFilter's placeholders, in the same order, from
        /// the same options.
        /// </summary>
        public static object[] BuildTransactionParams(ReportOptionsData options)
        {
            // The first two values fill "c.InsType != ?" and "i.InsFlag = ?". With the dental
            // plan, SecondaryDentalClaim claims are dropped and only dental carriers are kept;
            // otherwise the medical pair is used. Casting one branch to object makes this a
            // List<object>, so the later adds of ints and strings compile. The end date comes
            // before the start date because the SQL tests <= first.
            var @params = new[]
            {
                options.UseDentalInsurancePlan ? (object) EClaimInsType.SecondaryDentalClaim : EClaimInsType.SecondaryMedicalClaim,
                options.UseDentalInsurancePlan ? (object) EInsCarrierFlag.Dental : EInsCarrierFlag.Medical,
                options.DateEnd,
                options.DateStart
            }.ToList();

            // The two date values above already cover Sent. SentReceived adds a second end/start
            // pair for the received dates and Received adds 1 for the PartialPaidFlag test; each
            // then jumps to the Sent case to leave the switch.
            switch (options.ClaimDateRange)
            {
                case ClaimDateRange.Sent:
                    break;
                case ClaimDateRange.SentReceived:
                    @params.Add(options.DateEnd);
                    @params.Add(options.DateStart);
                    goto case ClaimDateRange.Sent;
                case ClaimDateRange.Received:
                    @params.Add(1);
                    goto case ClaimDateRange.Sent;
                default:
                    throw new ArgumentOutOfRangeException(nameof(options.ClaimDateRange), options.ClaimDateRange, null);
            }

            // Billing type ids are boxed explicitly because a sequence of a value type is not an
            // IEnumerable<object>; provider ids are strings, which convert covariantly without a
            // cast.
            @params.AddRange(options.SelectedBillingTypes.Select(b => (object) b.Id).ToList());
            @params.AddRange(options.SelectedProviders.Select(p => p.Id).ToList());

            if (!String.IsNullOrWhiteSpace(options.StartCarrier))
            {
                // Each carrier bound adds two values: the prefix pattern with '%' for the LIKE,
                // then the raw text for the plain comparison. Example: "Ac" gives "Ac%" then "Ac".
                @params.Add(options.StartCarrier + '%');
                @params.Add(options.StartCarrier);
            }

            if (!String.IsNullOrWhiteSpace(options.EndCarrier))
            {
                @params.Add(options.EndCarrier + '%');
                @params.Add(options.EndCarrier);
            }
            
            return @params.ToArray();
        }

    }    
}
