// Missing from the tree: the message boxes that Program and MainForm show.
namespace ClearDatabaseCorruptionWarning.Interfaces
{
    /// <summary>
    /// Message service interface
    /// </summary>
    public interface IMessageService
    {
        void ShowWarningMessage(string message);

        void ShowInformationMessage(string message);
    }
}
