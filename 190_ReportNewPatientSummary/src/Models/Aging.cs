/*
 * Carries a patient's billing type byte, copied from a report record or left at zero by the empty
 * constructor.
 */
using Rallato.Common.Helpers;
using Report.NewPatientSummary.Data;
using Report.NewPatientSummary.Properties;

namespace Report.NewPatientSummary.Models;

public class Aging
{
    public Aging(NewPatientSummaryPersistent record)
    {
        BillingType = record.BillingType;
    }

    public Aging()
    {
    }

    public byte BillingType { get; set; }
}
