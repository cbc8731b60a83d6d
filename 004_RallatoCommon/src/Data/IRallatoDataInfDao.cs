/*
 * Stores and reads integer values by string key.
 */
namespace Rallato.Common.Data
{
    public interface IRallatoDataInfDao
    {
        void SetRallatoDataInt(string key, int value);
        int GetRallatoDataInt(string key);
    }
}
