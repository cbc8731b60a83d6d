/*
 * Builds one patient's row for the aging report. The base class receives the agings, transactions
 * and payment info, and this class adds display strings for identity, billing type, last
 * statement, payment agreement, last patient and insurance payments, and payments in the 30 days
 * before the report date. Dates use the culture's short date pattern cut to a two-digit year.
 * Empty or zero results leave the matching string null. Rows sort by natural name order, then
 * guarantor first, then Id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.POAssist.Finance;
using Report.Common.Services;

namespace Report.ProviderAging.Models
{
    public class PatientTransactionData : ReportPartData, IComparable<PatientTransactionData>
    {
        /// <summary>
        /// The culture's short date pattern with "yyyy" replaced by "yy", so "M/d/yyyy" becomes
        /// "M/d/yy"; a pattern without "yyyy" is used unchanged.
        /// </summary>
        private readonly string _yearFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("yyyy", "yy");

        public PatientTransactionData()
        {
            
        }

        public PatientTransactionData(Patient patient, IEnumerable<Transaction> transactions, PaymentAgreement paymentAgreement,
                                      IEnumerable<Agings> agings, IEnumerable<LastPaymentsInfo> paymentsInfo, IEnumerable<LastPaymentsInfo> lastPayments, DateTime reportDate) : base(agings, transactions, paymentsInfo)
        {
            _yearFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("yyyy", "yy");
            
            // Family data comes from the first transaction only; with no transactions the billing
            // type stays empty and no statement date is set.
            var familyInformation = transactions.FirstOrDefault()?.FamilyInformation;

            Phone = patient.PhoneNumber;
            // "N0" prints the byte billing type as a whole number; the value is an empty string
            // when there is no family information.
            BillingType = familyInformation?.BillingType.ToString("N0") ?? string.Empty;
            ChartNumber = patient.ChartNumber;
            IsArchived = patient.IsArchived;
            Id = patient.Id;
            IsGuarantor = patient.Id == patient.GuarantorId;
            // Name has no markers and drives sorting in CompareTo, while FormattedName carries the
            // "<A>" and "*" markers for display.
            Name = patient.ToString(false);
            FormattedName = patient.ToString(true);
            Note = patient.Note;

            // The three Fill methods write separate properties, so their order does not change the
            // result.
            FillInsurance(lastPayments, paymentsInfo);
            FillPayments(transactions, reportDate, lastPayments);
            FillAgreement(paymentAgreement);
            // DateTime.MinValue is FamilyInformation's value for a missing aging record, so no
            // statement date is shown.
            if (familyInformation != null && familyInformation.StatementDate != DateTime.MinValue)
            {
                LastBillingStatement = ConvertDateToTwoDigitYearFormat(familyInformation.StatementDate);
            }
        }

        private void FillAgreement(PaymentAgreement paymentAgreement)
        {
            // An agreement shows only when it has a real next payment date and a non-zero amount
            // due; "C" formats in the current culture's currency.
            if (paymentAgreement != null && paymentAgreement.NextPaymentDate != DateTime.MinValue &&
                paymentAgreement.AmountDue != 0)
            {
                PaymentAgreementDueDate = ConvertDateToTwoDigitYearFormat(paymentAgreement.NextPaymentDate);
                PaymentAgreementDueValue = paymentAgreement.AmountDue.ToString("C");
            }
        }

        private void FillPayments(IEnumerable<Transaction> patientGroup, DateTime reportDate, IEnumerable<LastPaymentsInfo> lastPayments)
        {
            // Ordering before FirstOrDefault picks the newest Payment-class row, with ties on date
            // broken by the highest Id.
            var lastPatientPayment =
                lastPayments.OrderByDescending(t => t.ProcedureDate).ThenByDescending(t => t.Id).
                    FirstOrDefault(t => t.ProcedureClass == EProcLogClass.Payment);
            if (lastPatientPayment != null && lastPatientPayment.Amount != 0)
            {
                LastPatientPaymentDate = ConvertDateToTwoDigitYearFormat(lastPatientPayment.ProcedureDate);
                // The amount is negated for display, e.g. -50 is shown as a positive 50 in
                // currency format.
                LastPatientPaymentValue = (-lastPatientPayment.Amount).ToString("C");
            }

            // The filter keeps dates strictly after reportDate minus 30 days, so a payment exactly
            // 30 days earlier is excluded; no upper bound is applied.
            var previous30Days = reportDate.AddDays(-30);
            // Only financial chart entries of the Payment class count, newest first.
            var completedPaymentTransactions = patientGroup.Where(t => t.ChartStatus == EChartStatus.Financial &&
                                                                          t.ProcedureLogClass == EProcLogClass.Payment &&
                                                                          t.ProcedureDate > previous30Days).
                                                            OrderByDescending(t => t.ProcedureDate).
                ThenByDescending(t => t.Id).ToList();

            if (completedPaymentTransactions.Any())
            {
                // Sum then negate, e.g. amounts -40 and -60 give a total of 100.
                var total = -completedPaymentTransactions.Sum(t => t.Amount);
                // Payments that cancel out to zero leave both 30-day strings null.
                if (total != 0)
                {
                    // Because the list is sorted newest first, the date shown is that of the
                    // latest payment in the window.
                    Last30DaysPatientPaymentDate = ConvertDateToTwoDigitYearFormat(completedPaymentTransactions.First().ProcedureDate);
                    Last30DaysPatientPaymentValue = total.ToString("C");
                }
            }
        }

        private void FillInsurance(IEnumerable<LastPaymentsInfo> lastPayments, IEnumerable<LastPaymentsInfo> paymentsInfo)
        {
            var lastInsurancePayment =
                lastPayments.OrderByDescending(t => t.ProcedureDate).ThenByDescending(t => t.Id).
                    FirstOrDefault(t => t.ProcedureClass == EProcLogClass.Insurance);

            // Same newest-first choice as for patient payments, restricted to Insurance-class
            // rows.
            if (lastInsurancePayment != null && lastInsurancePayment.Amount != 0)
            {
                LastInsurancePaymentDate = ConvertDateToTwoDigitYearFormat(lastInsurancePayment.ProcedureDate);
                LasInsurancePaymentValue = (-lastInsurancePayment.Amount).ToString("C");
            }
            else if (paymentsInfo.All(t => t.PatientDentalInsuranceId == 0 && t.PatientMedicalInsuranceId == 0))
            {
                // With no insurance payment, "NA" appears only when every payment-info row has
                // both insurance ids zero, which All also reports for an empty list; an insured
                // patient without a payment keeps null.
                LasInsurancePaymentValue = "NA";
            }
        }

        /// <summary>
        /// Every date on this row goes through this method, so all of them share the two-digit year
        /// pattern.
        /// </summary>
        private string ConvertDateToTwoDigitYearFormat(DateTime date)
        {
            return date.ToString(_yearFormat);
        }

        [XmlIgnore]
        public int Id { get; set; }
        public string FormattedName{ get; set; }
        [XmlIgnore]
        public string Name { get; set; }
        [XmlIgnore]
        public bool IsGuarantor { get; set; }
        [XmlIgnore]
        public bool IsArchived { get; set; }
        public string Phone { get; set; }
        public string ChartNumber { get; set; }
        public string LastBillingStatement { get; set; }
        public string BillingType { get; set; }
        public string PaymentAgreementDueValue { get; set; }
        public string PaymentAgreementDueDate { get; set; }
        public string Last30DaysPatientPaymentValue { get; set; }
        public string Last30DaysPatientPaymentDate { get; set; }
        public string LastPatientPaymentValue { get; set; }
        public string LastPatientPaymentDate { get; set; }
        public string LasInsurancePaymentValue { get; set; }
        public string LastInsurancePaymentDate { get; set; }
        public string Note { get; set; }

        #region Implementation of IComparable<in PatientTransactionData>

        /// <summary>
        /// Orders by natural comparison of Name, then guarantors before dependents, then ascending
        /// Id; a null other sorts first.
        /// </summary>
        public int CompareTo(PatientTransactionData other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }
            if (other == null)
            {
                return 1;
            }
            var result = new NaturalComparer().Compare(Name, other.Name);

            if (result != 0)
            {
                return result;
            }

            // Example: other is not a guarantor (0) and this is (1), so 0 - 1 = -1 and this row
            // sorts first.
            result = Convert.ToInt32(other.IsGuarantor) - Convert.ToInt32(IsGuarantor);

            return result != 0 ? result : Id - other.Id;
        }

        #endregion
    }
}
