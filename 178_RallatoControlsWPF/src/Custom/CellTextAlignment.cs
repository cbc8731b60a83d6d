namespace Rallato.Controls.WPF.Custom
{
    /// <summary>
    /// ColumnActions cell text alignment
    /// </summary>
    public enum CellTextAlignment : uint
    {
        /// <summary>
        /// Left is 0, so it is the value an unset field holds.
        /// </summary>
        Left = 0,
        Right = 1,
        Center = 2,
    }
}
