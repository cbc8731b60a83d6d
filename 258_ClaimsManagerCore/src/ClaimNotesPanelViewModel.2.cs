using ClaimsManager.Entities;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ClaimsManager.Core
{
    /// <summary>
    /// The ClaimNotesPanelViewModel handles the view's logic.
    /// </summary>
    public class ClaimNotesPanelViewModel : IClaimNotesPanelViewModel, INotifyPropertyChanged
    {
        /// <summary>Occurs when a property is changed.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the claim id.
        /// </summary>
        /// <value>
        /// The claim id.
        /// </value>
        public int ClaimId { get; set; }
        /// <summary>
        /// Gets a value indicating whether this instance is valid. If the claim id is greater than zero then the view model is valid.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid => (ClaimId > 0);
        /// <summary>
        /// Gets the notes in an observable collection.
        /// </summary>
        /// <value>
        /// The notes.
        /// </value>
        public ObservableCollection<StatusNoteModel> Notes { get; private set; }

        /// <summary>
        /// If a valid notes list is passed in, the setter creates an observable collection of this list. Else, the list is
        /// is cleared.
        /// </summary>
        /// <value>
        /// The notes list.
        /// </value>
        public List<StatusNoteModel> NotesList
        {
            // Write-only: a null value clears the panel rather than showing an empty list.
            set
            {
                if (value != null)
                {
                    // A new collection is assigned each time and Notes raises the change, so the
                    // bound views rebind to it.
                    Notes = CollectionsHelper.ObservableCollectionFromEnumerable(value);
                    OnPropertyChanged(nameof(Notes));
                }
                else
                {
                    Clear();
                }
            }
        }

        public string TemplateText
        {
            get => templateText;
            set
            {
                templateText = value;
                OnPropertyChanged(nameof(TemplateText));
            }
        }

        private string templateText;

        /// <summary>
        /// Clears all of the properties of the instance.
        /// </summary>
        public void Clear()
        {
            // Resetting ClaimId to 0 makes IsValid false.
            ClaimId = 0;
            Notes = null;
            OnPropertyChanged(nameof(Notes));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
