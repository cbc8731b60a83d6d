/*
 * Forms the display row for one claim, adding patient, provider, date and transaction fields to
 * the money fields in ClaimPartialData. Raw dates, status and entry date are XmlIgnore'd, so XML
 * output carries only the *Display strings and the plain fields. CompareTo orders claims by sent
 * date, then name (ignoring case), birth date, received date and entry date.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Claims;
using System.Xml.Serialization;
namespace Report.InsuranceTransactionAnalysis.Models
{
    public class ClaimData : ClaimPartialData, IComparable<ClaimData>
    {
        #region Public Properties

        public string Name { get; set; }

        public string BirthDateDisplay { get; set; }

        /// <summary>
        /// Excluded from XML; BirthDateDisplay is a separate property and is not derived from this
        /// value here, so it must be filled on its own.
        /// </summary>
        [XmlIgnore]
        public DateTime BirthDate { get; set; }

        public bool IsActive { get; set; }

        public string SentDateDisplay { get; set; }

        [XmlIgnore]
        public DateTime SentDate { get; set; }

        public string ReceivedDateDisplay { get; set; }

        [XmlIgnore]
        public DateTime ReceivedDate { get; set; }

        public string Provider { get; set; }

        public bool IsActiveProvider { get; set; }

        public string Secondary { get; set; }

        public List<TransactionData> Transactions { get; set; }

        [XmlIgnore]
        public EClaimStatus Status { get; set; }

        [XmlIgnore]
        public DateTime EntryDate { get; set; }

        public bool IsNumber { get; set; }


        #endregion

        #region Public Methods

        /// <summary>
        /// Same sent day, same name and same birth date fall through to received date, then entry
        /// date; it returns 0 only when all five keys tie.
        /// </summary>
        public int CompareTo(ClaimData other)
        {
            if (ReferenceEquals(this, other)) return 0;
            // A null other sorts before this instance.
            if (other == null) return 1;

            var result = SentDate.CompareTo(other.SentDate);
            if (result != 0) return result;

            result = string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase);
            if (result != 0) return result;

            result = BirthDate.CompareTo(other.BirthDate);
            if (result != 0) return result;

            result = ReceivedDate.CompareTo(other.ReceivedDate);
            return result != 0 ?
                result :
                EntryDate.CompareTo(other.EntryDate);
        }

        #endregion
    }
}
