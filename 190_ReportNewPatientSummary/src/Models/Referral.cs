using System;
using Rallato.Common.Patient;
using Rallato.Common.Referral;
using Report.Common.ReportBase.Formatters;
using Report.NewPatientSummary.Data;

namespace Report.NewPatientSummary.Models;

/// <summary>
/// A single referral source for a patient, built from the fields of the joined report record.
/// </summary>
public class Referral
{
    /// <summary>
    /// Indicates if this referral is active or not.
    /// </summary>
    public bool IsActive { get; set; } = true;

    #region Constructor

    public Referral(NewPatientSummaryPersistent record)
    {
        FirstName = record.ReferralFirstName;
        LastName = record.ReferralLastName;
        MiddleName = record.ReferralMiddleName;
        ReferralType = record.ReferralType;
        ReferralActId = record.ReferralActId;
        ReferralActDate = record.ReferralActDate;
        Title = record.ReferralTitle;
        // Only an Inactive referral status marks the referral inactive.
        IsActive = record.PatientReferralStatus != EPatientStatus.Inactive;
    }

    public Referral()
    {
    }
    #endregion

    #region Properties
    
    /// <summary>
    /// Gets or sets FirstName
    /// </summary>
    public string FirstName { get; set; }

    /// <summary>
    /// Gets or sets LastName
    /// </summary>
    public string LastName { get; set; }

    /// <summary>
    /// Gets or sets MiddleName
    /// </summary>
    public string MiddleName { get; set; }

    /// <summary>
    /// Gets or sets Title
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets ReferralType
    /// </summary>
    public EReferralType ReferralType { get; set; }

    /// <summary>
    /// Gets or sets ReferralActId
    /// </summary>
    public int ReferralActId { get; set; }

    /// <summary>
    /// Gets or sets ReferralActDate
    /// </summary>
    public DateTime ReferralActDate { get; set; }
    #endregion

    #region Public methods
    /// <summary>
    /// Referrals to another provider (To) render as an empty string; any type not listed throws.
    /// </summary>
    public override string ToString()
    {
        switch (ReferralType)
        {
            case EReferralType.ByPatient:
                return new NameStringFormatter("L, F M").Format(FirstName, LastName, MiddleName);
            case EReferralType.ByOther:
                // The format drops the first name part when it is blank, which avoids a trailing
                // comma after "Title Last".
                return new NameStringFormatter(string.IsNullOrWhiteSpace(FirstName) ? "T L" : "T L, F M").Format(FirstName, LastName, MiddleName, Title);
            case EReferralType.To:
                return string.Empty;
            default:
                // An unexpected enum value is reported here rather than being shown as a blank
                // name.
                throw new ArgumentOutOfRangeException();
        }
    }
    #endregion
}
