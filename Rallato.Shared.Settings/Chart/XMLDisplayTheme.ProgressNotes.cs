using System.Drawing;
using System.Xml.Serialization;
using Rallato.XMLEngine;

namespace Rallato.Shared.Settings.Chart
{
	public partial class XMLDisplayTheme
	{
		/// <summary>The colour of clinical notes in the progress notes (black until set).</summary>
		[XmlIgnore, XMLSingleNode("ClinicalNotesColor")] public Color ClinicalNotesColor { get; set; } = Color.Black;

		/// <summary>The colour of exams in the progress notes (black until set).</summary>
		[XmlIgnore, XMLSingleNode("ExamsColor")] public Color ExamsColor { get; set; } = Color.Black;

		public int ClinicalNotesArgb { get { return ClinicalNotesColor.ToArgb(); } set { ClinicalNotesColor = Color.FromArgb(value); } }
		public int ExamsArgb { get { return ExamsColor.ToArgb(); } set { ExamsColor = Color.FromArgb(value); } }

		/// <summary>Whether the progress notes show each kind of item in its chart colour.</summary>
		[XMLSingleNode("UseColorsInProgressNotes")] public bool UseColorsInProgressNotes { get; set; }
	}
}
