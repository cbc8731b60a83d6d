/*
 * Stores one provider's time-clock punches for one day as a persisted row of sixteen fixed
 * time/type column pairs, together with an optional text note kept in a separate notes table.
 * Callers read and edit punches through the lazily built Punches collection. Each save copies that
 * collection back into the sixteen column pairs before the base persistence call runs, so the
 * columns are a storage image of the collection. The note is loaded on demand, and the first
 * character of its stored text holds an ETimeClockNoteType marker. The range loader can fill days
 * that have no row with unsaved placeholder records, which Update only inserts once they carry
 * punches or a note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.TimeClock;

namespace Rallato.PORep.TimeClock
{
    /// <summary>
    /// A persistent record keyed by ProviderId and PunchDate, with a named filter that selects one
    /// provider's rows whose punch date lies between two bounds, both inclusive.
    /// </summary>
    [TableMapping("tcattach")]
    [DefineFilter(LOADBY_PROVID_DATERANGE, "Attach2id = ? AND Punchdate >= ? AND Punchdate <= ?", "@Attach2Id", "@StartDate", "@EndDate")]
    public class TimeClockAttachmentRecord : Persistent, IComparable<TimeClockAttachmentRecord>
    {
        /// <summary>
        /// Name of the filter declared in the attribute above; both static loaders pass it to
        /// LoadByFilter with provider id, start and end in that order.
        /// </summary>
        const string LOADBY_PROVID_DATERANGE = "LBProvIdDateRange";
        
        public TimeClockAttachmentRecord()
        {
        }

        /// <summary>
        /// Loads the existing row whose key columns match this provider id and punch date.
        /// </summary>
        public TimeClockAttachmentRecord(string providerId, DateTime punchDate)
        {
            this.Load<TimeClockAttachmentRecord>(new object[] { providerId, punchDate });
        }

        /// <summary>
        /// Set only by CreateBlankPlaceHolder; while true, Update inserts the row instead of
        /// updating it, or skips writing when there is nothing to store.
        /// </summary>
        bool _isFakePlaceHolderRecord;
        string _providerId;
        DateTime _punchDate;
        TimeSpan _time1;
        ETCPunchType _PType1;
        TimeSpan _time2;
        ETCPunchType _PType2;
        TimeSpan _time3;
        ETCPunchType _PType3;
        TimeSpan _time4;
        ETCPunchType _PType4;
        TimeSpan _time5;
        ETCPunchType _PType5;
        TimeSpan _time6;
        ETCPunchType _PType6;
        TimeSpan _time7;
        ETCPunchType _PType7;
        TimeSpan _time8;
        ETCPunchType _PType8;
        TimeSpan _time9;
        ETCPunchType _PType9;
        TimeSpan _time10;
        ETCPunchType _PType10;
        TimeSpan _time11;
        ETCPunchType _PType11;
        TimeSpan _time12;
        ETCPunchType _PType12;
        TimeSpan _time13;
        ETCPunchType _PType13;
        TimeSpan _time14;
        ETCPunchType _PType14;
        TimeSpan _time15;
        ETCPunchType _PType15;
        TimeSpan _time16;
        ETCPunchType _PType16;
        /// <summary>
        /// Null until Punches is first read; after that it is the source that every Insert and
        /// Update copies into the sixteen column pairs.
        /// </summary>
        PunchesArray _punchesArray;
        /// <summary>
        /// Null until ForceNoteLoad runs, which Note, NoteType and SetNoteText all do; Insert,
        /// Update, DataIsStale and ManuallyUpdateNote use it only if it is already loaded.
        /// </summary>
        TimeClockAttachNoteRecord _note;

        #region --Properties--

        [ColumnMapping("Attach2id")]
        [KeyColumn]
        public string ProviderId
        {
            get { return _providerId; }
            set
            {
                // Key setters flag KeyValueChanged as well as Dirty, and only when the value
                // really changes, so assigning the same key leaves the record clean.
                if (_providerId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _providerId = value;
                }
            }
        }

        [ColumnMapping("Punchdate")]
        [KeyColumn]
        public DateTime PunchDate
        {
            get { return _punchDate; }
            set
            {
                if (_punchDate != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _punchDate = value;
                }
            }
        }

        /// <summary>
        /// name written this way to show us when IT IS NOT USED!
        /// </summary>
        [ColumnMapping("Time1")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time1
        {
            // Like every TimeN and PTypeN accessor below, the setter marks the record dirty only
            // on a real change.
            get { return _time1; }
            set
            {
                if (_time1 != value)
                {
                    Dirty = true;
                    _time1 = value;
                }
            }
        }

        /// <summary>
        /// name written this way to show us when IT IS NOT USED!
        /// </summary>
        [ColumnMapping("PType1")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType1
        {
            get { return _PType1; }
            set
            {
                if (_PType1 != value)
                {
                    Dirty = true;
                    _PType1 = value;
                }
            }
        }

        /// <summary>
        /// The remaining column pairs follow the same pattern; once Punches has been built, every
        /// save overwrites them from the collection, so values assigned here directly are lost.
        /// </summary>
        [ColumnMapping("Time2")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time2
        {
            get { return _time2; }
            set
            {
                if (_time2 != value)
                {
                    Dirty = true;
                    _time2 = value;
                }
            }
        }

        [ColumnMapping("PType2")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType2
        {
            get { return _PType2; }
            set
            {
                if (_PType2 != value)
                {
                    Dirty = true;
                    _PType2 = value;
                }
            }
        }

        [ColumnMapping("Time3")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time3
        {
            get { return _time3; }
            set
            {
                if (_time3 != value)
                {
                    Dirty = true;
                    _time3 = value;
                }
            }
        }

        [ColumnMapping("PType3")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType3
        {
            get { return _PType3; }
            set
            {
                if (_PType3 != value)
                {
                    Dirty = true;
                    _PType3 = value;
                }
            }
        }

        [ColumnMapping("Time4")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time4
        {
            get { return _time4; }
            set
            {
                if (_time4 != value)
                {
                    Dirty = true;
                    _time4 = value;
                }
            }
        }

        [ColumnMapping("PType4")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType4
        {
            get { return _PType4; }
            set
            {
                if (_PType4 != value)
                {
                    Dirty = true;
                    _PType4 = value;
                }
            }
        }

        [ColumnMapping("Time5")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time5
        {
            get { return _time5; }
            set
            {
                if (_time5 != value)
                {
                    Dirty = true;
                    _time5 = value;
                }
            }
        }

        [ColumnMapping("PType5")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType5
        {
            get { return _PType5; }
            set
            {
                if (_PType5 != value)
                {
                    Dirty = true;
                    _PType5 = value;
                }
            }
        }

        [ColumnMapping("Time6")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time6
        {
            get { return _time6; }
            set
            {
                if (_time6 != value)
                {
                    Dirty = true;
                    _time6 = value;
                }
            }
        }

        [ColumnMapping("PType6")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType6
        {
            get { return _PType6; }
            set
            {
                if (_PType6 != value)
                {
                    Dirty = true;
                    _PType6 = value;
                }
            }
        }

        [ColumnMapping("Time7")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time7
        {
            get { return _time7; }
            set
            {
                if (_time7 != value)
                {
                    Dirty = true;
                    _time7 = value;
                }
            }
        }

        [ColumnMapping("PType7")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType7
        {
            get { return _PType7; }
            set
            {
                if (_PType7 != value)
                {
                    Dirty = true;
                    _PType7 = value;
                }
            }
        }

        [ColumnMapping("Time8")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time8
        {
            get { return _time8; }
            set
            {
                if (_time8 != value)
                {
                    Dirty = true;
                    _time8 = value;
                }
            }
        }

        [ColumnMapping("PType8")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType8
        {
            get { return _PType8; }
            set
            {
                if (_PType8 != value)
                {
                    Dirty = true;
                    _PType8 = value;
                }
            }
        }

        [ColumnMapping("Time9")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time9
        {
            get { return _time9; }
            set
            {
                if (_time9 != value)
                {
                    Dirty = true;
                    _time9 = value;
                }
            }
        }

        [ColumnMapping("PType9")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType9
        {
            get { return _PType9; }
            set
            {
                if (_PType9 != value)
                {
                    Dirty = true;
                    _PType9 = value;
                }
            }
        }

        [ColumnMapping("Time10")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time10
        {
            get { return _time10; }
            set
            {
                if (_time10 != value)
                {
                    Dirty = true;
                    _time10 = value;
                }
            }
        }

        [ColumnMapping("PType10")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType10
        {
            get { return _PType10; }
            set
            {
                if (_PType10 != value)
                {
                    Dirty = true;
                    _PType10 = value;
                }
            }
        }

        [ColumnMapping("Time11")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time11
        {
            get { return _time11; }
            set
            {
                if (_time11 != value)
                {
                    Dirty = true;
                    _time11 = value;
                }
            }
        }

        [ColumnMapping("PType11")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType11
        {
            get { return _PType11; }
            set
            {
                if (_PType11 != value)
                {
                    Dirty = true;
                    _PType11 = value;
                }
            }
        }

        [ColumnMapping("Time12")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time12
        {
            get { return _time12; }
            set
            {
                if (_time12 != value)
                {
                    Dirty = true;
                    _time12 = value;
                }
            }
        }

        [ColumnMapping("PType12")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType12
        {
            get { return _PType12; }
            set
            {
                if (_PType12 != value)
                {
                    Dirty = true;
                    _PType12 = value;
                }
            }
        }

        [ColumnMapping("Time13")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time13
        {
            get { return _time13; }
            set
            {
                if (_time13 != value)
                {
                    Dirty = true;
                    _time13 = value;
                }
            }
        }

        [ColumnMapping("PType13")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType13
        {
            get { return _PType13; }
            set
            {
                if (_PType13 != value)
                {
                    Dirty = true;
                    _PType13 = value;
                }
            }
        }

        [ColumnMapping("Time14")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time14
        {
            get { return _time14; }
            set
            {
                if (_time14 != value)
                {
                    Dirty = true;
                    _time14 = value;
                }
            }
        }

        [ColumnMapping("PType14")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType14
        {
            get { return _PType14; }
            set
            {
                if (_PType14 != value)
                {
                    Dirty = true;
                    _PType14 = value;
                }
            }
        }

        [ColumnMapping("Time15")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time15
        {
            get { return _time15; }
            set
            {
                if (_time15 != value)
                {
                    Dirty = true;
                    _time15 = value;
                }
            }
        }

        [ColumnMapping("PType15")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType15
        {
            get { return _PType15; }
            set
            {
                if (_PType15 != value)
                {
                    Dirty = true;
                    _PType15 = value;
                }
            }
        }

        [ColumnMapping("Time16")]
        public TimeSpan USE_PUNCHES_INSTEAD_Time16
        {
            get { return _time16; }
            set
            {
                if (_time16 != value)
                {
                    Dirty = true;
                    _time16 = value;
                }
                
            }
        }

        [ColumnMapping("PType16")]
        public ETCPunchType USE_PUNCHES_INSTEAD_PType16
        {
            get { return _PType16; }
            set
            {
                if (_PType16 != value)
                {
                    Dirty = true;
                    _PType16 = value;
                }
                
            }
        }
        #endregion

        #region Database-related methodology

        /// <summary>
        /// Writes the punches into the columns, inserts the row, and inserts the note only if one
        /// is loaded and has text; the note's key is derived from this record's key, so it must be
        /// set after the row keys are final.
        /// </summary>
        public override bool Insert(IConnection con = null)
        {
            ApplyArrayPriorToUpdate();
            if (base.Insert(con))
            {
                // An unloaded note or one with empty stored text produces no notes row.
                if(_note != null && !string.IsNullOrEmpty(_note.Text))
                {
                    _note.NoteId = ProviderId.ConvertProviderIdToInt();
                    _note.Date = PunchDate;
                    
                    _note.Insert(con);
                }
                // The note's own Insert result is ignored, so true here means only that the main
                // row was inserted.
                return true;
            }

            return false;
        }

        public override bool Delete(IConnection con = null)
        {
            // The main row is deleted first; the note is removed only if that succeeds.
            if (base.Delete(con))
            {
                // Reading Note loads the note from the database if it was not loaded yet, and it
                // is empty when the stored text is only a type marker, so such a note row is left
                // in place.
                if (!string.IsNullOrEmpty(Note))
                {
                    _note.Delete(con);
                }
                return true;
            }

            return false;
        }

        public override bool Update(IConnection con = null)
        {
            // A placeholder has no database row yet, so updating it means inserting it.
            if (_isFakePlaceHolderRecord)
            {
                // Note excludes the marker character, so a placeholder whose note holds only a
                // marker with no punches counts as empty here.
                if (Note.Length > 0 || Punches.Count > 0)
                {
                    // Insert applies the punches again; this earlier call only repeats the same
                    // copy.
                    ApplyArrayPriorToUpdate();
                    if (Insert(con))
                    {
                        // After a successful insert the record behaves as a normal row, and later
                        // saves go through base.Update.
                        _isFakePlaceHolderRecord = false;
                        return true;
                    }
                }
                else
                {
                    // An empty placeholder reports success without writing, so days with no data
                    // never get rows.
                    return true;
                }
            }
            else
            {
                // The columns must be refreshed from Punches before base.Update reads them.
                ApplyArrayPriorToUpdate();
                if (base.Update(con))
                {
                    if(_note != null)
                    {
                        // A NoteId of 0 is taken to mean the note has no key yet, so it gets this
                        // record's keys and is inserted rather than updated.
                        if (_note.NoteId.Equals(0)) //if we have a note then we need to add because we had a blank Place Holder
                        {
                            _note.NoteId = ProviderId.ConvertProviderIdToInt();
                            _note.Date = PunchDate;
                            //we should never save a place holder to the DB because then we could loose track of the notes
                            _note.Insert(con);
                        }
                        else
                        {
                            _note.Update(con);
                        }
                    }
                    // As in Insert, the note's own save result does not affect the value returned.
                    return true;
                }                
            }

            return false;
        }

        public bool DataIsStale
        {
            get
            {
                // True when the main row is stale, or when a note has already been loaded and that
                // note is stale; this check never loads the note.
                var a = base.DataIsStale;
                if (!a)
                {
                    a = _note != null && _note.DataIsStale;
                }
                return a;
            }
        }
        #endregion

        #region Note Related Area

        /// <summary>
        /// Returns the note body without its leading type marker, or an empty string when there is
        /// no stored text; reading it loads the note on first use.
        /// </summary>
        public string Note
        {
            get
            {
                ForceNoteLoad();

                if (string.IsNullOrEmpty(_note.Text))
                {
                    return string.Empty;
                }
                else
                {
                    // Text is "marker + body", so dropping the first character leaves the body; a
                    // marker-only text gives an empty string.
                    return _note.Text.Substring(1);
                }
            }
        }

        /// <summary>
        /// Creates the note record by loading it with this record's key, through the given
        /// connection when one is supplied; once loaded it is never reloaded.
        /// </summary>
        void ForceNoteLoad(Connection con = null)
        {
            if (_note == null)
            {
                if (con == null)
                {
                    _note = new TimeClockAttachNoteRecord(ProviderId, PunchDate);
                }
                else
                {
                    _note = new TimeClockAttachNoteRecord(ProviderId, PunchDate, con);
                }
            }
        }

        /// <summary>
        /// Decodes the first character of the stored note text as a note type, giving Undefined for
        /// empty text or for a marker outside the four handled values.
        /// </summary>
        public ETimeClockNoteType NoteType
        {
            get
            {
                ForceNoteLoad();

                if (string.IsNullOrEmpty(_note.Text))
                {
                    return ETimeClockNoteType.Undefined;
                }

                // The character is cast to byte first, so only its low eight bits select the enum
                // value.
                var eNt = (ETimeClockNoteType)(byte)_note.Text[0];
                switch (eNt)
                {
                    case ETimeClockNoteType.UserModified:
                    case ETimeClockNoteType.UserDeleted:
                    case ETimeClockNoteType.UserAdded:
                    case ETimeClockNoteType.SystemAdded:
                        break;
                    default:
                        eNt = ETimeClockNoteType.Undefined; //they fed an int we dont know.
                        break;
                }

                return eNt;
            }
        }

        /// <summary>
        /// Rewrites the note text as a type marker followed by the new body and marks this record
        /// dirty when the stored text changes; with no explicit type, the marker is derived from
        /// the old body and the new body.
        /// </summary>
        public void SetNoteText(string newStringValue, ETimeClockNoteType eType = ETimeClockNoteType.Undefined)
        {
            ForceNoteLoad();
            var oldText = _note.Text;

            // Covers both "no note" and "unrecognised marker" together with an empty new body;
            // nothing changes and Dirty stays as it was.
            if (NoteType == ETimeClockNoteType.Undefined && string.IsNullOrEmpty(newStringValue))
            {
                return; //WHEN BOTH OLD and New NOTES are empty..simply do nothing!!!
            }

            // Replacing null with an empty string lets the comparison at the end treat a null text
            // like an empty one.
            if (string.IsNullOrEmpty(_note.Text))
            {
                _note.Text = string.Empty;
            }

            // An explicit type always wins, even with an empty body; for example, SystemAdded with
            // "abc" stores the SystemAdded marker followed by "abc".
            if (eType != ETimeClockNoteType.Undefined)
            {
                _note.Text = string.Format("{0}{1}", (char)(byte)eType, newStringValue);
            }
            else if (string.IsNullOrEmpty(newStringValue) && !string.IsNullOrEmpty(Note))
            {
                // Clearing an existing body keeps a note row holding only the UserDeleted marker,
                // so Note then reads empty while NoteType reports UserDeleted.
                _note.Text = string.Format("{0}", (char)(byte)ETimeClockNoteType.UserDeleted);
            }
            else if (string.IsNullOrEmpty(Note) && !string.IsNullOrEmpty(newStringValue))
            {
                // A body where there was none gets the UserAdded marker.
                _note.Text = string.Format("{0}{1}", (char)(byte)ETimeClockNoteType.UserAdded, newStringValue);
            }
            else if (string.IsNullOrEmpty(Note) && string.IsNullOrEmpty(newStringValue))
            {
                // Reached when the old marker was a known type but its body was empty, for example
                // after a deletion, and the new body is also empty; the text becomes the Undefined
                // marker alone.
                _note.Text = string.Format("{0}{1}", (char)(byte)ETimeClockNoteType.Undefined, newStringValue);
            }
            else
            {
                // Old and new bodies both non-empty; for example, old body "abc" with new "abcd"
                // stores the UserModified marker followed by "abcd", and even an unchanged body is
                // restamped UserModified.
                _note.Text = string.Format("{0}{1}", (char)(byte)ETimeClockNoteType.UserModified, newStringValue);
            }

            // The note's own Text setter has already marked the note dirty; this also flags the
            // parent record so its save path runs.
            if (oldText != _note.Text)
            {
                Dirty = true;
            }
        }

        /// <summary>
        /// Saves only the note without its own connection, using the same insert-or-update rule as
        /// Update: NoteId 0 means insert under this record's keys.
        /// </summary>
        public bool ManuallyUpdateNote()//the plain Update() did not work b/c it does not trigger a commit!!
        {
            if (_note != null)
            {
                if (_note.NoteId.Equals(0)) //if we have a note then we need to add because we had a blank Place Holder
                {
                    _note.NoteId = ProviderId.ConvertProviderIdToInt();
                    _note.Date = PunchDate;
                    return _note.Insert();
                }
                else
                {
                    return _note.Update();
                }
            }

            // With no loaded note there is nothing to save, which counts as success.
            return true;
        }
        #endregion


        #region Array Type Stuff
        /// <summary>
        /// never alter the collection items directly, only through Punches.Add()!!!
        /// </summary>
        public PunchesArray Punches
        {
            // Built once from the current column values, one entry per column pair, added from
            // pair 16 down to pair 1; later column assignments do not reach an existing
            // collection.
            get
            {
                if (_punchesArray == null)
                {
                    _punchesArray = new PunchesArray();
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time16, USE_PUNCHES_INSTEAD_PType16));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time15, USE_PUNCHES_INSTEAD_PType15));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time14, USE_PUNCHES_INSTEAD_PType14));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time13, USE_PUNCHES_INSTEAD_PType13));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time12, USE_PUNCHES_INSTEAD_PType12));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time11, USE_PUNCHES_INSTEAD_PType11));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time10, USE_PUNCHES_INSTEAD_PType10));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time9, USE_PUNCHES_INSTEAD_PType9));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time8, USE_PUNCHES_INSTEAD_PType8));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time7, USE_PUNCHES_INSTEAD_PType7));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time6, USE_PUNCHES_INSTEAD_PType6));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time5, USE_PUNCHES_INSTEAD_PType5));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time4, USE_PUNCHES_INSTEAD_PType4));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time3, USE_PUNCHES_INSTEAD_PType3));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time2, USE_PUNCHES_INSTEAD_PType2));
                    _punchesArray.Add(new PunchTimeTypeTuple(USE_PUNCHES_INSTEAD_Time1, USE_PUNCHES_INSTEAD_PType1));
                }
                return _punchesArray;
            }
        }
        /// <summary>
        /// this will copy the array to the data members
        /// </summary>
        void ApplyArrayPriorToUpdate()
        {
            // Copies each entry at index i to column pair i + 1, from the highest index down, so
            // the column data mirrors the collection's own index order; when there are more than
            // sixteen entries, every index from 15 up falls through to pair 16 and index 15 is the
            // one left there.
            int max = Punches.TotalCount;
            while (max-- > 0)
            {
                ApplyArrayItemToDataRecord(_punchesArray[max], max);
            }

            // Clears the pairs after the last entry. With TotalCount 3, max starts at 2 and is
            // incremented before each write, so indices 3 to 15 (pairs 4 to 16) get a zero time
            // and the default type; with TotalCount 16 nothing is cleared, and with 0 all sixteen
            // pairs are cleared.
            max = _punchesArray.TotalCount - 1; //reinit our max ... 
            while (max++ < 15)//we can dump N times b/c we lazily fill capacity with "used" items without worrying about knowing where it was to the "most useful or effecient way" ...so fill up the other places ...
            {
                ApplyArrayItemToDataRecord(new PunchTimeTypeTuple(TimeSpan.Zero, default(ETCPunchType)), max);
            }
        }

        /// <summary>
        /// Maps a zero-based index to a column pair: 0 is Time1/PType1 and 14 is Time15/PType15.
        /// </summary>
        void ApplyArrayItemToDataRecord(PunchTimeTypeTuple info, int index)
        {
            switch (index)
            {
                case 0:
                    USE_PUNCHES_INSTEAD_Time1 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType1 = info.PType;
                    break;
                case 1:
                    USE_PUNCHES_INSTEAD_Time2 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType2 = info.PType;
                    break;
                case 2:
                    USE_PUNCHES_INSTEAD_Time3 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType3 = info.PType;
                    break;
                case 3:
                    USE_PUNCHES_INSTEAD_Time4 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType4 = info.PType;
                    break;
                case 4:
                    USE_PUNCHES_INSTEAD_Time5 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType5 = info.PType;
                    break;
                case 5:
                    USE_PUNCHES_INSTEAD_Time6 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType6 = info.PType;
                    break;

                case 6:
                    USE_PUNCHES_INSTEAD_Time7 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType7 = info.PType;
                    break;
                case 7:
                    USE_PUNCHES_INSTEAD_Time8 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType8 = info.PType;
                    break;
                case 8:
                    USE_PUNCHES_INSTEAD_Time9 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType9 = info.PType;
                    break;
                case 9:
                    USE_PUNCHES_INSTEAD_Time10 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType10 = info.PType;
                    break;
                case 10:
                    USE_PUNCHES_INSTEAD_Time11 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType11 = info.PType;
                    break;
                case 11:
                    USE_PUNCHES_INSTEAD_Time12 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType12 = info.PType;
                    break;

                case 12:
                    USE_PUNCHES_INSTEAD_Time13 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType13 = info.PType;
                    break;
                case 13:
                    USE_PUNCHES_INSTEAD_Time14 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType14 = info.PType;
                    break;
                case 14:
                    USE_PUNCHES_INSTEAD_Time15 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType15 = info.PType;
                    break;
                // Index 15, and any larger index, lands in the sixteenth pair.
                default:
                    USE_PUNCHES_INSTEAD_Time16 = info.PTime;
                    USE_PUNCHES_INSTEAD_PType16 = info.PType;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Builds an in-memory record for a day that has no stored row; it is never saved unless it
        /// later gains punches or a note.
        /// </summary>
        static TimeClockAttachmentRecord CreateBlankPlaceHolder(string ProviderId, DateTime date)
        {
            // The object initializer runs in order, so the key setters mark the record dirty first
            // and the Dirty = false that follows clears it; KeyValueChanged stays set.
            return new TimeClockAttachmentRecord()
            {
                ProviderId = ProviderId,
                PunchDate = date,
                Dirty = false,
                _isFakePlaceHolderRecord = true
            };
        }

        #region Load methodology

        /// <summary>
        /// Returns only the stored rows for the provider whose punch date lies within the inclusive
        /// range, with no placeholders, in the order LoadByFilter returns them.
        /// </summary>
        public static EntityCollection<TimeClockAttachmentRecord> LoadForProviderByTimeRange(string ProviderId, DateTime startRange, DateTime endRange)
        {
            return EntityCollection<TimeClockAttachmentRecord>.LoadByFilter(LOADBY_PROVID_DATERANGE, ProviderId, startRange, endRange);
        }

        ///NOTE: ..... THIS FUNCTION IS DIFFERENT BECAUSE WE DONT BOTHER SAVING THE "PLACE HOLDER" RECORDS .... THIS WOULD CREATE TOO MANY BLANK RECORDS IN THE DB
        public static EntityCollection<TimeClockAttachmentRecord> LoadForProviderByTimeRangeInsertBlanksForMissingDates(string providerId, DateTime startRange, DateTime endRange, bool forceNoteLoad = false)
        {
            // Returns one record per calendar day in the range: the stored rows plus a placeholder
            // for each day without one, sorted by CompareTo.
            var rtn = EntityCollection<TimeClockAttachmentRecord>.EmptyCollection();
            // The load and the optional note loads share this single connection, which is disposed
            // before any placeholder is created.
            using (var con = Manager.GetNewConnection())//yes... we want a big connection and we wish to copy from it ...
            {
                rtn.AddRange(EntityCollection<TimeClockAttachmentRecord>.LoadByFilter(con, LOADBY_PROVID_DATERANGE, providerId, startRange, endRange));
                if (forceNoteLoad)
                {
                    // Only the stored rows have their notes loaded here; a placeholder's note is
                    // loaded later, without this connection, on first access.
                    rtn.ForEach(a => a.ForceNoteLoad(con));
                }
            }

            #region --INSERT BLANKS--
            // Walks whole days from the start date to the end date inclusive. For example, a range
            // from Monday 14:00 to Wednesday 09:00 with a stored row only on Tuesday adds
            // placeholders for Monday and Wednesday. The filter, by contrast, compares the raw
            // range values, so a Monday row stored at midnight would be outside that range and
            // Monday would get a placeholder.
            for (var date = startRange.Date; date <= endRange.Date; date = date.AddDays(1))
            {
                // A day counts as covered when any loaded record's punch date falls on that date,
                // whatever its time of day.
                if (!rtn.Any(a => a.PunchDate.Date == date))
                {
                    rtn.Add(CreateBlankPlaceHolder(providerId, date));
                }
            }
            #endregion

            // Sorting uses CompareTo below, so records end up newest date first.
            rtn.Sort();
            return rtn;
        }
        #endregion

        #region Comparable
        /// <summary>
        /// Compares the other record to this one, which reverses the natural order: provider ids
        /// sort descending and, within one provider, a later punch date sorts before an earlier
        /// one.
        /// </summary>
        public int CompareTo(TimeClockAttachmentRecord other)
        {
            // string.Compare without options is culture-sensitive and puts a null id before any
            // non-null id.
            var rtn = string.Compare(other.ProviderId, ProviderId);
            if(rtn == 0)
            {
                rtn = DateTime.Compare(other.PunchDate, PunchDate);
            }
            return rtn;
        }
        #endregion

        //it looks like we do not load this that greatly .. the main row we think always existed.. the note is just tacked on for informational purposes
        [TableMapping("FullNotes")] 
        [ConstantColumnParameter("NoteType", (byte)ENoteKeyType.TimeClock)]
        public class TimeClockAttachNoteRecord : Persistent, ICloneable
        {
            /// <summary>
            /// The nested type maps one note in the shared notes table, where every row it reads or
            /// writes carries the TimeClock note-type constant; its key is the provider id
            /// converted to an int, plus the note date.
            /// </summary>
            public TimeClockAttachNoteRecord()
            {
            }

            /// <summary>
            /// Converts the string provider id to the int key and loads the matching note, through
            /// the given connection when one is supplied.
            /// </summary>
            public TimeClockAttachNoteRecord(string noteId, DateTime NoteDate, Connection con = null)
            {
                // Setting the text before Load means that when no row is found the text stays
                // empty instead of null.
                _text = string.Empty; //this blank initial prep... is to get us a clean note .... before filling it in with the db 
                this.Load<TimeClockAttachNoteRecord>(new object[] { noteId.ConvertProviderIdToInt(), NoteDate }, con);
            }

            /// <summary>
            /// Same as the constructor above, for callers that already hold the int key; it uses
            /// the default connection.
            /// </summary>
            public TimeClockAttachNoteRecord(int noteId, DateTime NoteDate)
            {
                _text = string.Empty;//this blank initial prep... is to get us a clean note .... before filling it in with the db 
                this.Load<TimeClockAttachNoteRecord>(new object[] { noteId, NoteDate });
            }

            #region --uprop--

            /// <summary>
            /// Key setters flag KeyValueChanged as well as Dirty, and only when the value changes.
            /// </summary>
            [ColumnMapping("NoteId")]
            [KeyColumn]
            public int NoteId
            {
                get { return _noteId; }
                set
                {
                    if (_noteId != value)
                    {
                        KeyValueChanged = true;
                        Dirty = true;
                        _noteId = value;
                    }
                }
            }

            [ColumnMapping("NoteDate")]
            [KeyColumn]
            public DateTime Date
            {
                get { return _date; }
                set
                {
                    if (_date != value)
                    {
                        KeyValueChanged = true;
                        Dirty = true;
                        _date = value;
                    }
                }
            }

            /// <summary>
            /// Holds the type marker character followed by the note body, in the format that the
            /// parent's SetNoteText writes and its NoteType reads.
            /// </summary>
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

            #endregion

            /// <summary>
            /// A value of 0 is read by the parent's Update and ManuallyUpdateNote as a note with no
            /// key yet, which makes them insert it instead of updating it.
            /// </summary>
            int _noteId;
            string _text;
            DateTime _date;

            #region ICloneable Members

            /// <summary>
            /// Copies fields directly, so no setter runs and the clone keeps the source's Dirty and
            /// KeyValueChanged flags; Date is not among the copied fields, so the clone's Date is
            /// the DateTime default.
            /// </summary>
            public object Clone()
            {
                return new TimeClockAttachNoteRecord()
                {
                    _noteId = this._noteId,
                    _text = this._text,
                    Dirty = this.Dirty,
                    KeyValueChanged = this.KeyValueChanged
                };
            }
            #endregion
        }
    }
}
