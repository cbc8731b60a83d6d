/*
 * Ranks updates as critical, required or optional, with display text in Description attributes.
 */
using System.ComponentModel;

namespace Rallato.Updater.Core.Proxy
{
    public enum ESeverity
    {
        [Description("Critical update")]
        Critical,
        [Description("Required update")]
        Required,
        [Description("Optional update")]
        Optional
    }
}
