/*
 * Describes one report group: its name, key, active flag, totals and the patients listed under it.
 */
using System.Collections.Generic;

namespace Report.NewPatientSummary.Models;

public class GroupData
{
    public string Name { get; set; }
    public string Key { get; set; }
    public bool IsActive { get; set; } = true;
    public TotalsData Totals { get; set; }
    public List<PatientData> Patients { get; set; } = new();
}
