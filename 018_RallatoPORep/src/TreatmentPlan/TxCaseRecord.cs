/*
 * Maps a patient's treatment case row in TxCase and carries two companion rows stored in the
 * FullNotes table: a case note under note type 55 and a presenter items XML text under note type
 * 59, both keyed by the case id. The Note and PresentationItemsXML properties load those
 * companions lazily on first use. The overridden Insert, Update and Delete write the case row
 * first and then bring the companions in line with it. Insert and Update leave a companion alone
 * if it was never touched, but Delete loads it and removes it. Static finders return all of a
 * patient's cases or only its default one.
 */
using System;
using Rallato.Persist;
using Rallato.Common;
using Rallato.Common.TxPresenter;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.PORep.Misc;

namespace Rallato.PORep.TreatmentPlan
{
    [TableMapping("TxCase")]
    [DefineFilter("CaseByPatientId", "PatId =  ?", "@PatId")]
    [DefineFilter("DefaultCaseByPatientId", "PatId =  ? AND IsDefault = 1", "@PatId")]
    public class TxCaseRecord : Persistent
    {
        public const short TXCASE_DESCRIPT_LEN = 50;
        public const string SELBY_PATID = "CaseByPatientId";
        public const string SELDEFAULTBY_PATID = "DefaultCaseByPatientId";

        #region Ctors and ~Dtor

        /// <summary>
        /// Returns the fields to new-case values. The create date comes from ServerTime.Now, while
        /// the finance expiry date uses the local clock. Dirty and KeyValueChanged are not set, and
        /// any note or presenter record already loaded stays in place.
        /// </summary>
        public void Reset()
        {
            _txCaseId = 0;
            _patientId = 0;
            _priority = 0;
            _status = 0;
            _description = System.String.Empty;
            _createDate = ServerTime.Now;
            _financeDescId = 0;
            _financeExpDate = System.DateTime.Now;
            _position = 0;
            _isDefault = false;
        }
        public TxCaseRecord()
        {
        }

        /// <summary>
        /// Loads the case by its key. The note and presenter rows are not read here; they are read
        /// on the first access to Note or PresentationItemsXML.
        /// </summary>
        public TxCaseRecord(int txCaseId)
        {
            Load<TxCaseRecord>(txCaseId);
        }

        #endregion

        #region Database Persist Related
        [AutoNumber]
        [ColumnMapping("txcaseid")]
        public int TxCaseId
        {
          get {return _txCaseId;}
          set
          {
            // Only a change to the key raises KeyValueChanged.
            if(_txCaseId != value)
            {
                KeyValueChanged = true;
                Dirty = true;
                _txCaseId = value;
            }
          }
        }
        private int _txCaseId;

        [ColumnMapping("patid")]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    Dirty = true;
                    _patientId = value;
                }
            }
        }
        private int _patientId;

        [ColumnMapping("priority")]
        public ECasePriority Priority
        {
            get { return _priority; }
            set
            {
                if (_priority != value)
                {
                    Dirty = true;
                    _priority = value;
                }
            }
        }
        private ECasePriority _priority;

        [ColumnMapping("Status")]
        public ECaseStatus Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    Dirty = true;
                    _status = value;
                }
            }
        }
        private ECaseStatus _status;

        [ColumnMapping("descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }
        private string _description;

        [ColumnMapping("createdate")]
        public DateTime CreateDate
        {
            get { return _createDate; }
            set
            {
                if (_createDate != value)
                {
                    Dirty = true;
                    _createDate = value;
                }
            }
        }
        private DateTime _createDate;

        [ColumnMapping("financedescriptid")]
        public byte FinanceDescId
        {
            get { return _financeDescId; }
            set
            {
                if (_financeDescId != value)
                {
                    Dirty = true;
                    _financeDescId = value;
                }
            }
        }
        private byte _financeDescId;

        [ColumnMapping("FinanceExpDate")]
        public DateTime FinanceExpDate
        {
            get { return _financeExpDate; }
            set
            {
                if (_financeExpDate != value)
                {
                    Dirty = true;
                    _financeExpDate = value;
                }
            }
        }
        private DateTime _financeExpDate;

        [ColumnMapping("txcaseindex")]
        public short Position
        {
            get { return _position; }
            set
            {
                if (_position != value)
                {
                    Dirty = true;
                    _position = value;
                }
            }
        }
        private short _position;

        [ColumnMapping("IsDefault")]
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                if (value != _isDefault)
                {
                    Dirty = true;
                    _isDefault = value;
                }
            }
        }
        private bool _isDefault;

        #endregion

        #region Default Case Note
        /// <summary>
        /// Reads the TxPlanner option DEFCASENOTEID, with 0 as the fallback. When the option names
        /// a template whose loaded NoteID is non-zero, the template's text is returned; otherwise
        /// the result is an empty string.
        /// </summary>
        public string GetDefaultCaseNote()
        {
            var str = string.Empty;
            var defCaseNoteID = OptionsRecord.GetOptionsValue("TxPlanner", "DEFCASENOTEID", 0);
            if (defCaseNoteID != 0)
            {
                var ntr = new NotesTxTemplateRecord(defCaseNoteID);
                if(ntr.NoteID != 0)
                {
                    str = ntr.Text;
                }
            }
            return str;
        }
        #endregion
        #region NotesTxCase ColumnMaping

        /// <summary>
        /// A case note is a FullNotes row pinned to NoteType 55 whose NoteId key holds the owning
        /// TxCaseId.
        /// </summary>
        [TableMapping("FullNotes"),
        ConstantColumnParameter("NoteType", (byte)55)]
        public class NotesTxCaseRecord : Persistent
        {

            #region Ctors and ~Dtor

            public NotesTxCaseRecord()
            {
            }

            public NotesTxCaseRecord(int noteID)
            {
                Load<NotesTxCaseRecord>(noteID);
            }

            #endregion

            #region Database Persist Related
            [ColumnMapping("NoteId"),
      KeyColumn()]
            public int NoteId
            {
                get { return _noteID; }
                set
                {
                    if (_noteID != value)
                    {
                        KeyValueChanged = true;
                        Dirty = true;
                        _noteID = value;
                    }
                }
            }
            private int _noteID;

            [ColumnMapping("NoteText")]
            public string Text
            {
                get { return _text; }
                set
                {
                    if (_text != value)
                    {
                        Dirty = true;
                        _text = value;
                    }
                }
            }
            private string _text;

            #endregion
        }
        #endregion

        #region TxCasePresenterItemsRecord ColumnMaping
        /// <summary>
        /// Uses the same FullNotes table with NoteType 59. The key column NoteId is exposed as
        /// TxCaseId and NoteText as XMLText, so the presenter XML is stored as a note row keyed by
        /// the case id.
        /// </summary>
        [TableMapping("FullNotes"),
        ConstantColumnParameter("NoteType", (byte)59)]
        public class TxCasePresenterItemsRecord : Persistent
        {
            #region Ctors and ~Dtor

            public TxCasePresenterItemsRecord()
            {
            }

            public TxCasePresenterItemsRecord(int txCaseId)
            {
                Load<TxCasePresenterItemsRecord>(txCaseId);
            }

            #endregion

            #region Database Persist Related
            [ColumnMapping("NoteId"),
      KeyColumn()]
            public int TxCaseId
            {
                get { return _txCaseId; }
                set
                {
                    if (_txCaseId != value)
                    {
                        KeyValueChanged = true;
                        Dirty = true;
                        _txCaseId = value;
                    }
                }
            }
            private int _txCaseId;


            [ColumnMapping("NoteText")]
            public string XMLText
            {
                get { return _xMLText; }
                set
                {
                    if (_xMLText != value)
                    {
                        Dirty = true;
                        _xMLText = value;
                    }
                }
            }
            private string _xMLText;

            #endregion
        }
        #endregion
        #region TxCasePresenterItemsRecord Property
        private TxCasePresenterItemsRecord _presentationItemsRecord;

        /// <summary>
        /// The record is created on the first read or write by loading it with the current
        /// _txCaseId, so an access before the case has a key loads with id 0.
        /// </summary>
        public string PresentationItemsXML
        {
            get
            {
                if (_presentationItemsRecord == null)
                {
                    _presentationItemsRecord = new TxCasePresenterItemsRecord(_txCaseId);
                }
                return _presentationItemsRecord.XMLText;
            }
            set
            {
                if (_presentationItemsRecord == null)
                {
                    _presentationItemsRecord = new TxCasePresenterItemsRecord(_txCaseId);
                }
                // A changed value also marks the case dirty, because the XML lives in a separate
                // row that Update writes only when this record exists.
                if (_presentationItemsRecord.XMLText != value)
                {
                    _presentationItemsRecord.XMLText = value;
                    Dirty = true;
                }
            }
        }
        #endregion
        #region Notes Property
        private NotesTxCaseRecord _noteRecord;

        /// <summary>
        /// A note record is reloaded whenever none is cached or its Text is null, so a case with no
        /// stored note text is reloaded on every read.
        /// </summary>
        public string Note
        {
            get
            {
                var returnString = string.Empty;

                if (_noteRecord == null || _noteRecord.Text == null)
                {
                    _noteRecord = new NotesTxCaseRecord(_txCaseId);
                    // With no stored note text, the getter falls back to the template text from
                    // GetDefaultCaseNote. That default is only returned and never copied into
                    // _noteRecord, so saving the case does not store it.
                    if(_noteRecord.Text == null) 
                    {
                        returnString = GetDefaultCaseNote();
                    }
                }
                if (_noteRecord != null)
                {
                    // If the fallback is empty, or a cached record already had text, the record's
                    // own Text is returned. For example, when no default note is configured, the
                    // stored Text is what comes back.
                    if(returnString.Length == 0)
                    {
                        returnString = _noteRecord.Text;
                    }
                }
                return returnString;
            }
            set
            {
                if (_noteRecord == null)
                {
                    _noteRecord = new NotesTxCaseRecord(_txCaseId);
                }
                // Marks the note record and the case dirty. The case's Update then pushes the note
                // row out through UpdateNote.
                if (_noteRecord.Text != value)
                {
                    _noteRecord.Text = value;
                    Dirty = true;
                }
            }
        }
        /// <summary>
        /// Deletes the case row first and touches the companions only if that succeeds. Companions
        /// not yet loaded are loaded by the case id, and a non-zero key is taken to mean a stored
        /// row exists. The result is true once the case row is gone, whatever the companion deletes
        /// return.
        /// </summary>
        public override bool Delete(IConnection con)
        {
            if (base.Delete(con))
            {
                if (_noteRecord == null)
                {
                    _noteRecord = new NotesTxCaseRecord(_txCaseId);
                }
                if (_noteRecord.NoteId != 0)
                {
                    _noteRecord.Delete(con);
                }

                if (_presentationItemsRecord == null)
                {
                    _presentationItemsRecord = new TxCasePresenterItemsRecord(_txCaseId);
                }
                if (_presentationItemsRecord.TxCaseId != 0)
                {
                    _presentationItemsRecord.Delete(con);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Companion rows are synced only if their record was created through Note or
        /// PresentationItemsXML. A case whose note was never read or set leaves its note row as it
        /// is.
        /// </summary>
        public override bool Update(IConnection con = null)
        {
            if (base.Update(con))
            {
                if (_noteRecord != null)
                {
                    UpdateNote(con);
                }
                if (_presentationItemsRecord != null)
                {
                    UpdatePresentationItemsRecord(con);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the presenter row in step with XMLText. A stored row (non-zero key) is deleted
        /// when the text is null or empty and updated otherwise. With no stored row, non-empty text
        /// is inserted under this case's id.
        /// </summary>
        private void UpdatePresentationItemsRecord(IConnection con)
        {
            if (_presentationItemsRecord.TxCaseId != 0)
            {
                if (_presentationItemsRecord.XMLText == null || _presentationItemsRecord.XMLText.Length == 0)
                {
                    _presentationItemsRecord.Delete(con);
                }
                else
                {
                    _presentationItemsRecord.Update(con);
                }
            }
            else if (_presentationItemsRecord.XMLText != null && _presentationItemsRecord.XMLText.Length != 0)
            {
                _presentationItemsRecord.TxCaseId = TxCaseId;
                if (!_presentationItemsRecord.Insert(con))
                {
                    // Clearing the key after a failed insert returns the record to the
                    // no-stored-row state, so the next Update attempts the insert again rather
                    // than an update.
                    _presentationItemsRecord.TxCaseId = 0;
                }
            }
        }

        /// <summary>
        /// Applies the same three-way rule to the note. Empty text on a stored note deletes it,
        /// text on a stored note updates it, and text with no stored note inserts it with NoteId
        /// set to TxCaseId.
        /// </summary>
        private void UpdateNote(IConnection con)
        {
            if (_noteRecord.NoteId != 0)
            {
                if (_noteRecord.Text == null || _noteRecord.Text.Length == 0)
                {
                    _noteRecord.Delete(con);
                }
                else
                {
                    _noteRecord.Update(con);
                }
            }
            else if (_noteRecord.Text != null && _noteRecord.Text.Length != 0)
            {
                _noteRecord.NoteId = TxCaseId;
                if (!_noteRecord.Insert(con))
                {
                    _noteRecord.NoteId = 0;
                }
            }
        }

        /// <summary>
        /// The companions take TxCaseId as their key, so they are inserted only after the case row
        /// succeeds; untouched or empty companions are skipped. Unlike UpdateNote, a failed
        /// companion insert here keeps the key it was given.
        /// </summary>
        public override bool Insert(IConnection con = null)
        {
            if (base.Insert(con))
            {
                if (_noteRecord != null && _noteRecord.Text != null && _noteRecord.Text.Length != 0)
                {
                    _noteRecord.NoteId = TxCaseId;
                    _noteRecord.Insert(con);
                }
                if (_presentationItemsRecord != null && _presentationItemsRecord.XMLText != null &&
                    _presentationItemsRecord.XMLText.Length != 0)
                {
                    _presentationItemsRecord.TxCaseId = TxCaseId;
                    _presentationItemsRecord.Insert(con);
                }
                return true;
            }
            return false;
        }
        #endregion
        #region Finds

        public static EntityCollection<TxCaseRecord> LoadByPatientId(int patientId)
        {
            // Passes a null connection to the overload below.
            return LoadByPatientId(null, patientId);
        }

        public static EntityCollection<TxCaseRecord> LoadByPatientId(Connection con, int patientId)
        {
            return EntityCollection<TxCaseRecord>.LoadByFilter(con, SELBY_PATID, patientId);
        }
        /// <summary>
        /// Uses the DefaultCaseByPatientId filter, which adds IsDefault = 1 to the patient match,
        /// and still returns a collection rather than a single record.
        /// </summary>
        public static EntityCollection<TxCaseRecord> LoadDefaultCase(Connection con, int patientId)
        {
            return EntityCollection<TxCaseRecord>.LoadByFilter(con, SELDEFAULTBY_PATID, patientId);
        }
        #endregion
    }
}
