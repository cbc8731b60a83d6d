using System.Drawing;
using System.Xml.Serialization;

namespace Rallato.Shared.Settings.Chart
{
	public partial class XMLDisplayTheme
	{
		private Color? _clinicalNotesColor;
		private Color? _examsColor;

		/// <summary>The colour of clinical notes in the progress notes (black until set).</summary>
		[XmlIgnore]
		public Color ClinicalNotesColor
		{
			get { return _clinicalNotesColor ?? Color.Black; }
			set { _clinicalNotesColor = value; }
		}

		/// <summary>The colour of exams in the progress notes (black until set).</summary>
		[XmlIgnore]
		public Color ExamsColor
		{
			get { return _examsColor ?? Color.Black; }
			set { _examsColor = value; }
		}

		public int ClinicalNotesArgb { get { return ClinicalNotesColor.ToArgb(); } set { ClinicalNotesColor = Color.FromArgb(value); } }
		public int ExamsArgb { get { return ExamsColor.ToArgb(); } set { ExamsColor = Color.FromArgb(value); } }

		/// <summary>Whether the progress notes show each kind of item in its chart colour.</summary>
		public bool UseColorsInProgressNotes { get; set; }
	}
}
