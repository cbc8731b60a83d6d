using System.Windows.Input;

namespace Report.Common.Commands
{
    /// <summary>
    /// Common Commands available for use in the base Filter views (FilterBaseView).
    /// </summary>
    public static class ReportFilterCommands
    {
        /// <summary>
        /// Saves the selected theme.
        /// </summary>
        public static readonly RoutedCommand SaveOptions = new RoutedCommand(nameof(SaveOptions), typeof(ReportFilterCommands));    //Saves the options

        /// <summary>
        /// Removes the Selected Theme.
        /// </summary>
        public static readonly RoutedCommand RemoveOptions = new RoutedCommand(nameof(RemoveOptions), typeof(ReportFilterCommands));    //Deletes the selected options.

        /// <summary>
        /// Manages user saved themes.
        /// </summary>
        public static readonly RoutedCommand ManageOptions = new RoutedCommand(nameof(ManageOptions), typeof(ReportFilterCommands));    //Manages the Themes

        /// <summary>
        /// Applies the changes to the report.
        /// </summary>
        public static readonly RoutedCommand ApplyChanges = new RoutedCommand(nameof(ApplyChanges), typeof(ReportFilterCommands));

        /// <summary>
        /// Requests the help for the report.
        /// </summary>
        public static readonly RoutedCommand Help = new RoutedCommand(nameof(Help), typeof(ReportFilterCommands));

        /// <summary>
        /// Allows finding a range in a list/collection type
        /// </summary>
        public static readonly RoutedCommand SelectRangeStart = new RoutedCommand(nameof(SelectRangeStart), typeof(ReportFilterCommands));

        /// <summary>
        /// Allows finding a range in a list/collection type
        /// </summary>
        public static readonly RoutedCommand SelectRangeEnd = new RoutedCommand(nameof(SelectRangeEnd), typeof(ReportFilterCommands));
    }
}
