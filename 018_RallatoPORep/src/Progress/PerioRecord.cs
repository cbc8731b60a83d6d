using System;

using PersistInt = Rallato.Persist;
using Rallato.Common.Mouth;
using Rallato.Common.Patient;
using Rallato.PORep.Misc;

namespace Rallato.PORep.Progress
{
    /// <summary>
    /// Record that holds a perio chart for a patient
    /// Holds overall patient case stauts and misc notes
    /// </summary>
    [PersistInt.TableMapping("PerioMouth"),
    PersistInt.DefineFilter(SELBY_PATID, "PatId = ?", "@PatId")]
    public class PerioRecord : PersistInt.Persistent
    {
        private const string SELBY_PATID = "LoadPerioRecordsForPatient";

        private int _patientId;
        private DateTime _date;
        private string _providerId;
        private byte _caseType;
        private EPatientStatus _patientStatus;
        private byte _perioStatus;
        private byte[] _notes;
        private bool _history;
        /// <summary>
        /// The note is loaded only when first needed and is saved in a separate record keyed by the
        /// same patient and date. A null value means it was never touched, so saving skips it.
        /// </summary>
        private NotesPerioRecord _noteRecord;

        /// <summary>
        /// Used when loading
        /// </summary>
        public PerioRecord()
        {
        }

        /// <summary>
        /// Used to load a specific instance
        /// </summary>
        /// <param name="patientId">Patient ID - Key1</param>
        /// <param name="date">Perio Date - Key2</param>
        public PerioRecord(int patientId, DateTime date)
        {
            Load<PerioRecord>(patientId, date);
        }

        #region Properties

        [PersistInt.ColumnMapping("PatId"), PersistInt.KeyColumn]
        public int PatientId
        {
            get { return _patientId; }

            set
            {
                if (_patientId != value)
                {
                    // Dropping the cached note makes the next access reload it under the new
                    // patient key, so a note is never kept under a stale key.
                    if (_noteRecord != null)
                        _noteRecord = null;

                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._patientId = value;

                }
            }
        }

        [PersistInt.ColumnMapping("PerioDate"), PersistInt.KeyColumn]
        public DateTime Date
        {
            get { return _date; }

            set
            {
                if (_date != value)
                {
                    // Same reason as for PatientId: the cached note belongs to the old date.
                    if (_noteRecord != null)
                        _noteRecord = null;

                    this.KeyValueChanged = true;
                    this.Dirty = true;

                    this._date = value;

                }
            }
        }

        [PersistInt.ColumnMapping("ProvId")]
        public string ProviderId
        {
            get { return _providerId; }

            set
            {
                if (_providerId != value)
                {
                    this.Dirty = true;

                    this._providerId = value;
                }
            }
        }

        [PersistInt.ColumnMapping("CaseType")]
        public byte CaseType
        {
            get { return _caseType; }

            set
            {
                if (_caseType != value)
                {
                    this.Dirty = true;

                    this._caseType = value;
                }
            }
        }

        [PersistInt.ColumnMapping("PatStatus")]
        public EPatientStatus PatientStatus
        {
            get { return _patientStatus; }

            set
            {
                if (_patientStatus != value)
                {
                    this.Dirty = true;

                    this._patientStatus = value;
                }
            }
        }

        [PersistInt.ColumnMapping("PerioStatus")]
        public byte PerioStatus
        {
            get { return _perioStatus; }

            set
            {
                if (_perioStatus != value)
                {
                    this.Dirty = true;

                    this._perioStatus = value;
                }
            }
        }

        [PersistInt.ColumnMapping("Notes")]
        public byte[] Notes
        {
            get { return _notes; }

            set
            {
                if (_notes != value)
                {
                    this.Dirty = true;

                    this._notes = value;
                }
            }
        }

        [PersistInt.ColumnMapping("History")]
        public bool History
        {
            get { return _history; }

            set
            {
                if (_history != value)
                {
                    this.Dirty = true;
                    this._history = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Deleted this exact instance of the perio.
		/// Derived from the persistant export.
        /// </summary>
        /// <param name="con">Connection used to perform the deletion</param>
        public override bool Delete(PersistInt.Common.IConnection con)
        {
            // The linked note is removed only after the main row has been deleted. If loading it
            // shows NoteId 0, there is no stored note to delete.
            if (base.Delete(con))
            {
                if (_noteRecord == null)
                {
                    _noteRecord = new NotesPerioRecord(PatientId, Date);
                }

                if (_noteRecord.NoteId != 0)
                {
                    _noteRecord.Delete(con);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates this instance
        /// </summary>
        public override bool Update()
        {
            return Update(null);
        }

        /// <summary>
		/// Updates this exact instance
		/// </summary>
		/// <param name="con">Connection to use to perform the</param>
        public override bool Update(PersistInt.Common.IConnection con)
        {
            // The note is saved only when the chart row itself saved and the note was accessed
            // through MiscNote.
            if (base.Update(con))
            {
                if (_noteRecord != null)
                {
                    UpdateNote(con);
                }

                return true;
            }

            return false;
        }

        private void UpdateNote(PersistInt.Common.IConnection con)
        {
            // A nonzero NoteId means the note already exists in storage. Text that has been
            // cleared to empty or null deletes it rather than storing a blank note.
            if (_noteRecord.NoteId != 0)
            {
                // note id not 0, but it may still be an invalid note on this item
                if (_noteRecord.Text != null && _noteRecord.Text.Length != 0)
                {
                    // string contains something, so its a valid string, just update
                    _noteRecord.Update(con);
                }
                else
                {
                    // invalid string, delete instance
                    _noteRecord.Delete(con);
                }

            }
            else
            {
                HandleNoExistingNote(con);
            }
        }

        private void HandleNoExistingNote(PersistInt.Common.IConnection con)
        {
            // An empty note is never inserted. The note's key is copied from this record just
            // before the insert.
            if (_noteRecord.Text != null && _noteRecord.Text.Length != 0)
            {
                // NoteId holds the patient ID, so the note matches its chart on patient and date.
                _noteRecord.NoteId = PatientId;
                _noteRecord.Date = Date;

                // new note, since note id is 0. Insert 
                if (!_noteRecord.Insert(con))
                    _noteRecord.NoteId = 0;

            }

        }


        /// <summary>
        /// Inserts this instance
        /// </summary>
        public override bool Insert()
        {
            return Insert(null);
        }

        /// <summary>
		/// Insert something published by the persistant class.
        /// handles the saving of the note as well
        /// </summary>
        /// <param name="con">Connection to use ro perform operation</param>
        public override bool Insert(PersistInt.Common.IConnection con)
        {
            // The note is inserted only after the main row inserts, using that row's current key.
            // Any result from the note insert is ignored here.
            if (base.Insert(con))
            {
                if (_noteRecord != null)
                {
                    // only save if not null text
                    if (_noteRecord.Text != null && _noteRecord.Text.Length != 0)
                    {
                        _noteRecord.NoteId = PatientId;
                        _noteRecord.Date = Date;

                        _noteRecord.Insert(con);
                    }

                }

                return true;
            }
            return false;

        }

        #region Methods : EXTRA NOTE CRAP

        /// <summary>
        /// The speical slot for specific misc note usage
        /// same as the normal	NOTE slot. (or prognote one)
        /// </summary>
        public string MiscNote
        {
            // The first read or write loads the note for the current key. After that, writes stay
            // in memory until Update or Insert runs.
            get
            {

                if (_noteRecord == null)
                {
                    _noteRecord = new NotesPerioRecord(PatientId, Date);
                }

                return _noteRecord.Text;
            }

            set
            {
                if (_noteRecord == null)
                {
                    _noteRecord = new NotesPerioRecord(PatientId, Date);
                }

                _noteRecord.Text = value;
            }
        }
        #endregion

        #region Load By Filter Methods

        public static PersistInt.EntityCollection<PerioRecord> LoadAllForPatient(PersistInt.Core.Connection con, int patientId)
        {
            return PersistInt.EntityCollection<PerioRecord>.LoadByFilter(con, SELBY_PATID, patientId);
        }


        #endregion
    }
}
