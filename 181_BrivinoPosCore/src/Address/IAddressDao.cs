/*
 * Declares a lookup of a zip code string by integer patient id.
 */
namespace Brivino.Pos.Core.Address
{
    public interface IAddressDao
    {
        string GetZipCode(int patientId);
    }
}
