/*
 * Holds the tag, tooltip text and icon object for one toolbar entry, all set by the constructor;
 * the properties stay settable afterwards and raise no change notification.
 */
namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// A class which wraps toolbar information.
    /// </summary>
    internal class ToolbarItem
    {
        #region Constructor
        public ToolbarItem(string tag, string tooltip, object icon)
        {
            this.Tag = tag;
            this.Tooltip = tooltip;
            this.Icon = icon;
        }
        #endregion Constructor

        #region Public Properties
        public object Icon { get; set; }

        public string Tag { get; set; }

        public string Tooltip { get; set; }
        #endregion Public Properties
    }
}
