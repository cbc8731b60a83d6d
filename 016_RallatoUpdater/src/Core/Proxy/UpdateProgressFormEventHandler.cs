/*
 * Declares the handler signature for progress events carrying UpdateProgressFormEventArgs.
 */
namespace Rallato.Updater.Core.Proxy
{
    public delegate void UpdateProgressFormEventHandler(object sender, UpdateProgressFormEventArgs e);
}
