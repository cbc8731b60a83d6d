/*
 * Exposes only the Changed event and EnableRaisingEvents, the same members
 * System.IO.FileSystemWatcher has.
 */
using System.IO;

namespace BRIVINO.Common.Utilities {
  public interface IFileSystemWatcher {
    event FileSystemEventHandler Changed;
    bool EnableRaisingEvents { get; set; }
  }
}
