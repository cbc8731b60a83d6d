/*
 * Contract for a controller that sets up DorroRix for Moneris.
 */
namespace Brivino.Pos.Moneris.Core.ConnectToTerminal
{
    public interface IInitializeDorroRixMonerisController
    {
        void InitializeDorroRix();
    }
}
