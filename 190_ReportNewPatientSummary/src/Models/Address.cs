/*
 * Carries a patient's ZIP code, copied from a report record or left null when built empty.
 */
using Report.NewPatientSummary.Data;

namespace Report.NewPatientSummary.Models;

public class Address
{
    public Address()
    {
    }

    public Address(NewPatientSummaryPersistent record)
    {
        ZipCode = record.ZipCode;
    }
    public string ZipCode { get; set; }
}
