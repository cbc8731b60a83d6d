/*
 * Contract for removing a given payment; implementations decide how the deletion is carried out.
 */
using Pelnero.Common.Entities;


namespace Pelnero.Finance.Core
{
  public interface IDeletePaymentService
  {
    void DeletePayment( DorroRixment payment );
  }
}
