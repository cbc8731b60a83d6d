using System;

namespace ValtaNix.Common.Interfaces
{
	/// <summary>
	/// An object that represents a Rallato Note Template object.
	/// </summary>
	public interface IRallatoNoteTemplate
	{
		/// <summary>
		/// An integer that represents a Note Template ID.
		/// </summary>
		int TemplateID { get; }
		/// <summary>
		/// A string representation of the name of the note template.
		/// </summary>
		string TemplateName { get; set; }
		/// <summary>
		/// A string representation of the text of the note template.
		/// </summary>
		string TemplateText { get; set; }
		/// <summary>
		/// Time the note template was modified.
		/// </summary>
		DateTime ModifiedTime { get; }
		/// <summary>
		/// Whether the object representing the note template is stale.
		/// </summary>
		bool IsStale { get; }

		/// <summary>
		/// Update the note template.
		/// </summary>
		/// <returns>True if the update is successful, false if not.</returns>
		bool Update();
		/// <summary>
		/// Deletes the note template.
		/// </summary>
		/// <returns>True if the delete is successful, false if not.</returns>
		bool Delete();
	}
}
