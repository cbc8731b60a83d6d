namespace Rallato.Office.API.InactivateProvider.Models
{
    /// <summary>
    /// A procedure log row's history flag (admin.fullproclog.history): Added is the row as entered, not a
    /// history copy.
    /// </summary>
    public enum EProcedureHistoryType
    {
        Added = 0
    }
}
