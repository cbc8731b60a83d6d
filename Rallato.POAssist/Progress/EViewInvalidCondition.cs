namespace Rallato.POAssist.Progress
{
    /// <summary>
    /// How the chart shows conditions and diagnoses whose tooth was treated since (kept in the
    /// chart's layout as its number, CUST_VIEWINVALIDCON_KEY).
    /// </summary>
    public enum EViewInvalidCondition
    {
        DoNotView = 0,
        ViewWithConditions = 1,
        ViewExistingReplacement = 2,
    }
}
