/*
 * Holds a display name and status text, both null until set.
 */
namespace Rallato.Updater.MiscClasses
{
    public class DownloadArgs
    {
        #region Properties

        public string Displayname { get; set; }
        public string Displaystatus { get; set; }

        #endregion Properties

        #region Constructors

        public DownloadArgs()
        { }
        #endregion Constructors
    }
}
