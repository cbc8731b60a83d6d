/*
 * Holds one patient row as it is written into the report's XML. Names, the referral, continuing
 * care, the provider, the ZIP code, age, insurance, visit dates, billing type and next appointment
 * are all kept as ready-to-show strings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Report.NewPatientSummary.Models;

[Serializable]
public class PatientData
{
    public int Id { get; set; }

    /// <summary>
    /// This is the displayed name which may be customized
    /// </summary>
    public string PatientName { get; set; }

    public bool IsPatientActive { get; set; }
    public string ReferredBy { get; set; }
    /// <summary>
    /// XmlSerializer writes no element for this list when it is null.
    /// </summary>
    public List<string> ContinuingCare { get; set; }
    public string Provider { get; set; }
    public string Zip { get; set; }
    public string Age { get; set; }
    public string Insurance { get; set; }

    /// <summary>
    /// Each payment is a pair. XmlIgnore keeps the decimal amount out of the XML, so only the
    /// matching Display string reaches the serialized report. Whoever fills this row must set both
    /// members of each pair.
    /// </summary>
    [XmlIgnore]
    public decimal TreatmentPaymentAmount { get; set; }
    public string TreatmentPaymentDisplay { get; set; }
    [XmlIgnore]
    public decimal CompletedPaymentAmount { get; set; }
    public string CompletedPaymentDisplay { get; set; }
    [XmlIgnore]
    public decimal PatientPaymentAmount { get; set; }
    public string PatientPaymentDisplay { get; set; }
    [XmlIgnore]
    public decimal InsurancePaymentAmount { get; set; }
    public string InsurancePaymentDisplay { get; set; }
    [XmlIgnore]
    public decimal TotalPaymentAmount { get; set; }
    public string TotalPaymentDisplay { get; set; }
    
    public string FirstVisitDate { get; set; }
    public string LastVisitDate { get; set; }

    public string BillingType { get; set; }
    public string NextAppointment { get; set; }

    public bool IsSingleReferred { get; set; } 
}
