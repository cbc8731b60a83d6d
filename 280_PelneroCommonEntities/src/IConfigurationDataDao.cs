/*
 * Declares string settings read and written by section and key, opened from a file name and saved
 * back.
 */
namespace Pelnero.Common.Entities
{
    public interface IConfigurationDataDao
    {
        void Open(string iniFilename);
        void Save();

        string GetString(string pSection, string pKey, string pDefault);
        void WriteString(string pSection, string pKey, string value);
    }
}
