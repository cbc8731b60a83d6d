/*
 * Compares appointment audit records field by field and keeps one boolean flag per field (reason,
 * provider, staff, status, schedule flag, type, length, operatory, date, time, lab case, notes),
 * readable through the properties. One Compare overload checks two history records and sets each
 * flag when the values differ. The other checks a history record against a saved appointment
 * record and sets each flag when the values match. Both overloads return true if any flag is set.
 * The flags always describe the most recent Compare call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace Rallato.PORep
{
    public class ApptHistDiff : IComparer<ApptHistDiff>
    {
        #region Constants

        /// <summary>
        /// Note kind passed to FullNotesRecord, together with the parent appointment id, when the
        /// saved-record comparison fetches note text.
        /// </summary>
        private const Int32 NOTE_APPT = 2;

        #endregion

        #region Private members

        /// <summary>
        /// Each flag stays false from construction until a Compare call runs; every later call
        /// overwrites all of them, except _type in the saved-record path when the type number is
        /// not 0 to 3.
        /// </summary>
        private bool _description;

        private bool _provider;

        private bool _staff;

        private bool _status;

        private bool _schedule;

        private bool _type;

        private bool _length;

        private bool _op;

        private bool _date;

        private bool _time;

        private bool _labCase;

        private bool _notes;
        #endregion

        #region Constructor

        public ApptHistDiff()
        {
        }

        #endregion

        #region Public members

        /// <summary>
        /// Read these only after a Compare call. After the history-record overload, true means the
        /// field changed; after the saved-record overload, true means it matched.
        /// </summary>
        public bool Description
        {
            get { return _description; }
        }

        public bool Prov
        {
            get { return _provider; }
        }

        public bool Staff
        {
            get { return _staff; }
        }

        public bool Status
        {
            get { return _status; }
        }

        public bool Schedule
        {
            get { return _schedule; }
        }

        public bool Type
        {
            get { return _type; }
        }

        public bool Length
        {
            get { return _length; }
        }

        public bool Op
        {
            get { return _op; }
        }

        public bool Date
        {
            get { return _date; }
        }

        public bool Time
        {
            get { return _time; }
        }

        public bool LabCase
        {
            get { return _labCase; }
        }

        public bool Notes
        {
            get { return _notes; }
        }

        #endregion

        #region last record and current record compare

        /// <summary>
        /// Sets every flag to true where the two history records differ and returns true if at
        /// least one differs. Differences in letter case count as changes because ordinal
        /// comparison is used.
        /// </summary>
        public bool Compare(ref ApptHistRecord x, ref ApptHistRecord y)
        {

            _description = (string.CompareOrdinal(x.Apptreason,
                                                  y.Apptreason) != 0);


            _provider = (string.CompareOrdinal(x.Provid, y.Provid) != 0);

            _staff = (string.CompareOrdinal(x.Staffid, y.Staffid) != 0);

            _op = (string.CompareOrdinal(x.Opid, y.Opid) != 0);

            CompareStatusAndType(x, y);

            CompareLengthDateAndTime(x, y);

            _labCase = (x.Labcaseappt.CompareTo(y.Labcaseappt) != 0);

            _notes = CompareNotes(x.Note, y.Note);

            // The record has changed if any one of the twelve difference flags is set.
            if (!(_description ||
                _provider ||
                _staff ||
                _status ||
                _schedule ||
                _type ||
                _length ||
                _op ||
                _date ||
                _time ||
                _labCase ||
                _notes))
            {
                return false;
            }
            else { return true; }
        }

        private void CompareLengthDateAndTime(ApptHistRecord x,
           ApptHistRecord y)
        {
            _length = (x.Apptlen.CompareTo(y.Apptlen) != 0);

            // Only the short date strings are compared, so two values on the same day with
            // different clock times give no date difference; the clock time is checked through the
            // hour and minute fields.
            _date = (string.CompareOrdinal(x.Apptdate.ToShortDateString(),
                y.Apptdate.ToShortDateString()) != 0);

            // A time difference is flagged if either the hour or the minute differs, for example
            // 9:30 against 9:45.
            _time = !(x.Timehr.CompareTo(y.Timehr) == 0
                      && x.Timemin.CompareTo(y.Timemin) == 0);
        }

        private void CompareStatusAndType(ApptHistRecord x,
           ApptHistRecord y)
        {
            if (x.Status == string.Empty && y.Status == "<none>")
            {
                _status = false;
            }
            else if (x.Status == "<none>" && y.Status == string.Empty)
            {
                _status = false;
            }
            else
            {
                _status = (string.CompareOrdinal(x.Status, y.Status) != 0);
            }

            _schedule = x.Schedflag.CompareTo(y.Schedflag) != 0;

            if (x.Appttype == string.Empty && y.Appttype == "<none>")
            {
                _type = false;
                return;
            }
            if (x.Appttype == "<none>" && y.Appttype == string.Empty)
            {
                _type = false;
                return;
            }
            _type = (string.CompareOrdinal(x.Appttype, y.Appttype) != 0);
        }

        /// <summary>
        /// Returns true when the notes differ. Null and an empty string are treated alike, and only
        /// the first 4000 characters of a longer note are compared.
        /// </summary>
        private bool CompareNotes(string xNote,
            string yNote)
        {
            bool retVal = false;

            if (xNote == null && yNote == null)
            {
                retVal = false;
            }
            else if (xNote == null)
            {
                // A null note against an empty note gives no difference; against any text it gives
                // a difference.
                retVal = yNote.Length == 0 ? false : true;
            }
            else if (yNote == null)
            {
                retVal = xNote.Length == 0 ? false : true;
            }
            else
            {
                // For example, two 4500-character notes that share their first 4000 characters and
                // differ only after that count as equal.
                if (xNote.Length < 4000 && yNote.Length < 4000)
                {
                    retVal = (string.CompareOrdinal(xNote, yNote) != 0);
                }
                else if (xNote.Length >= 4000 && yNote.Length < 4000)
                {
                    retVal = (string.CompareOrdinal(
                                            xNote.Substring(0, 4000),
                                            yNote) != 0);
                }
                else if (xNote.Length < 4000 && yNote.Length >= 4000)
                {
                    retVal = (string.CompareOrdinal(xNote,
                        yNote.Substring(0, 4000)) != 0);
                }
                else if (xNote.Length >= 4000 && yNote.Length >= 4000)
                {
                    retVal = (string.CompareOrdinal(
                                            xNote.Substring(0, 4000),
                                            yNote.Substring(0, 4000)) != 0);
                }
            }

            return retVal;
        }
        #endregion

        #region last record and save record compare

        /// <summary>
        /// Sets each flag to true where the history record matches the saved appointment and
        /// returns true if any one field matches.
        /// </summary>
        public bool Compare(ApptHistRecord x,
            ApptRecord y)
        {
            SetupCompareMembers(x, y);

            if (!(_description ||
                _provider ||
                _staff ||
                _status ||
                _schedule ||
                _type ||
                _length ||
                _op ||
                _date ||
                _time ||
                _labCase ||
                _notes))
            {
                return false;
            }
            return true;
        }

        private void SetupCompareMembers(ApptHistRecord x, ApptRecord y)
        {
            // Here the flags record matches, so each uses == 0 rather than != 0.
            _description = (string.CompareOrdinal(x.Apptreason,
                                                  y.AppointReason) == 0);


            _provider = (string.CompareOrdinal(x.Provid, y.ProviderId) == 0);

            _staff = (string.CompareOrdinal(x.Staffid, y.StaffId) == 0);

            _status = (x.Status.CompareTo(y.Status) == 0);

            _schedule = x.Schedflag.CompareTo(y.ApptFlag) == 0;

            // The saved record holds the type as a number, which is turned into the text stored in
            // the history record before comparing.
            SetupShceduleCompare(x, y);

            _length = x.Apptlen.CompareTo(y.ApptLen) == 0;

            _op = (string.CompareOrdinal(x.Opid, y.OpId) == 0);

            // The full DateTime values are compared here, so the time of day counts, unlike the
            // short date strings used in the history-record path.
            _date = (x.Apptdate.CompareTo(y.ApptDate) == 0);

            _time = (x.Timehr.CompareTo(y.TimeHr_USETIME) == 0
                      && x.Timemin.CompareTo(y.TimeMin_USETIME) == 0);

            // Set only when neither record is marked as a lab case appointment.
            _labCase = !(x.Labcaseappt || y.LabCaseAppt);

            // The note text for the saved appointment comes from a FullNotesRecord built from the
            // note kind and the history record's parent appointment id.
            FullNotesRecord notesRecord =
                                new FullNotesRecord(NOTE_APPT,
                                                    x.Parentapptid);

            _notes = (string.CompareOrdinal(x.Note,
                notesRecord.Notetext) == 0);
        }

        /// <summary>
        /// compares the schedule type to what is listed in the type
        /// history audit table
        /// Schedule type numbers are as follows
        /// 0 = General appointment
        /// 1 = High Productive appointment
        /// 2 = Medium Productive appointment
        /// 3 = Low Productive appointment
        /// </summary>
        /// <param name="x">
        /// current appointment history audit record
        /// </param>
        /// <param name="y">
        /// current saved appointment record
        /// </param>
        private void SetupShceduleCompare(ApptHistRecord x,
            ApptRecord y)
        {
            // No default case: for a type number other than 0 to 3, _type keeps whatever value the
            // previous Compare call left.
            switch (y.ApptType)
            {
                case 0:
                    {
                        _type = (string.CompareOrdinal(x.Appttype, "General") == 0);
                        break;
                    }
                case 1:
                    {
                        _type = (string.CompareOrdinal(x.Appttype,
                            "High Production") == 0);
                        break;
                    }
                case 2:
                    {
                        _type = (string.CompareOrdinal(x.Appttype,
                            "Medium Production") == 0);
                        break;
                    }
                case 3:
                    {
                        _type = (string.CompareOrdinal(x.Appttype,
                            "Low Production") == 0);
                        break;
                    }
            }
        }
        #endregion

        #region IComparer<ApptHistDiff> Members

        /// <summary>
        /// The IComparer member always throws NotSupportedException, so passing this class to a
        /// sort or any other comparer-based call fails.
        /// </summary>
        public int Compare(ApptHistDiff x, ApptHistDiff y)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
