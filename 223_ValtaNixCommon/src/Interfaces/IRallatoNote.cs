using System;

namespace ValtaNix.Common.Interfaces
{
	/// <summary>
	/// Note information for a patient.
	/// </summary>
	public interface IRallatoNote
	{
		/// <summary>
		/// Gets the note type. Not nullable.
		/// </summary>
		int NoteType { get; }

		/// <summary>
		/// Gets and sets the note text.
		/// </summary>
		string NoteText { get; set; }

		/// <summary>
		/// the Note last changed date, not nullable.
		/// </summary>
		DateTime Modified { get; }
	}
}
