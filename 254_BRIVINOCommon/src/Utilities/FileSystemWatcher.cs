using System.IO;

namespace BRIVINO.Common.Utilities {
  /// <summary>
  /// Watches one file for changes (IFileSystemWatcher over System.IO.FileSystemWatcher).
  /// </summary>
  public class FileSystemWatcher : IFileSystemWatcher {
    private readonly System.IO.FileSystemWatcher watcher;

    public FileSystemWatcher(string filePath) {
      watcher = new System.IO.FileSystemWatcher(Path.GetDirectoryName(Path.GetFullPath(filePath)), Path.GetFileName(filePath));
    }

    public event FileSystemEventHandler Changed {
      add { watcher.Changed += value; }
      remove { watcher.Changed -= value; }
    }

    public bool EnableRaisingEvents {
      get { return watcher.EnableRaisingEvents; }
      set { watcher.EnableRaisingEvents = value; }
    }
  }
}
