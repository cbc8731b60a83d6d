/*
 * Lists groups for updates, with Description text that matches each name except In Progress, which
 * adds a space.
 */
using System.ComponentModel;

namespace Rallato.Updater.Core.Proxy
{
    public enum EUpdateGroup
    {
        [Description("Available")]
        Available,
        [Description("Suspended")]
        Suspended,
        [Description("Installed")]
        Installed,
        [Description("In Progress")]
        InProgress,
        [Description("Mandatory")]
        Mandatory,
        [Description("Hotfix")]
        Hotfix
    }
}
