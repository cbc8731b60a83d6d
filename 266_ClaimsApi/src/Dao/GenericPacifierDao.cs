/*
 * Each call builds a new GenericPacifier from the dialog text and label text and returns it
 * through the IGenericPacifier interface.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.Shared.Forms.Pacifiers;
using Rallato.Shared.Interfaces;

namespace ClaimsApi.Dao
{
    public class GenericPacifierDao : IGenericPacifierDao
    {
        public IGenericPacifier GetIGenericPacifier(string dlgText, string labelText)
        {
            return new GenericPacifier(dlgText, labelText);
        }
    }
}
