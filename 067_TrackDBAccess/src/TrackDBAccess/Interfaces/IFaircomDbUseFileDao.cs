/*
 * Loads a log file's text and deletes the file afterwards.
 */
namespace TrackDBAccess.Interfaces
{
    public interface IFaircomDbUseFileDao
    {
        string LoadFaircomFile(string filename);
        void PurgeFaircomFile(string filename);
    }
}
