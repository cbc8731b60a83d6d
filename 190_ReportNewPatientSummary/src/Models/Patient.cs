/*
 * Models one patient for the report. The record constructor shallow-clones the record into this
 * object, derives the active flag from the status, and then wraps the ZIP code, the next
 * appointment date and the billing type in their own small objects. ToString gives the display
 * name.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Helpers;
using Rallato.Common.Patient;
using Report.Common.ReportBase.Formatters;
using Report.NewPatientSummary.Data;
using Report.NewPatientSummary.Properties;

namespace Report.NewPatientSummary.Models;

public class Patient
{
    #region Constructors

    /// <summary>
    /// Starts every list and nested object empty, so callers can add to them without null checks.
    /// </summary>
    public Patient()
    {
        Transactions = new List<Transaction>();
        Address = new Address();
        Referrals = new List<Referral>();
        NextAppointment = new Appointment();
        Aging = new Aging();
        Recalls = new List<Recall>();
    }

    public Patient(NewPatientSummaryPersistent record)
    {
        CloneHelper.ShallowClone(record, this);

        // Any status other than Inactive counts as active.
        IsActive = record.PatientStatus != EPatientStatus.Inactive;
        // These assignments come after the clone, so the objects built from the record replace
        // whatever those properties held before.
        Address = new Address(record);
        NextAppointment = new Appointment(record);
        Aging = new Aging(record);
    }

    #endregion

    #region Property

    public int Id { get; set; }

    public string LastName { get; set; }

    public string FirstName { get; set; }

    public string MiddleName { get; set; }

    public string Provider { get; set; }

    public DateTime BirthDate { get; set; }

    public DateTime FirstVisitDate { get; set; }

    public DateTime LastVisitDate { get; set; }

    public int PrimaryInsuranceId { get; set; }

    public int SecondaryInsuranceId { get; set; }

    public int PrimaryMedicalInsuranceId { get; set; }

    public int SecondaryMedicalInsuranceId { get; set; }

    public bool IsActive { get; set; }
    
    public List<Transaction> Transactions { get; set; }

    public Address Address { get; set; }

    public List<Referral> Referrals { get; set; }

    public Appointment NextAppointment { get; set; }

    public Aging Aging { get; set; }

    public List<Recall> Recalls { get; set; } 

    #endregion

    #region Public overrides

    public override string ToString()
    {
        // The L, F M pattern puts the last name first, then the first and middle names.
        return new NameStringFormatter("L, F M").Format(FirstName, LastName, MiddleName);
    }

    #endregion
}
