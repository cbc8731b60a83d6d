namespace Rallato.Common.Reports
{
    /// <summary>
    /// Report print states for tracking. With Enhanced Reports, this needs to specify which of the views have been printed
    /// </summary>
    public enum EPrintStatus : short
    {
        /// <summary>
        /// Error is -1, so an unset zero means Undefined, not an error.
        /// </summary>
        Error = -1, 
        Undefined = 0, 
        UnPrinted, 
        Displayed, 
        Printed
    }
}
