namespace Rallato.Controls
{
    /// <summary>Raised by the procedure pickers (buttons, code list) with the ADA codes the user chose to post.</summary>
    public delegate void ProcessProcedures(object sender, string[] adaCodes);
}
