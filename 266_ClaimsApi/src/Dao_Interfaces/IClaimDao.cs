/*
 * Declares a DAO that loads one claim DTO by id without taking a connection.
 */
using ClaimsApi.Interfaces;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IClaimDao
    {
        IPelneroClaimDto Load(int claimId);
    }
}
