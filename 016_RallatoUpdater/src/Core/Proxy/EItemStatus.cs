/*
 * Lists an update item's download or install state, each value tagged with a Description attribute
 * holding display text.
 */
using System.ComponentModel;

namespace Rallato.Updater.Core.Proxy
{
    public enum EItemStatus
    {
        [Description("downloaded")]
        Downloaded,
        [Description("available")]
        AvailableForDownload,
        [Description("installed")]
        AlreadyInstalled,
        [Description("Service plan required")]
        ServicesPlanRequired
    }
}
