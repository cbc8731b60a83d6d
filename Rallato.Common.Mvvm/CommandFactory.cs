namespace Rallato.Common.Mvvm
{
    /// <summary>
    /// The WPF command factory under the name that ClaimsApi's view models (266) create.
    /// </summary>
    public class CommandFactory : CommandFactoryWpf
    {
    }
}
