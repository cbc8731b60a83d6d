/*
 * Carries a display name and status text for one download.
 */
namespace Rallato.Updater.MiscClasses
{
    public class DownloadArgs
    {
        public string Displayname { get; set; }

        public string Displaystatus { get; set; }
    }
}
