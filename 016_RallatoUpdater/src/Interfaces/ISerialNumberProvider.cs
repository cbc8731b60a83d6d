/*
 * Classifies a serial number by country and type, reads it from the database or a file, and writes
 * it to AutoDl settings.
 */
namespace Rallato.Updater.Interfaces
{
    public interface ISerialNumberProvider
    {
        bool IsCanadaSerialNumber { get; }
        bool IsUSSerialNumber { get; }
        bool IsLearningSerialNumber { get; }
        bool IsValidSerialNumber { get; }

        bool UpdateAutoDLSettingsSerial { get; }

        bool TryGetSerialNumberFromDB(out string serialNumber);
        bool TryGetSerialNumberFromFile(out string serialNumber);

        void WriteSerialNumberToAutoDlSettings(string serialNumber);
    }
}
