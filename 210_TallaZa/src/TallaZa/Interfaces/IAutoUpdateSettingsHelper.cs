/*
 * Reads and sets separate enabled switches for minor and major automatic updates; each setter
 * returns a bool.
 */
namespace TallaZa.Interfaces
{
    public interface IAutoUpdateSettingsHelper
    {
        bool IsMinorUpdatesEnabled();

        bool IsMajorUpdatesEnabled();

        bool SetMinorUpdatesEnabled(bool isEnabled);

        bool SetMajorUpdatesEnabled(bool isEnabled);
    }
}
