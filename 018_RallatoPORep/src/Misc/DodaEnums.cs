namespace Rallato.PORep.Misc
{
    /// <summary>A report request's yes/no option in StandardReport_DODA.Gender (the route slips, 058, ask yes).</summary>
    public enum EDodaGender
    {
        Yes = 1
    }

    /// <summary>Where a report request's output goes (StandardReport_DODA.Output_Option): to the batch.</summary>
    public enum EDodaOutputOption
    {
        Batch = 2
    }
}
