/*
 * Reads an INI value into a caller-sized byte buffer, and writes one, per file.
 */
namespace TallaZa.Interfaces
{
    public interface INativeApiHelper
    {
        int GetIniValue(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File);

        int WriteIniValue(string Section, string Key, string Value, string File);
    }
}
