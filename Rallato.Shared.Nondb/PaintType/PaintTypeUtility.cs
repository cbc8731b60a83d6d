using System.IO;

namespace Rallato.Shared.Nondb.PaintType
{
    /// <summary>
    /// The paint types' files that the chart engines write for a session (in the temp folder's
    /// Rallato.PaintType); an engine that closes removes them.
    /// </summary>
    public sealed class PaintTypeUtility
    {
        private static readonly PaintTypeUtility s_instance = new PaintTypeUtility();

        private PaintTypeUtility() { }

        public static PaintTypeUtility Instance
        {
            get { return s_instance; }
        }

        /// <summary>The folder of the session's paint type files.</summary>
        private string TempFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "Rallato.PaintType"); }
        }

        /// <summary>Deletes the session's paint type files; files still in use stay.</summary>
        public void RemoveTempFiles()
        {
            if (!Directory.Exists(TempFolder))
                return;
            foreach (string file in Directory.GetFiles(TempFolder))
            {
                try { File.Delete(file); }
                catch (IOException) { }
                catch (System.UnauthorizedAccessException) { }
            }
        }
    }
}
