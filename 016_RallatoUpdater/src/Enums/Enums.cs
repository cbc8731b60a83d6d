/*
 * How a dialog closed, and which step an action list holds.
 */
namespace Rallato.Updater.Enums
{
    public enum DialogExitType
    {
        NONE,
        ABORT,
        SUCCESS,
        FAIL
    }

    public enum ActionListStates
    {
        NONE,
        DOWNLOAD,
        INSTALL
    }
}
