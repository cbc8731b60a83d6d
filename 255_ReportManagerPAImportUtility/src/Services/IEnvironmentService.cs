using System.Windows;

namespace ReportManager.PAImportUtility.Services
{
    /// <summary>
    /// Process exit, message boxes and processor count, as EnvironmentService wraps them.
    /// </summary>
    public interface IEnvironmentService
    {
        void Exit(int code);
        MessageBoxResult ShowMessage(string message, MessageBoxButton buttons, MessageBoxImage image);
        int GetProcessorCount();
    }
}
