/*
 * Holds one status note on a claim and caches display strings for its date and status. The
 * NoteDate and NoteStatus setters refresh the cached strings when the value changes, and the
 * read-only string properties return the cache.
 */
using System;
using Rallato.Common.Helpers;
using Rallato.Common;
using Rallato.Common.Claims;

namespace ClaimsManager.Entities
{
    public class StatusNoteModel
    {
        #region EntitiesProps
        /// <summary>
        /// These start empty, so reading the strings before any set gives "" rather than null.
        /// </summary>
        string _noteStatusAsString = string.Empty;
        string _noteDateString = string.Empty;
        private DateTime _noteDate;
        private EClaimSentStatus _noteStatus;
        #endregion

        #region public properties
        public DateTime NoteDate
        {
            get
            {
                return _noteDate;
            }
            set
            {
                // Assigning the current value skips the refresh, so setting an unset note to
                // default(DateTime) leaves NoteDateString empty.
                if (_noteDate != value)
                {
                    _noteDate = value;
                    // The date format is read at set time; a later change in region settings does
                    // not reformat an already stored string.
                    _noteDateString = _noteDate.ToString(RegionSpecificStringGetter.GetDateFormat());
                }
            }
        }

        public EClaimSentStatus NoteStatus
        {
            get
            {
                return this._noteStatus;
            }
            set
            {
                // Setting the enum's default value on a new note is skipped here, so
                // NoteStatusAsString stays empty in that case.
                if (_noteStatus != value)
                {
                    _noteStatus = value;
                    _noteStatusAsString = _noteStatus.StringValue();
                }
            }
        }

        public string NoteStatusAsString
        {
            get
            {
                return _noteStatusAsString;
            }
        }

        public string NoteDateString
        {
            get
            {
                return _noteDateString;
            }
        }
        public string Note { get; set; }
        #endregion
    }
}
