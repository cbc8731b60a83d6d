/*
 * Declares reading the serial number from the database or a file, and writing it to
 * AutoDlSettings.
 */
namespace TallaZa.Interfaces
{
    public interface ISerialNumberHelper
    {
        bool TryGetSerialNumberFromDB(out string serialNumber);
        bool TryGetSerialNumberFromFile(out string serialNumber);
        void WriteSerialNumberToAutoDlSettings(string serialNumber);
    }
}
