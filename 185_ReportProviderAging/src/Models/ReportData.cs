/*
 * Defines the serializable report document: options, header, transaction rows and per-provider
 * grand totals, written as XML under a Report root. ReportPartData computes one row's amounts from
 * aging bucket values and transactions, keeping each decimal alongside the currency string that
 * gets serialized. TransactionData groups patient and provider rows under a title and sorts by
 * that title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Report.Common.Models;
using Report.Common.Services;


namespace Report.ProviderAging.Models
{
    #region Classes.

    /// <summary>
    /// This class holds Provider Aging report record's data.
    /// A record is formed of transactions, each of those is got from 
    /// 'SelectProviderAging' dynamic SQL query.
    /// </summary>
    [Serializable]
    [XmlRoot("Report")]
    public class ReportData : ReportDataBase
    {
        #region Properties.

        [XmlElement("Options")]
        public ReportOptionsData Options { get; set; }

        [XmlElement("Header")]
        public HeaderData Header { get; set; }

        /// <summary>
        /// XmlElement on a list writes each item as its own Transactions element, with no wrapping
        /// element.
        /// </summary>
        [XmlElement("Transactions")]
        public List<TransactionData> Transactions { get; set; }

        [XmlElement("GrandTotals")]
        public List<ProviderTransactionData> GrandTotals { get; set; }

        #endregion

        #region Constructor.

        public ReportData()
        {
        } // ReportData()

        #endregion
    }
    
    /// <summary>
    /// Contains report options to be shown on a report.
    /// </summary>
    public class ReportOptionsData
    {
        public ReportOptionsData()
        {
        }
        
        /// <summary>
        /// Copies data from an existing theme.
        /// </summary>
        /// <param name="theme"> The theme to copy the properties from. </param>
        public ReportOptionsData(Rallato.Common.Interfaces.Settings.IThemeEngineTheme theme)
        {
            // Fills these options from the theme through CloneHelper.ShallowClone instead of
            // copying property by property.
            Rallato.Common.Helpers.CloneHelper.ShallowClone(theme, this);
        }
        
        #region Properties.

        public byte[] BillingTypes { get; set; }
        
        /// <summary>
        /// Provider ids; the transaction filter emits one placeholder per entry.
        /// </summary>
        public string[] Providers { get; set; }

        public bool IsCSVExport { get; set; }

        public bool IsGuarantorNoteIncluded { get; set; }

        public bool IsDataFileGenerationRequired { get; set; }

        public bool IsGroupingByProviderEnabled { get; set; }

        public bool AreBalancesIncludedByPatient { get; set; }

        /// <summary>
        /// Name bounds for the guarantor filter, where null acts as an open bound.
        /// </summary>
        public string StartPatient { get; set; }

        public string EndPatient { get; set; }

        public bool UseProcedureDate { get; set; }

        public bool UseManualDate { get; set; }
        
        /// <summary>
        /// Cutoff date; the transaction filter compares it with either the procedure date or the
        /// create date, depending on UseProcedureDate.
        /// </summary>
        public DateTime Date { get; set; }

        #endregion
    }

    /// <summary>
    /// Contains Provider / Patient row data for a report.
    /// </summary>
    public class ReportPartData
    {
        public ReportPartData()
        {
        } // ReportPartData()

        #region Properties.

        /// <summary>
        /// XML serialization writes these string properties. Each one is set as a side effect of
        /// the setter on its matching decimal Value property.
        /// </summary>
        public string Bank0To30 { get; set; }

        public string Bank31To60 { get; set; }

        public string Bank61To90 { get; set; }

        public string Bank91To120 { get; set; }

        public string Bank121To150 { get; set; }

        public string Bank151To180 { get; set; }

        public string Bank181Plus { get; set; }

        public string Balance { get; set; }
        
        public string BilledToInsurance { get; set; }

        #region Old properties.

        /// <summary>
        /// The setters are protected, so only the constructors here and in subclasses can set a
        /// bank, which keeps the value and its text in step. For example, 1234.5 stores "$1,234.50"
        /// under an en-US culture.
        /// </summary>
        [XmlIgnore]
        public decimal Bank0To30Value { 
            get => _bank0To30Value;
            protected set
            {
                _bank0To30Value = value;
                Bank0To30 = value.ToString("c");
            }
        }

        [XmlIgnore]
        public decimal Bank31To60Value { 
            get => _bank31To60Value;
            protected set
            {
                _bank31To60Value = value;
                Bank31To60 = value.ToString("c");
            }
        }

        [XmlIgnore]
        public decimal Bank61To90Value { 
            get => _bank61To90Value;
            protected set
            {
                _bank61To90Value = value;
                Bank61To90 = value.ToString("c");
            }
        }

        [XmlIgnore]
        public decimal Bank91To120Value { 
            get => _bank91To120Value;
            protected set
            {
                _bank91To120Value = value;
                Bank91To120 = value.ToString("c");
            }
        }

        [XmlIgnore]
        public decimal Bank121To150Value { 
            get => _bank121To150Value;
            protected set
            {
                _bank121To150Value = value;
                Bank121To150 = value.ToString("c");
            }
        }

        [XmlIgnore]
        public decimal Bank151To180Value { 
            get => _bank151To180Value;
            protected set
            {
                _bank151To180Value = value;
                Bank151To180 = value.ToString("c");
            }
        }

        [XmlIgnore]
        public decimal Bank181PlusValue { 
            get => _bank180PlusValue;
            protected set
            {
                _bank180PlusValue = value;
                Bank181Plus = value.ToString("c");
            }
        }

        [XmlIgnore]
        public decimal BalanceValue
        {
            get => _balanceValue;
            protected set
            {
                _balanceValue = value;
                Balance = value.ToString("c");
            }
        }

        /// <summary>
        /// Unlike the banks, setting this does not update BilledToInsurance; the constructor sets
        /// that string itself.
        /// </summary>
        [XmlIgnore]
        public decimal BilledToInsuranceValue { get; protected set; }

        #endregion

        #endregion

        #region Fields.

        private decimal _bank0To30Value;

        private decimal _bank31To60Value;

        private decimal _bank61To90Value;

        private decimal _bank91To120Value;

        private decimal _bank121To150Value;

        private decimal _bank151To180Value;

        private decimal _bank180PlusValue;

        private decimal _balanceValue;

        #endregion
        
        /// <summary>
        /// Delegates with an empty payment list, which makes a zero billed amount read "NA".
        /// </summary>
        public ReportPartData(IEnumerable<Agings> agings, IEnumerable<Transaction> transactions) : this(agings, transactions, Enumerable.Empty<LastPaymentsInfo>())
        {
        } // ReportPartData(IEnumerable<Agings>, IEnumerable<Transaction>)
    
        public ReportPartData(IEnumerable<Agings> agings, IEnumerable<Transaction> transactions, IEnumerable<LastPaymentsInfo> paymentsInfo)
        {
            // Each bank is that bucket's value summed over all given agings, so an empty agings
            // set gives zero everywhere.
            Bank0To30Value = agings.Select(a => a[AgingBucket.From0To30]).Sum();
            Bank31To60Value = agings.Select(a => a[AgingBucket.From31To60]).Sum();
            Bank61To90Value = agings.Select(a => a[AgingBucket.From61To90]).Sum();
            Bank91To120Value = agings.Select(a => a[AgingBucket.From91To120]).Sum();
            Bank121To150Value = agings.Select(a => a[AgingBucket.From121To150]).Sum();
            Bank151To180Value = agings.Select(a => a[AgingBucket.From151To180]).Sum();
            Bank181PlusValue = agings.Select(a => a[AgingBucket.From181]).Sum();
            // The balance sums every value of every aging rather than adding up the seven banks
            // above.
            BalanceValue = agings.SelectMany(a => a.Values).Sum();
            // Only transactions whose IsBilledToInsurance is true add their amount.
            BilledToInsuranceValue = transactions.Where(t => t.IsBilledToInsurance).Select(t => t.Amount).Sum();

            // All is true for an empty sequence, so having no payment info counts as having no
            // insurance.
            var areAllNoInsurance = paymentsInfo.All(t => t.PatientDentalInsuranceId == 0 && t.PatientMedicalInsuranceId == 0);
            
            // NA if nothing is billed and there is no insurance; otherwise, blank for no billed.
            var noBilledValue = BilledToInsuranceValue == decimal.Zero && areAllNoInsurance ? "NA" : string.Empty;
            // Example: a billed total of 0 with any payment row carrying an insured id gives ""; 0
            // with none gives "NA"; 125.5 gives "$125.50" under an en-US culture.
            BilledToInsurance = BilledToInsuranceValue == decimal.Zero ? noBilledValue : BilledToInsuranceValue.ToString("C");
        } // ReportPartData(IEnumerable<Agings>, IEnumerable<Transaction>, IEnumerable<LastPaymentsInfo>)
    }

    /// <summary>
    /// Describes a single patient or a provider's transaction row from the report.
    /// It can have any number of Patients and Providers.
    /// </summary>
    public class TransactionData : IComparable<TransactionData>
    {
        #region Properties.

        public string Title { get; set; }

        [XmlElement("Patients")]
        public List<PatientTransactionData> Patients { get; set; }

        [XmlElement("Providers")]
        public List<ProviderTransactionData> Providers { get; set; }

        #endregion

        #region Constructor.

        public TransactionData()
        {
            // The lists start empty, so adding rows and calling FirstOrDefault in CompareTo need
            // no null checks.
            Patients = new List<PatientTransactionData>();
            Providers = new List<ProviderTransactionData>();

            Title = string.Empty;
        }

        #endregion

        #region IComparable implementation.
        
        public int CompareTo(TransactionData other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (ReferenceEquals(null, other)) return 1;

            // Rows sort by title in natural order, and equal titles fall back to comparing the
            // first patient rows.
            var compareByName = new Rallato.Common.Helpers.NaturalComparer().Compare(Title, other.Title);

            // If this row has no patients the result is -1, so it sorts first whatever the other
            // row holds.
            return compareByName == 0
                ? Patients.FirstOrDefault()?.CompareTo(other.Patients.FirstOrDefault()) ?? -1
                : compareByName;
        }

        #endregion
    }
    #endregion
}
