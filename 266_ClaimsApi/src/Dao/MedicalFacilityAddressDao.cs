using ClaimsApi.Dao_Interfaces;
using Rallato.Persist.Common;
using Rallato.PORep.Claims;

namespace ClaimsApi.Dao
{
    /// <summary>
    /// This DAO is responsible for interacting with the Medical Facility Address Table.
    /// </summary>
    public class MedicalFacilityAddressDao : IMedicalFacilityAddressDao
    {
        /// <summary>
        /// Returns the note text of the address record with this id. The connection is optional and
        /// is passed straight to the record.
        /// </summary>
        public string Load(int id, IConnection connection = null)
        {
            return new MedicalPlaceOfServiceAddressRecord(id, connection).NoteText;
        }
    }
}
