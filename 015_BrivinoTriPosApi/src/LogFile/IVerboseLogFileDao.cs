/*
 * Reads a verbose log file and gives an initial file position.
 */
namespace Brivino.TriPos.Api.LogFile {
    public interface IVerboseLogFileDao {
        long GetInitialFilePosition();
        string ReadFile();
    }
}
