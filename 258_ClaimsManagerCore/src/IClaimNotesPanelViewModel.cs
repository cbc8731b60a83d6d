/*
 * Contract for the notes panel: claim id and validity, observable notes filled through a
 * write-only list, template text, and Clear.
 */
using ClaimsManager.Entities;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ClaimsManager.Core
{
    public interface IClaimNotesPanelViewModel
    {
        int ClaimId { get; set; }
        bool IsValid { get; }
        ObservableCollection<StatusNoteModel> Notes { get; }
        List<StatusNoteModel> NotesList { set; }
        string TemplateText { get; set; }

        void Clear();
    }
}
