/*
 * Appends debug lines to a fixed text file. Through Conditional("DEBUG"), calls vanish from builds
 * that lack the DEBUG symbol.
 */
using System.Diagnostics;
using System.IO;

namespace Rallato.Snapshot.Server
{
  public static class SnapshotDebugLog
  {
    [Conditional("DEBUG")]
    public static void WriteToLogFile(string logEntry)
    {
      StreamWriter streamWriter = new StreamWriter((Stream) new FileStream("c:\\Pelnero\\debug.txt", FileMode.Append));
      streamWriter.WriteLine(logEntry + "\r\n");
      streamWriter.Close();
    }
  }
}
