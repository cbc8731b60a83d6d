/*
 * Declares loading the web sync options as one WebSyncOptions object.
 */
using Brivino.Pos.Core.Settings;

namespace Rallato.BridaTo.BraroTix
{
    public interface IWebSyncOptionsDao
    {
        WebSyncOptions Load();
    }
}
