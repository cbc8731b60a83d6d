/*
 * Holds the notes panel state for one claim. Assigning NotesList refills the observable Notes
 * collection, Clear empties it, and IsValid needs a nonzero ClaimId.
 */
namespace ClaimsManager.Core
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using Entities;

	public class ClaimNotesPanelViewModel : IClaimNotesPanelViewModel
	{
		public int ClaimId { get; set; }

		public string TemplateText { get; set; }
		public ObservableCollection<StatusNoteModel> Notes { get; } = new ObservableCollection<StatusNoteModel>();

		public bool IsValid => ClaimId != 0;

		public List<StatusNoteModel> NotesList
		{
			set
			{
				Notes.Clear();
				// Notes are added newest first by NoteDate. A null value throws here, after Notes
				// has already been cleared.
				foreach (StatusNoteModel note in value.OrderByDescending(x => x.NoteDate))
					Notes.Add(note);
			}
		}

		public void Clear()
		{
			Notes.Clear();
		}
	}
}
