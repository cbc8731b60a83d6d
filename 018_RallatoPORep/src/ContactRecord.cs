/*
 * Represents one contact journal row of the Contact table and keeps its long text in a separate
 * note row of the FullNotes table, keyed by a fixed note type and the contact's id. The note is
 * loaded lazily the first time Data is read or written, or when the contact is deleted. Insert,
 * Update and Delete each run the base operation on the contact first and touch the note only when
 * that succeeds, passing the same connection along. The static loaders pick one of the declared
 * named filters to fetch contacts for a patient, provider, referral, or patient, date and type.
 */
using System;
using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Common.Contacts;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep
{
    /// <summary>
    /// The filter names are the constants declared in the class; the provider and referral filters
    /// also require PatId = 0, so they never return contacts that belong to a patient.
    /// </summary>
    [TableMapping("Contact")]
    [DefineFilter(PATIENT_CONTACTS_FILTER, "PatId = ?", "@PatId")]                                             // Patient Contact Filter.
    [DefineFilter(PROVIDER_CONTACTS_FILTER, "PatId = 0 AND ProvId = ?", "@ProvId")]                            // Provider Contacts Filter.
    [DefineFilter(REFERRAL_CONTACTS_FILTER, "PatId = 0 AND ReferralId = ?", "@ReferralId")]                     // Referral Contacts Filter.
    [DefineFilter(PATIENT_DATE_TYPE_FILTER, "PatId = ? AND ContactDate = ? AND ContactType = ?", "@PatId", "@ContactDate", "@ContactType")] // Returns contact record based on Patient ID, Contact Date and Contact Type
    public class ContactRecord : Persistent
    {
        private const string PATIENT_CONTACTS_FILTER  = "ByPatId";
        private const string PROVIDER_CONTACTS_FILTER = "ByProvId";
        private const string REFERRAL_CONTACTS_FILTER = "ByRefId";
        private const string PATIENT_DATE_TYPE_FILTER = "ByPatDateType";

        /// <summary>
        /// Note type stored in the first key column of each contact's FullNotes row; every note
        /// load passes it so contact notes are looked up under this type.
        /// </summary>
        private const short NOTE_CONTACT = 49;

        private int _contactId;
        private DateTime _date;
        private int _time;
        private int _patId;
        private string _providerId;
        private string _title;
        private EOfficeJournalTypes _contactType;
        private byte _provType;
        private byte _dataType;
        private int _referralId;

        /// <summary>
        /// Null until Data is touched or Delete runs; Update and Insert write a note only when this
        /// has been created.
        /// </summary>
        private NotesContactRecord _noteRecord;

        //
        // Constructor(s)
        //
        public ContactRecord()
        {
            // Required for SQL manager/explorer.
        }

        /// <summary>
        /// Loads the existing row whose contactid matches; the note text is not loaded here but on
        /// first use of Data.
        /// </summary>
        public ContactRecord(int contactId)
        {
            this.Load<ContactRecord>(contactId);
        }


        /// <remarks/>
        [ColumnMapping("contactid")] //Unique number used for internal reference
        [AutoNumber]
        public int ContactId
        {
            get { return _contactId; }
            // This is the auto-numbered key, so a change also flags KeyValueChanged besides Dirty.
            set { if (_contactId != value) { KeyValueChanged = true; Dirty = true; _contactId = value; } }
        }

        /// <remarks/>
        [ColumnMapping("ContactDate")] //Date for journal contact.  Track what was done with patient.
        public DateTime Date
        {
            get { return _date; }
            set { if (_date != value) { Dirty = true; _date = value; } }
        }

        /// <remarks/>
        [ColumnMapping("ContactTime")] //Time for journal entry
        [Obsolete("This is for datbase mapping in practice you should use the TimeOfDay properity")]
        public int Time
        {
            get { return _time; }
            set { this.SetTime(value); }
        }

        /// <summary>
        /// Shared by Time and TimeOfDay so both paths mark the record dirty only on an actual
        /// change.
        /// </summary>
        private void SetTime(int time)
        {
            if (_time != time) { Dirty = true; _time = time; }
        }

        public TimeSpan TimeOfDay
        {
           // The stored value is a count of seconds, e.g. 34200 becomes 09:30:00.
           get { return new TimeSpan(0,0, _time); }
           // Fractions of a second are dropped by the int cast, so 09:30:00.7 is stored as 34200.
           set { SetTime((int)value.TotalSeconds); }
        }

        /// <remarks/>
        [ColumnMapping("patid")] //Patient ID of patient related to contact
        public int PatId
        {
            get { return _patId; }
            set { if (_patId != value) { Dirty = true; _patId = value; } }
        }

        /// <remarks/>
        [ColumnMapping("provid")]  //Id for provider related to contact
        public string ProviderId
        {
            get { return _providerId; }
            set { if (_providerId != value) { Dirty = true; _providerId = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Title")] //Brief title of journal entry
        public string Title
        {
            get { return _title; }
            set { if (_title != value) { Dirty = true; _title = value; } }
        }

        /// <remarks/>
        public string Data //Detail on journal entry
        {
            // Creates the note record on first read, loading it by NOTE_CONTACT and the current
            // contact id; on a new contact that id is still 0 unless ContactId was set.
            get { if (_noteRecord == null) { _noteRecord = new NotesContactRecord(NOTE_CONTACT, _contactId); } return _noteRecord.Text; }
            // Setting text marks the contact itself dirty as well as the note, so a change to the
            // note alone still flags this record as changed.
            set { if (_noteRecord == null) { _noteRecord = new NotesContactRecord(NOTE_CONTACT, _contactId); } if (_noteRecord.Text != value) { Dirty = true; _noteRecord.Text = value; } }
        }

        /// <remarks/>
        [ColumnMapping("contacttype")] //Enumeration of the type of journal entry
        public EOfficeJournalTypes ContactType
        {
            get { return _contactType; }
            set { if (_contactType != value) { Dirty = true; _contactType = value; } }
        }

        /// <remarks/>
        [ColumnMapping("provtype")] //Indicates if related to a Doctor/Provider/Referral 
        public byte ProvType
        {
            get { return _provType; }
            set { if (_provType != value) { Dirty = true; _provType = value; } }
        }

        /// <remarks/>
        [ColumnMapping("datatype")] //Future expansion.
        public byte DataType
        {
            get { return _dataType; }
            set { if (_dataType != value) { Dirty = true; _dataType = value; } }
        }

        /// <remarks/>
        [ColumnMapping("refid")] //ReferralID of patient related to contact
        public int ReferralId
        {
            get { return _referralId; }
            set { if (_referralId != value) { Dirty = true; _referralId = value; } }
        }

        /// <summary>
        /// delete the object
        /// </summary>
        /// <example language="C#">
        /// if (obj.Delete())
        ///	OnDeleteSuccess();
        /// </example>
        /// <returns>true if entity is deleted, false otherwise.</returns>
        public bool Delete() { return this.Delete((IConnection)null); }

        public override bool Delete(IConnection con)
        {
            // The note is handled only after the contact row is deleted; if that fails, the note
            // is left as is and false is returned.
            if (base.Delete(con))
            {
                // Loads the note if it was never touched, so a contact deleted without reading
                // Data still loses its note.
                if (_noteRecord == null) { _noteRecord = new NotesContactRecord(NOTE_CONTACT, _contactId); }
                // A NoteId of 0 is taken to mean no stored note row, so nothing is deleted.
                if (_noteRecord.NoteId != 0) { _noteRecord.Delete(con); }
                return true;
            }
            return false;
        }

        public override bool Update()
        {
            return this.Update((IConnection)null);
        }

        public override bool Update(IConnection con)
        {
            // If the contact update fails, note changes are not written.
            if (base.Update(con))
            {
                // A note never created through Data or Delete is left untouched.
                if (_noteRecord != null) { UpdateNoteRecord(con); }
                return true;
            }
            return false;
        }

        private void UpdateNoteRecord(IConnection con)
        {
            // A nonzero NoteId means the note row already exists: text with any characters keeps
            // it via update, while null or empty text deletes the row.
            if (_noteRecord.NoteId != 0)
            {
                if (_noteRecord.Text != null && _noteRecord.Text.Length != 0) { _noteRecord.Update(con); }
                else { _noteRecord.Delete(con); }
            }
            else
            {
                // A new note row is inserted only when the text has non-whitespace characters;
                // whitespace-only text on an already stored note is still updated above.
                if (!string.IsNullOrWhiteSpace(_noteRecord.Text))
                {
                    // The note row shares the contact's id as its key; if the insert fails NoteId
                    // goes back to 0 so the next Update tries to insert again.
                    _noteRecord.NoteId = _contactId;
                    if (!_noteRecord.Insert(con)) { _noteRecord.NoteId = 0; }
                }
            }
        }

        /// <summary>
        /// Insertes a record into the database including ALL fields.
        /// </summary>
        /// <returns></returns>
        public override bool Insert(IConnection con = null)
        {
            // The note is keyed by the contact id, so it is written only after the contact row
            // itself has been inserted.
            if (base.Insert(con))
            {
                if (_noteRecord != null)
                {
                    if (!string.IsNullOrWhiteSpace(_noteRecord.Text))
                    {
                        _noteRecord.NoteId = _contactId;
                        // The result of the note insert is not checked; success is reported from
                        // the contact row alone.
                        _noteRecord.Insert(con);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps one FullNotes row keyed on both Type and NoteId; it is private and reached only
        /// through Data and the save methods.
        /// </summary>
        [TableMapping("FullNotes")]
        private class NotesContactRecord : Persistent
        {
            /// <summary>
            /// Defaults to the contact note type so even the parameterless constructor yields a
            /// contact note.
            /// </summary>
            private short _type = NOTE_CONTACT;
            private int _NoteId;
            private string _text;

            public NotesContactRecord() { }

            public NotesContactRecord(short type, int NoteId) { this.Load<NotesContactRecord>(type, NoteId); }

            [ColumnMapping("NoteType")]
            [KeyColumn]
            public short Type { get { return _type; } set { if (_type != value) { KeyValueChanged = true; Dirty = true; _type = value; } } }

            [ColumnMapping("NoteId")]
            [KeyColumn]
            public int NoteId { get { return _NoteId; } set { if (_NoteId != value) { KeyValueChanged = true; Dirty = true; _NoteId = value; } } }

            [ColumnMapping("NoteText")]
            public string Text { get { return _text; } set { if (_text != value) { Dirty = true; _text = value; } } }
        }


        public static EntityCollection<ContactRecord> LoadForEntity(DocumentAttachmentKey key)
        {
            // Chooses a named filter by entity type and passes the key's foreign key as the filter
            // parameter.
            switch (key.Type)
            {
                case EAttachmentEntityType.Patient:
                {
                    return EntityCollection<ContactRecord>.LoadByFilter(PATIENT_CONTACTS_FILTER, key.ForiegnKey);
                }
                case EAttachmentEntityType.Provider:
                {
                    // Provider contacts are filtered on ProvId, which needs the foreign key
                    // converted to a provider id first.
                    return EntityCollection<ContactRecord>.LoadByFilter(PROVIDER_CONTACTS_FILTER, key.ForiegnKey.ConvertToProviderId());
                }
                // Both referral directions use the same filter.
                case EAttachmentEntityType.ToReferral:
                case EAttachmentEntityType.ByReferral:
                {
                    return EntityCollection<ContactRecord>.LoadByFilter(REFERRAL_CONTACTS_FILTER, key.ForiegnKey);
                }
                default:
                {
                    // Any other entity type falls back to a raw SQL query for all rows with patid
                    // 0 in adminContact.
                    return EntityCollection<ContactRecord>.LoadBySqlStatement(null, "select * from adminContact where patid = 0");
                }
            }
        }
      
        /// <summary>
        /// Returns a Journal Entry for Patient, Date and Type
        /// </summary>
        /// <param name="con">database connection</param>
        /// <param name="patId">Patient Id</param>
        /// <param name="date">Contact Date</param>
        /// <param name="type">Contact Type</param>
        /// <returns>Journal Entry for Patient, Date and Type</returns>
        public static EntityCollection<ContactRecord> LoadForPatDateType(IConnection con, int patId, DateTime date, EOfficeJournalTypes type)
        {         
            // The contact type enum is passed as its int value to match the filter's ContactType
            // parameter; the result may hold zero or more rows.
            return EntityCollection<ContactRecord>.LoadByFilter(con, PATIENT_DATE_TYPE_FILTER, patId, date, (int)type);

        }      
    }
}
