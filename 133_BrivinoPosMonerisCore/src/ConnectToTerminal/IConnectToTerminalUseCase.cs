/*
 * Contract for connecting to a terminal, returning a connection response.
 */
namespace Brivino.Pos.Moneris.Core.ConnectToTerminal
{
    public interface IConnectToTerminalUseCase
    {
        ConnectionResponse Execute();
    }
}
