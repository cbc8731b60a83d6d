using System.Drawing;
using Rallato.XMLEngine;

namespace Rallato.Shared.Settings.Chart
{
	public partial class XMLDisplayTheme
	{
		/// <summary>The colour of clinical notes in the progress notes (black until set).</summary>
		[XMLSingleNode("ClinicalNotesColor")] public Color ClinicalNotesColor { get; set; } = Color.Black;

		/// <summary>The colour of exams in the progress notes (black until set).</summary>
		[XMLSingleNode("ExamsColor")] public Color ExamsColor { get; set; } = Color.Black;

		/// <summary>Whether the progress notes show each kind of item in its chart colour.</summary>
		[XMLSingleNode("UseColorsInProgressNotes")] public bool UseColorsInProgressNotes { get; set; }
	}
}
