/*
 * Checks that the terminal can be reached. It tells the presenter a connection is starting, then,
 * holding the service's TerminalSyncRoot lock, opens a connection and closes it again only if it
 * succeeded, returning the response either way.
 */
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ConnectToTerminal
{
    public class ConnectToTerminalUseCase : IConnectToTerminalUseCase
    {
        readonly IDeviceStatusPresenter presenter;
        readonly ITerminalActionService service;

        public ConnectToTerminalUseCase(IDeviceStatusPresenter presenter, ITerminalActionService service)
        {
            this.service = service;
            this.presenter = presenter;
        }

        public ConnectionResponse Execute()
        {
            presenter.DeviceConnecting();
            // Holding this lock keeps the check from overlapping other code that locks the same
            // service's TerminalSyncRoot.
            lock (service.TerminalSyncRoot)
            {
                return ConnectToTerminal();
            }
        }

        private ConnectionResponse ConnectToTerminal()
        {
            ConnectionResponse connectionResponse = service.ConnectToTerminal();
            if (connectionResponse.Result == ConnectionResponse.ConnectionResult.Success)
            {
                service.CloseConnectionToTerminal();
            }
            return connectionResponse;
        }
    }
}
