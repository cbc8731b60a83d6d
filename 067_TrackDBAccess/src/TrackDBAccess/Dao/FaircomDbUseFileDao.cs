/*
 * Reads a whole log file into one string, throwing FileNotFoundException when the file is absent,
 * and deletes the file after processing.
 */
using TrackDBAccess.Interfaces;

namespace TrackDBAccess.Dao
{
    public class FaircomDbUseFileDao : IFaircomDbUseFileDao
    {
        public string LoadFaircomFile(string filename)
        {
            if (!System.IO.File.Exists(filename))
            {
                throw new System.IO.FileNotFoundException(filename + " does not exist");
            }

            var fileContents = System.IO.File.ReadAllText(filename);

            return fileContents;
        }

        public void PurgeFaircomFile(string filename)
        {
            // File.Delete raises no error when the file is already gone.
            System.IO.File.Delete(filename);
        }

    }
}
