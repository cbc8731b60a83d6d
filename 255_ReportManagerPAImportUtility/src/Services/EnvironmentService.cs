using System;
using System.Windows;

// Added for testing purpose for mock environment to be able to exit
// while Moq of that class is not available
namespace ReportManager.PAImportUtility.Services
{
    /// <summary>
    /// Wraps process exit, message boxes and processor count behind an interface so the view models
    /// can be tested without ending the test process.
    /// </summary>
    internal class EnvironmentService : IEnvironmentService
    {
        public void Exit(int code) => Environment.Exit(code);
        public MessageBoxResult ShowMessage(string message, MessageBoxButton buttons, MessageBoxImage image) =>
            MessageBox.Show(message, "Pelnero Dental System", buttons, image);
        public int GetProcessorCount() => Environment.ProcessorCount;
    }
}
