using System.Linq;
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.POAssist.eDexEntities
{
    /// <summary>
    /// A link from a patient (or, with patient id 0, a whole family through its guarantor) to an eDex
    /// contact (admin.EntityLink): emergency contact, primary care physician, pharmacy
    /// (Linktype: Rallato.Common.EntityLinkType).
    /// </summary>
    [TableMapping("EntityLink")]
    public class EntityLinkRecord : Persistent
    {
        private int _entityLinkId;
        private byte _linktype;
        private int _entityid;
        private int _patientid;
        private int _guarId;
        private string _relationship = string.Empty;
        private eDexContact _record;

        public EntityLinkRecord()
        {
        }

        /// <summary>A copy of orig (same row) for the patient patId.</summary>
        public EntityLinkRecord(EntityLinkRecord orig, int patId)
        {
            _entityLinkId = orig.EntityLinkId;
            _linktype = orig.Linktype;
            _entityid = orig.Entityid;
            _guarId = orig.GuarId;
            _relationship = orig.Relationship;
            _record = orig._record;
            _patientid = patId;
        }

        [ColumnMapping("Entitylinkid"), AutoNumber]
        public int EntityLinkId { get => _entityLinkId; set { if (_entityLinkId != value) { _entityLinkId = value; KeyValueChanged = true; Dirty = true; } } }

        [ColumnMapping("Linktype")]
        public byte Linktype { get => _linktype; set { if (_linktype != value) { _linktype = value; Dirty = true; } } }

        [ColumnMapping("Entityid")]
        public int Entityid { get => _entityid; set { if (_entityid != value) { _entityid = value; _record = null; Dirty = true; } } }

        [ColumnMapping("Patientid")]
        public int Patientid { get => _patientid; set { if (_patientid != value) { _patientid = value; Dirty = true; } } }

        [ColumnMapping("Guarid")]
        public int GuarId { get => _guarId; set { if (_guarId != value) { _guarId = value; Dirty = true; } } }

        [ColumnMapping("Relationship")]
        public string Relationship { get => _relationship; set { if (_relationship != value) { _relationship = value; Dirty = true; } } }

        /// <summary>The linked contact (read on first use); setting it points the link at that contact.</summary>
        public eDexContact Record
        {
            get
            {
                if (_record == null && _entityid != 0)
                {
                    var contact = new eDexContact(_entityid);
                    _record = contact.ContactID == 0 ? null : contact;
                }
                return _record;
            }
            set
            {
                _record = value;
                int id = value?.ContactID ?? 0;
                if (_entityid != id) { _entityid = id; Dirty = true; }
            }
        }

        public string FullName => Record?.Name ?? string.Empty;

        public string MobilePhone => Record?.CellNum?.Number ?? string.Empty;

        public string WorkPhone => Record?.WorkNum?.Number ?? string.Empty;

        public string Fax => Record?.FaxNum?.Number ?? string.Empty;

        public string Location => Record?.LocationNote ?? string.Empty;

        /// <summary>The patient's link of that type; null when there is none.</summary>
        public static EntityLinkRecord GetContactForPatientid(IConnection con, int patientId, int linkType)
        {
            return Load(con, "patientid = ? AND linktype = ?", patientId, linkType).FirstOrDefault();
        }

        /// <summary>Every link of that type to the contact, for any patient.</summary>
        public static EntityCollection<EntityLinkRecord> GetContactsByEntityIdAndType(IConnection con, int contactId, int linkType)
        {
            return Load(con, "entityid = ? AND linktype = ?", contactId, linkType);
        }

        /// <summary>The family's emergency contacts: its family-level links and the links of its patients.</summary>
        public static EntityCollection<EntityLinkRecord> GetEmergencyContactsForPatientByFamily(IConnection con, int patientId, int guarId)
        {
            return Load(con, "guarid = ? AND linktype IN (?, ?)", guarId, (int)EntityLinkType.EmergencyContact, (int)EntityLinkType.PlaceHolder);
        }

        /// <summary>The family's link of that type to the contact; null when there is none.</summary>
        public static EntityLinkRecord GetBaseContactForLink(IConnection con, int contactId, int linkType, int guarId)
        {
            return Load(con, "entityid = ? AND linktype = ? AND guarid = ?", contactId, linkType, guarId).FirstOrDefault();
        }

        /// <summary>
        /// A patient who moves from the family oldGuarId to newGuarId takes their contact links
        /// (emergency contact, physician, pharmacy) along; each emergency contact is also put on
        /// the new family's list (a family link, patient id 0) when it is not there yet. The old
        /// family keeps its own list.
        /// </summary>
        public static void CopyContactToNewFamily(int patId, int oldGuarId, int newGuarId, IConnection con)
        {
            foreach (EntityLinkRecord link in Load(con, "patientid = ? AND guarid = ? AND linktype IN (?, ?, ?)", patId, oldGuarId,
                (int)EntityLinkType.EmergencyContact, (int)EntityLinkType.PhysicianContact, (int)EntityLinkType.Pharmacy))
            {
                if (link.Linktype == (byte)EntityLinkType.EmergencyContact &&
                    GetBaseContactForLink(con, link.Entityid, (int)EntityLinkType.PlaceHolder, newGuarId) == null)
                {
                    new EntityLinkRecord { Linktype = (byte)EntityLinkType.PlaceHolder, Entityid = link.Entityid, GuarId = newGuarId }.Insert(con);
                }
                link.GuarId = newGuarId;
                link.Update(con);
            }
        }

        private static EntityCollection<EntityLinkRecord> Load(IConnection con, string where, params object[] values)
        {
            return EntityCollection<EntityLinkRecord>.LoadBySqlStatement(con, "SELECT * FROM admin.EntityLink WHERE " + where + " ORDER BY entitylinkid", values);
        }
    }
}
