using ClaimsApi.Dto.ClaimStatus;
using Rallato.Common.Claims;
using Rallato.Shared;
using Rallato.Shared.Nondb;
using Brivino.Core;
using System;

namespace ClaimsApi.Business
{
    /// <summary>
    /// This class wraps <see cref="ClaimStatusInfoDto"/> to provide
    /// functionality that can be data bound for individual claim statuses.
    /// </summary>
    public class ClaimStatusInfoViewingData : System.ComponentModel.INotifyPropertyChanged
    {
        private ClaimStatusInfoDto claimStatusInfoDto = null;

        #region INotifyPropertyChanged Members

        // Create the OnPropertyChanged method to raise the event
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged Members

        // This flag indicates whether the note is currently being edited.
        private bool isNotEditting = true;

        /// <summary>
        /// Constructor.  Use this constructor when adding a new claim note.
        /// </summary>
        public ClaimStatusInfoViewingData()
        {
            // A new note starts as a manual medical note stamped with the current time, with zero
            // ids and empty text, so every getter has a value before anything is saved.
            claimStatusInfoDto = new ClaimStatusInfoDto
            {
                NoteStatus = Rallato.Common.Claims.EClaimSentStatus.Sent,
                ClaimType = ESentClaimType.ClaimStatus,
                ClaimStatusDate = DateTime.Now,
                Note = String.Empty,
                LinkId = 0,
                Creator = String.Empty,
                NoteId = 0
            };
        }

        /// <summary>
        /// This constructor is used when adding an existing claim note to a <see cref="ClaimStatus"/>.
        /// </summary>
        /// <param name="dto"></param>
        public ClaimStatusInfoViewingData(ClaimStatusInfoDto dto)
        {
            // The dto is held as given, not copied, so property setters here change the caller's
            // object.
            claimStatusInfoDto = dto;
        }

        /// <summary>
        /// Setting this value triggers swapping out user controls in the
        /// WPF pieces.  Most are bound to this flag.
        /// </summary>
        public bool IsNotEditting
        {
            get { return isNotEditting; }
            set
            {
                isNotEditting = value;
                // Bound controls select their template through the ContentSelector property, so
                // that name is raised rather than IsNotEditting or IsEditting.
                NotifyPropertyChanged("ContentSelector");
            }
        }
        /// <summary>
        /// Inverse of <see cref="IsNotEditting"/>.
        /// </summary>
        public bool IsEditting { get { return !isNotEditting; } }

        /// <summary>
        /// Added for unit testing
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Gives date, status, creator and note, joined by commas, so tests can compare the
            // whole note as one string.
            return String.Format("{0}, {1}, {2}, {3}"
                , ClaimStatusDate.ToString()
                , NoteStatus
                , Creator
                , Note);
        }

        public int LinkId { get { return claimStatusInfoDto.LinkId; } set { claimStatusInfoDto.LinkId = value; } }
        public ClaimStatus ClaimStatus { get { return claimStatusInfoDto.ClaimStatus; } set { claimStatusInfoDto.ClaimStatus = value; } }
        public EClaimSentStatus NoteStatus { get { return claimStatusInfoDto.NoteStatus; } set { claimStatusInfoDto.NoteStatus = value; } }
        public string NoteStatusAsString { get { return claimStatusInfoDto.NoteStatusAsString; } }
        public int History { get { return claimStatusInfoDto.History; } set { claimStatusInfoDto.History = value; } }
        public int PartialPaid { get { return claimStatusInfoDto.PartialPaid; } set { claimStatusInfoDto.PartialPaid = value; } }
        public ESentClaimType ClaimType { get { return claimStatusInfoDto.ClaimType; } }

        // This DateTime is broken into date and time and exposed for data binding.
        public DateTime ClaimStatusDate { get { return claimStatusInfoDto.ClaimStatusDate; } set { claimStatusInfoDto.ClaimStatusDate = value; } }
        public string Note
        {
            get { return claimStatusInfoDto.Note; }
            set
            {
                // We only want to persist the note when it has changed.
                if (!string.Equals(claimStatusInfoDto.Note, value))
                {
                    claimStatusInfoDto.Note = value;
                    // Each change to the text is saved at once through the editor controller
                    // factory. With a NoteId of zero the note is added, and empty text removes the
                    // note.
                    ClaimStatusNoteEditorController.Factory.Make().SaveNote(NoteId, Note, LinkId);
                    NotifyPropertyChanged("Note");
                }
            }
        }
        public bool HasError { get { return claimStatusInfoDto.HasError; } }
        public string ClaimStatusTimePortion { get { return claimStatusInfoDto.ClaimStatusDate.ToShortTimeString(); } }
        public string ClaimStatusDatePortion { get { return claimStatusInfoDto.ClaimStatusDate.ToShortDateString(); } }
        public bool ShowNoteTextBox
        {
            get
            {
                // System notes show the text box only when they have text. Manual notes always
                // show it so the text can be typed.
                return !IsASystemNote || (IsASystemNote && !string.IsNullOrEmpty(Note));
            }
        }
        public string Creator { get { return claimStatusInfoDto.Creator; } set { claimStatusInfoDto.Creator = value; NotifyPropertyChanged("Creator"); } }
        public int NoteId { get { return claimStatusInfoDto.NoteId; } internal set { claimStatusInfoDto.NoteId = value; } }
        private bool IsASystemNote { get {
                // Statuses numbered 100 or lower are system notes. They are read-only and cannot
                // be edited.
                return (int)claimStatusInfoDto.NoteStatus <= 100;
        } }
        public bool CanEdit2 { get { return !IsASystemNote; } }
        public bool CanNotEdit2 { get { return IsASystemNote; } }
        public bool IsNoteReadOnly { get { return IsASystemNote; } }
    }
}
