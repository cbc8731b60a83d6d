/*
 * Declares a factory that builds an IGenericPacifier from dialog and label text.
 */
using Rallato.Shared.Interfaces;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IGenericPacifierDao
    {
        IGenericPacifier GetIGenericPacifier(string dlgText, string labelText);
    }
}
