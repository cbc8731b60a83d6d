/*
 * Lets a form expose one progress event to internal callers.
 */
namespace Rallato.Updater.Core.Proxy
{
    internal interface IUpdateProgressForm
    {
        event UpdateProgressFormEventHandler UpdateProgressEventFired;
    }
}
