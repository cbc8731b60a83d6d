/*
 * Turns the two kinds of query rows into one Referral shape. It carries the referral source's name
 * parts, type and archive state, plus the referred Patient. Rows from ReferralAnalysisPersistent
 * bring a transaction, while PatientReferralsPersistent rows give a patient with a zero-valued
 * one. ToString picks a name layout by referral type.
 */
#region Using Statements

using Rallato.Common.Referral;
using Rallato.Persist.Common;
using Report.Common.Models;
using Report.Common.Properties;
using Report.Common.ReportBase.Formatters;
using Report.ReferralAnalysis.Data;
using System;
using System.Xml.Serialization;
using Rallato.POAssist.Repository;

#endregion

namespace Report.ReferralAnalysis.Models
{
    /// <summary>
    /// Represents a referral source together with the patient it referred.
    /// </summary>
    public class Referral
    {
        #region Public Properties

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string Title { get; set; }

        public int Id { get; set; }
        public EReferralType Type { get; set; }
        public Patient Patient { get; set; }

        public bool IsArchived { get; set; }

        #endregion Public Properties

        public Referral()
        {
            Patient = new Patient();
        }

        /// <summary>
        /// isLinkedTransaction passes through Patient to Transaction and decides whether the linked
        /// or the charge transaction id and amount are kept.
        /// </summary>
        public Referral(ReferralAnalysisPersistent persistent, bool isLinkedTransaction) {
            LastName = persistent.LastName;
            FirstName = persistent.FirstName;
            MiddleName = persistent.MiddleName;
            Title = persistent.Title;
            Id = persistent.Id;
            Type = persistent.ReferralType;
            // Only the Archived status sets IsArchived; any other status leaves it false.
            IsArchived = persistent.PatientReferralStatus == Rallato.Common.Patient.EPatientStatus.Archived;
            Patient = new Patient(persistent, isLinkedTransaction);
        }

        /// <summary>
        /// Charge-transaction form, the same as passing false for the linked flag.
        /// </summary>
        public Referral(ReferralAnalysisPersistent persistent)
            : this(persistent, false) { }

        public Referral(PatientReferralsPersistent persistent)
        {
            LastName = persistent.LastName;
            FirstName = persistent.FirstName;
            MiddleName = persistent.MiddleName;
            Title = persistent.Title;
            Id = persistent.Id;
            Type = persistent.ReferralType;
            IsArchived = persistent.PatientReferralStatus == Rallato.Common.Patient.EPatientStatus.Archived;
            // This overload creates no transaction data, so Patient.Transaction keeps Id 0 and
            // Amount 0.
            Patient = new Patient(persistent);
        }


        public override string ToString()
        {
            // ByPatient and ByOther return names through NameStringFormatter. ByOther switches to
            // the shorter "T L" pattern when FirstName is null, empty or whitespace. Any type
            // outside the three listed cases throws ArgumentOutOfRangeException.
            switch (Type)
            {
                case EReferralType.ByPatient:
                    return new NameStringFormatter("L, F M").Format(FirstName, LastName, MiddleName);
                case EReferralType.ByOther:
                    return new NameStringFormatter(string.IsNullOrWhiteSpace(FirstName) ? "T L" : "T L, F M").Format(
                        FirstName, LastName, MiddleName, Title);
                case EReferralType.To:
                    // Referrals to another provider (To) have no name text here.
                    return String.Empty;
                default:
                  throw new ArgumentOutOfRangeException();
            }
        }
    }
}
