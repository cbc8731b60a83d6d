namespace Rallato.Shared.Forms.SelectProcedureCode
{
    /// <summary>
    /// The procedure code picker as a code range box uses it (262's practice analysis): the chosen ADA code,
    /// or an empty text when the user cancels.
    /// </summary>
    public static class SelectProcedureCodeForm
    {
        public static string Launch()
        {
            return SelectProcedureCodeDialog.Show(null)?.ADACode ?? string.Empty;
        }
    }
}
