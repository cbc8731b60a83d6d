/*
 * Defines one method that displays a message and returns a bool.
 */
namespace Rallato.AccountAPI.AllocateCreditBalances.Interfaces
{
    public interface IAdjustmentsNotZeroWarning
    {
        bool DisplayMessage();
    }
}
