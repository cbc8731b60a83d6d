/*
 * Runs the startup connection check off the calling thread. InitializeDorroRix starts a named
 * thread and returns at once. That thread validates the settings and, only if validation passes,
 * asks the connect use case to open and close a terminal connection. The caller gets no result,
 * and the ConnectionResponse is discarded.
 */
using System.Threading;
using Brivino.Core;
using Brivino.Pos.Core.Settings;

namespace Brivino.Pos.Moneris.Core.ConnectToTerminal
{
    public class InitializeDorroRixMonerisController : IInitializeDorroRixMonerisController
    {
        public static IFactory<IInitializeDorroRixMonerisController> Factory { get; set; }

        private readonly IValidateSettingsPropertiesUseCase validateSettingsPropertiesUseCase;
        private readonly IConnectToTerminalUseCase connectToTerminalUseCase;

        public InitializeDorroRixMonerisController(IConnectToTerminalUseCase connectToTerminalUseCase, IValidateSettingsPropertiesUseCase validateSettingsPropertiesUseCase)
        {
            this.connectToTerminalUseCase = connectToTerminalUseCase;
            this.validateSettingsPropertiesUseCase = validateSettingsPropertiesUseCase;
        }

        public void InitializeDorroRix()
        {
            const string initializePelneroThreadName = "InitializeDorroRix";
            var initializeDorroRixThread = new Thread(DoInitializeDorroRix) { Name = initializePelneroThreadName };
            initializeDorroRixThread.Start();
        }

        private void DoInitializeDorroRix()
        {
            // ValidateSettings is given null here; when it returns false, no connection is
            // attempted.
            bool isValidated = validateSettingsPropertiesUseCase.ValidateSettings(null);
            if (isValidated)
            {
                connectToTerminalUseCase.Execute();
            }
        }
    }
}
