namespace DBConnectionProtocol.Interfaces
{
    public interface ILaunchApplicationHelper
    {
        bool LaunchApplication(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete, bool isHiddenProcess);
        bool TryGetLaunchApplicationOutput(string commandToLaunch, string commandLineParameters, out string output, bool waitForProcessToComplete, bool isHiddenProcess);
    }
}
