namespace Rallato.Controls.WPF.PelneroModulesButtonBar
{
    /// <summary>
    /// Enum that specifies an orientation of a buttons
    /// </summary>
    public enum ButtonOrientation
    {
        /// <summary>
        /// Vertical button
        /// </summary>
        Vertical,

        /// <summary>
        /// Horizontal button
        /// </summary>
        Horizontal,
    }
}
