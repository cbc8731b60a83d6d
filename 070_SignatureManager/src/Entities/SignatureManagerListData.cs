/*
 * Defines the row object a WPF list of clinical notes binds to, with enums for the note's signing
 * state and its add/edit icon. Most settable properties raise PropertyChanged only when the value
 * actually changes. NoteEntryDate raises it on every set, and the plain auto-properties never
 * raise it. Status drives the computed button text and button visibility, so its setter also
 * announces those names, plus CheckboxIsEnabled, so bound controls re-read them. NoteText reads
 * back placeholder text for null or empty notes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace SignatureManager.Entities
{
    /// <summary>
    /// Set only through IconStatus; nothing in this class derives it from Status.
    /// </summary>
    public enum ClinicalNoteIconStatus
    {
        AddIcon,
        EditIcon
    }

    /// <summary>
    /// Signed switches the button text to View Signature; Missing hides the button; Unsigned shows
    /// Sign note.
    /// </summary>
    public enum ClinicalNoteStatus
    {
        Signed,
        Unsigned,
        Missing
    }

    public class SignatureManagerListData : INotifyPropertyChanged
    {
        /// <summary>
        /// These identity fields are plain auto-properties, so changing them after binding raises
        /// no PropertyChanged and bound views will not refresh.
        /// </summary>
        public int EntityId { get; set; }
        public int PatientId { get; set; }
        public string PatientName { get; set; }
        public bool PatientIsInactive { get; set; }
        public string ProvId { get; set; }
        public int ClinicalNoteId { get; set; }
        public string ProviderName { get; set; }
        public bool ProviderIsInactive { get; set; }
        private ClinicalNoteStatus status;
        private ClinicalNoteIconStatus _iconStatus;
        private string noteText;
        private bool isSelected;
        private bool checkboxIsEnabled;
        
        private DateTime _noteEntryDate;
        private bool displayRowDetailsView;
        private bool isFilteredOut;

        public ClinicalNoteStatus Status
        {
            get => status;
            set
            {
                // The guard stops re-assigning the same status from firing the four notifications
                // again.
                if (value != status)
                {
                    status = value;

                    OnPropertyChanged();
                    // SignOrViewButtonText and ShowSignButton have no backing field, so bound
                    // controls refresh only because their names are raised here; any new
                    // Status-dependent property needs its own line.
                    OnPropertyChanged(nameof(SignOrViewButtonText));
                    OnPropertyChanged(nameof(ShowSignButton));
                    OnPropertyChanged(nameof(CheckboxIsEnabled));
                }

                return;
            }
        }
        public ClinicalNoteIconStatus IconStatus
        {
            get => _iconStatus;
            set
            {
                if (value != _iconStatus)
                {
                    _iconStatus = value;
                    OnPropertyChanged();
                }

                return;
            }
        }

        public string NoteText
        {
            // Reads go through GetNoteText, so the getter may return placeholder text while the
            // setter still compares against the raw field.
            get => GetNoteText();
            set
            {
                // The comparison uses the raw field, so setting null when the field is already
                // null does nothing, even though the getter shows "Missing note.".
                if (value != noteText)
                {
                    noteText = value;
                    OnPropertyChanged();
                }
                return;
            }
        }

        private string GetNoteText()
        {
            // null reads as "Missing note." and "" as "Blank note."; any other string, including
            // whitespace only, is returned as stored.
            if (noteText == null)
                return "Missing note.";
            if (noteText == string.Empty)
                return "Blank note.";
            return noteText;
        }

        public string SignOrViewButtonText => GetSignOrViewButtonText();


        public Visibility ShowSignButton => GetSignOrViewButtonVisibility();

        private Visibility GetSignOrViewButtonVisibility()
        {
            // Only Missing hides the button; Hidden keeps the button's layout space, unlike
            // Collapsed.
            if (Status == ClinicalNoteStatus.Missing )
            {
                return Visibility.Hidden;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        private string GetSignOrViewButtonText()
        {
            // Unsigned and Missing both yield "Sign note", though a Missing row's button is hidden
            // anyway.
            if (Status == ClinicalNoteStatus.Signed)
            {
                return "View Signature";
            }
            else {
                return "Sign note";
            } 
        }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    OnPropertyChanged();
                }
                return;
            }
        }

        /// <summary>
        /// Stored independently: Status changes announce this property but never change its value.
        /// </summary>
        public bool CheckboxIsEnabled
        {
            get => checkboxIsEnabled;
            set
            {
                if (value != checkboxIsEnabled)
                {
                    checkboxIsEnabled = value;
                    OnPropertyChanged();
                }
                return;
            }
        }

        /// <summary>
        /// No change notification, so updates after binding are not pushed to the view.
        /// </summary>
        public DateTime AppointmentDate { get; set; }
        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged even when the assigned date
        /// equals the current one.
        /// </summary>
        public DateTime NoteEntryDate
        {
            get => _noteEntryDate;
            set
            {
                _noteEntryDate = value;
                OnPropertyChanged();
            }
        }


        public bool DisplayRowDetailsView
        {
            get => displayRowDetailsView;
            set
            {
                if (value != displayRowDetailsView)
                {
                    displayRowDetailsView = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// A plain flag with change notification; nothing in this class reads it.
        /// </summary>
        public bool IsFilteredOut
        {
            get => isFilteredOut;
            set
            {
                if (value != isFilteredOut)
                {
                    isFilteredOut = value;
                    OnPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this with no
        /// argument; the Status setter passes the computed property names explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Generic form of the hand-written setters: it compares with
        /// EqualityComparer&lt;T&gt;.Default, assigns and notifies only on a difference, and
        /// returns whether the value changed. For example, SetField(ref isSelected, true) when
        /// isSelected is already true returns false and raises no event.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) 
                return false;

            field = value;
            OnPropertyChanged(propertyName);

            return true;
        }



    }
}
