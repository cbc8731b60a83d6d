/*
 * Declares the handler signature for form events carrying UpdateManagerFormsEventArgs.
 */
namespace Rallato.Updater.Core.Proxy
{
    public delegate void UpdateManagerFormsEventHandler(object sender, UpdateManagerFormsEventArgs e);
}
