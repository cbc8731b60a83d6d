/*
 * Declares the delete-payment entry point and its three outcomes: Error, Success and Cancel.
 */
namespace Pelnero.DorroRix.Core.DeletePayment
{
    public interface IDeletePaymentController
    {
        ProcessDeleteResult Execute(Pelnero.Common.Entities.DorroRixment payment);
    }

    public enum ProcessDeleteResult
    {
        Error,
        Success,
        Cancel
    }
}
