/*
 * Wraps one loaded FamEditAddressRec, exposes its id and pointer count, and passes update, insert
 * and delete calls to it on a connection the caller supplies.
 */
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data
{
    public class AddressRecDao : IAddressRecDao
    {
        private FamEditAddressRec _famEditAddressRec;

        public int AddressRecId
        {
            get
            {
                return _famEditAddressRec.AddrId;
            }
            set
            {
                _famEditAddressRec.AddrId = value;
            }
        }

        public byte PtrCount
        {
            get
            {
                return _famEditAddressRec.PtrCount;
            }
            set
            {
                _famEditAddressRec.PtrCount = value;
            }
        }

        /// <summary>
        /// Must run before any property access or any Update, Insert or Delete call, because all of
        /// them use the field set here. Calling it again replaces the wrapped record.
        /// </summary>
        public void LoadAddressRec(int AddrId, IConnection con)
        {
            _famEditAddressRec = new FamEditAddressRec(AddrId, con);
        }

        public void UpdateRecord(IConnection con)
        {
            _famEditAddressRec.Update(con);
        }

        public void Insert(IConnection con)
        {
            _famEditAddressRec.Insert(con);
        }

        public void Delete(IConnection con)
        {
            _famEditAddressRec.Delete(con);
        }

        /// <summary>
        /// Static lookup on FamEditAddressRec, so it works even when no record has been loaded.
        /// </summary>
        public int NumberOfPatientsWithAddressId(int addrId, IConnection con)
        {
            return FamEditAddressRec.NumberOfPatientsWithAddressId(addrId, con);
        }
    }
}
