/*
 * Identifies the updater's forms; a form implementing IHasProxyForm exposes its ID and an event of
 * the forms handler type.
 */
namespace Rallato.Updater.Core.Proxy
{
    public enum EFormIDs
    {
        CheckingUpdateProgressbar,
        PelneroUpdater,
        DownloadError,
        UpdateStatusDisplay,
        OnComplete,
        Settings
    }

    public interface IHasProxyForm
    {
        EFormIDs FormID { get; }
        event UpdateManagerFormsEventHandler FormShowDialogFired;
    }
}
