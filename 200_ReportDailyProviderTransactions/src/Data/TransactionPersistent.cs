namespace Report.DailyProviderTransactions.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Rallato.Common.Finance;
    using Rallato.Common.Mouth;
    using Rallato.Common.Patient;
    using Rallato.Common.Progress;
    using Rallato.Persist;
    using Rallato.Persist.Attributes;
    using Rallato.Persist.Attributes.TableLevelAttributes;
    using Rallato.POAssist.Repository;

    using Report.Common.Models;
    using Report.DailyProviderTransactions.Models;
    using Report.DailyProviderTransactions.Properties;

    /// <summary>
    /// Represents Transaction record in DB.
    /// </summary>
    [DynamicQueryStatement(nameof(SelectTransactionQuery))]
    public class TransactionPersistent : Rallato.Persist.Persistent
    {
        /// <summary>
        /// The key used to find this filter in xml.
        /// </summary>
        public const string DailyProviderTransactionsTransactionsFilterKey = nameof(DailyProviderTransactionsTransactionsFilterKey);

        /// <summary>
        /// The select transaction query.
        /// </summary>
        /// <returns>The transaction query.</returns>
        // ReSharper disable once InconsistentNaming
        public static string SelectTransactionQuery()
        {
            return global::Report.DailyProviderTransactions.Properties.Resources.SelectTransaction;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [ColumnMapping("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the provider's id.
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProvId { get; set; }

        /// <summary>
        /// Gets or sets the chart status.
        /// </summary>
        [ColumnMapping("ChartStatus")]
        public EChartStatus ChartStatus { get; set; }

        /// <summary>
        /// Gets or sets the tooth range start.
        /// </summary>
        [ColumnMapping("ToothRangeStart")]
        public ERallatoToothNumber ToothRangeStart { get; set; }

        /// <summary>
        /// Gets or sets the tooth range end.
        /// </summary>
        [ColumnMapping("ToothRangeEnd")]
        public ERallatoToothNumber ToothRangeEnd { get; set; }

        /// <summary>
        /// Gets or sets the surface string.
        /// </summary>
        [ColumnMapping("SurfaceString")]
        public byte[] SurfaceString { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        [ColumnMapping("Amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the log class.
        /// </summary>
        [ColumnMapping("ProcLogClass")]
        public EProcLogClass ProcLogClass { get; set; }

        /// <summary>
        /// Gets or sets the surface m.
        /// </summary>
        [ColumnMapping("SurfaceM")]
        public byte SurfaceM { get; set; }

        /// <summary>
        /// Gets or sets the auth status.
        /// </summary>
        [ColumnMapping("AuthStatus")]
        public EPaymentType AuthStatus { get; set; }

        /// <summary>
        /// Gets or sets the patient id.
        /// </summary>
        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        /// <summary>
        /// Gets or sets the first visit date.
        /// </summary>
        [ColumnMapping("FirstVisitDate")]
        public DateTime FirstVisitDate { get; set; }

        /// <summary>
        /// Gets or sets the procedure code id.
        /// </summary>
        [ColumnMapping("ProcedureCodeId")]
        public int ProcedureCodeId { get; set; }

        /// <summary>
        /// Gets or sets the create date.
        /// </summary>
        [ColumnMapping("CreateDate")]
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Gets or sets the procedure date.
        /// </summary>
        [ColumnMapping("ProcedureDate")]
        public DateTime ProcedureDate { get; set; }

        /// <summary>
        /// Gets or sets the procedure treatment area.
        /// </summary>
        [ColumnMapping("TreatmentArea")]
        public EProcedureTreatmentArea TreatmentArea { get; set; }

        /// <summary>
        /// Gets or sets the code flags.
        /// </summary>
        [ColumnMapping("AdditionalCodesFlag")]
        public EAdditionalCodesFlag AdditionalCodesFlag { get; set; }

        /// <summary>
        /// Gets or sets the ADA code.
        /// </summary>
        [ColumnMapping("ADACode")]
        public string ADACode { get; set; }

        /// <summary>
        /// Gets or sets the ADA description.
        /// </summary>
        [ColumnMapping("ADADescription")]
        public string ADADescription { get; set; }

        /// <summary>
        /// Gets or sets the patient status from patient table.
        /// </summary>
        [ColumnMapping("PatientStatus")]
        public EPatientStatus PatientStatus { get; set; }

        /// <summary>
        /// Gets or sets patient first name.
        /// </summary>
        [ColumnMapping("PatientFirstName")]
        public string PatientFirstName { get; set; }

        /// <summary>
        /// Gets or sets patient last name.
        /// </summary>
        [ColumnMapping("PatientLastName")]
        public string PatientLastName { get; set; }

        /// <summary>
        /// Gets or sets patient middle name.
        /// </summary>
        [ColumnMapping("PatientMiddleName")]
        public string PatientMiddleName { get; set; }

        /// <summary>
        /// Gets or sets patient phone.
        /// </summary>
        [ColumnMapping("PatientPhone")]
        public string PatientPhone { get; set; }

        /// <summary>
        /// Gets or sets linked patient status.
        /// </summary>
        [ColumnMapping("LinkedPatientStatus")]
        public EPatientStatus LinkedPatientStatus { get; set; }

        /// <summary>
        /// Gets or sets linked patient first name.
        /// </summary>
        [ColumnMapping("LinkedPatientFirstName")]
        public string LinkedPatientFirstName { get; set; }

        /// <summary>
        /// Gets or sets linked patient last name.
        /// </summary>
        [ColumnMapping("LinkedPatientLastName")]
        public string LinkedPatientLastName { get; set; }

        /// <summary>
        /// Gets or sets linked patient middle name.
        /// </summary>
        [ColumnMapping("LinkedPatientMiddleName")]
        public string LinkedPatientMiddleName { get; set; }

        /// <summary>
        /// Gets or sets linked patient phone.
        /// </summary>
        [ColumnMapping("LinkedPatientPhone")]
        public string LinkedPatientPhone { get; set; }

        /// <summary>
        /// Gets or sets insurance billing type.
        /// </summary>
        [ColumnMapping("BillingTypeId")]
        public byte BillingTypeId { get; set; }

        /// <summary>
        /// Gets or sets insurance claim id.
        /// </summary>
        [ColumnMapping("ClaimId")]
        public int ClaimId { get; set; }

        /// <summary>
        /// Gets or sets partially paid flag.
        /// </summary>
        [ColumnMapping("PartiallyPaid")]
        public bool PartiallyPaid { get; set; }

        /// <summary>
        /// Gets or sets adjustment description.
        /// </summary>
        [ColumnMapping("AdjustmentDescription")]
        public string AdjustmentDescription { get; set; }

        /// <summary>
        /// Gets or sets payment description.
        /// </summary>
        [ColumnMapping("PaymentDescription")]
        public string PaymentDescription { get; set; }

        /// <summary>
        /// Gets or sets DifficultProcedure.
        /// </summary>
        [ColumnMapping("DifficultProcedure")]
        public bool DifficultProcedure { get; set; }

        /// <summary>
        /// Gets or sets Patient PrivacyFlag.
        /// </summary>
        [ColumnMapping("PatientPrivacy")]
        public EPrivacyFlag PatientPrivacy { get; set; }

        /// <summary>
        /// Gets or sets Linked Patient PrivacyFlag.
        /// </summary>
        [ColumnMapping("LinkedPatientPrivacy")]
        public EPrivacyFlag LinkedPatientPrivacy { get; set; }

        #region Methods

        /// <summary>
        /// Creates a filter for the transactions query.
        /// </summary>
        /// <param name="params">Params to build the filter.</param>
        /// <returns>Returns a tuple with the filter and params.</returns>
        [AdHocFilterBuilder(DailyProviderTransactionsTransactionsFilterKey)]
        public static Tuple<string, object[]> AppointmentsFilterBuilder(object[] @params)
        {
            // @params[0] is expected to be a ReportOptionsData; any other type throws
            // InvalidCastException.
            var options = (ReportOptionsData)@params[0];
            // BuildFilter and BuildParams are given the same lists, so the number of placeholders
            // matches the number of values.
            var filter = BuildFilter(options.SelectedProviders, options.SelectedBillingTypes, options.UseProcedureDate);
            var parameters = BuildParams(options.SelectedProviders, options.SelectedBillingTypes, options.TransactionsDate);
            return new Tuple<string, object[]>(filter, parameters);
        }

        /// <summary>
        /// Builds the filter.
        /// </summary>
        /// <param name="providers">The providers.</param>
        /// <param name="billingTypes">The billing types.</param>
        /// <param name="isProcedureDate">Indicates if procedure date should be used.</param>
        /// <returns>
        /// The filter.
        /// </returns>
        private static string BuildFilter(IEnumerable<Provider> providers, IEnumerable<BillingType> billingTypes, bool isProcedureDate)
        {
            var filter = new StringBuilder();
            // Which column is matched to the date depends on the date mode: the procedure date or
            // the entry (create) date.
            var columnName = isProcedureDate ? "ProcDate" : "CreateDate";

            // The fragments are joined with no separator, so each later fragment starts with "AND"
            // and this first one must not. The two placeholders take the Financial and Completed
            // chart statuses.
            filter.Append("pl.ChartStatus IN (?,?)");
            filter.Append("AND pl.ProvId IN ("
                          + string.Join(
                          ",", providers.Select(p => "?"))
                          + ") ");
            // An empty billing type list yields "IN ()"; every billing type to be matched must be
            // supplied.
            filter.Append("AND ag.BillingType IN (" + string.Join(",", billingTypes.Select(b => "?")) + ") ");
            filter.Append($"AND pl.{columnName} = ? ");
            return filter.ToString();
        }

        /// <summary>
        /// Builds the params.
        /// </summary>
        /// <param name="providers">The providers.</param>
        /// <param name="billingTypes">The billing types.</param>
        /// <param name="transactionsDate">The transactions date.</param>
        /// <returns>
        /// The params.
        /// </returns>
        private static object[] BuildParams(IEnumerable<Provider> providers, IEnumerable<BillingType> billingTypes, DateTime transactionsDate)
        {
            // The order must follow BuildFilter exactly: 2 statuses, then the providers, then the
            // billing types, then the date. For example, 3 providers and 2 billing types give 8
            // parameters.
            var parameters = new List<object>
            {
                EChartStatus.Financial,
                EChartStatus.Completed
            };
            parameters.AddRange(providers.Select(p => p.Id).ToList());
            // Each byte Id is boxed explicitly so that AddRange can take it as object.
            parameters.AddRange(billingTypes.Select(b => (object)b.Id).ToList());
            parameters.Add(transactionsDate);
            return parameters.ToArray();
        }
        #endregion
    }
}
