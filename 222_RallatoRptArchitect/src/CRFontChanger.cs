/*
 * Replaces the fonts of field and text objects in a Crystal Reports report, including those inside
 * subreports, with fonts read from application settings. Launch builds an instance, whose
 * constructor loads up to six fonts from the keys Font0 to Font5, and then walks each section's
 * report objects. GetNewFont maps each existing font to a replacement by its point size and
 * boldness. Each object's height and width are written back after ApplyFont, so its box keeps its
 * size. An exception during the walk makes Launch return false, and changes already applied stay
 * in place.
 */
using System;
using System.Drawing;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

using Rallato.Shared.Nondb;

namespace Rallato.RptArchitect
{
	public class CRFontChanger
	{
		/// <summary>
		/// Set by ChangeSubReport to the subreport it opens, then read by that method's own section
		/// loop.
		/// </summary>
		ReportDocument		_subReportDoc = null;

		/// <summary>
		/// Replacement fonts, one per settings key. A field stays null when its setting fails
		/// VerifyFontString, and GetNewFont then skips that size band.
		/// </summary>
		Font				_headerFont = null;
		Font				_subheaderFont = null;
		Font				_bodyHeaderFont = null;
		Font				_bodyFont = null;
		Font				_bodyBoldFont = null;
		Font				_bodyCondensedFont = null;

		private CRFontChanger()
		{
			LoadFonts();
		}

		/// <summary>
		/// Returns true when every section was walked without an exception, and false for a null
		/// report or any failure.
		/// </summary>
		public static bool Launch(ReportClass report)
		{
			CRFontChanger up = new CRFontChanger();
			return up.ChangeFonts(report);
		}

		bool ChangeFonts(ReportClass a_report)
		{
			bool rval = false;

			if(a_report != null)
			{
				try
				{
					for(int i = 0; i < a_report.ReportDefinition.Sections.Count; i++)
					{
						ChangeFontsInSection(a_report.ReportDefinition.Sections[i]);
					}

					rval = true;
				}
				catch(Exception e)
				{
					// Any exception from the report engine leaves rval false.
					string s = e.Message;
				}
			}

			return rval;
		}

		void ChangeFontsInSection(Section currentSection)
		{
			for(int ro = 0; ro < currentSection.ReportObjects.Count; ro++)
			{
				ReportObject currentObject = currentSection.ReportObjects[ro];

				// Objects of any other kind are skipped.
				switch(currentObject.Kind)
				{
					case ReportObjectKind.FieldObject:
						ChangeFieldObjectFont(currentObject);
						break;
					case ReportObjectKind.TextObject:
						ChangeTextObjectFont(currentObject);
						break;
					case ReportObjectKind.SubreportObject:
						ChangeSubReport(currentObject);
						break;
				}
			}
		}

		void ChangeTextObjectFont(ReportObject currentObject)
		{
			// The size is saved before ApplyFont and restored after it, so the object keeps its
			// width and height whatever the new font's metrics.
			int origHeight = (currentObject as TextObject).Height;
			int origWidth = (currentObject as TextObject).Width;

			Font currentFont = (currentObject as TextObject).Font;

			(currentObject as TextObject).ApplyFont(GetNewFont(currentFont));

			(currentObject as TextObject).Height = origHeight;
			(currentObject as TextObject).Width = origWidth;
		}

		void ChangeFieldObjectFont(ReportObject currentObject)
		{
			int origHeight = (currentObject as FieldObject).Height;
			int origWidth = (currentObject as FieldObject).Width;

			Font currentFont = (currentObject as FieldObject).Font;

			(currentObject as FieldObject).ApplyFont(GetNewFont(currentFont));

			(currentObject as FieldObject).Height = origHeight;
			(currentObject as FieldObject).Width = origWidth;
		}

		void ChangeSubReport(ReportObject currentObject)
		{
			SubreportObject subreportObject = (SubreportObject)currentObject;

			// The subreport's sections go through the same section logic, so its field, text and
			// subreport objects are changed too.
			_subReportDoc = subreportObject.OpenSubreport(subreportObject.SubreportName);

			if(_subReportDoc.ReportDefinition.Sections != null)
			{
				for(int i = 0; i < _subReportDoc.ReportDefinition.Sections.Count; i++)
				{
					ChangeFontsInSection(_subReportDoc.ReportDefinition.Sections[i]);
				}
			}
		}

		/// <summary>
		/// Bands are tested from largest to smallest, and the first match wins. A band whose font
		/// is null falls through to the next smaller band, and anything under 7.75 points keeps its
		/// own font. Bold matches only when the style is exactly Bold, so bold italic counts as
		/// regular. Example: 10 point bold gets the subheader font, and 9 point bold gets the body
		/// bold font.
		/// </summary>
		Font GetNewFont(Font currentFont)
		{
			Font		rval = currentFont;

			if(currentFont.Size >= 15.75 && _headerFont != null)
			{
				rval = _headerFont;
			}
			else if(currentFont.Size >= 9.75 && _subheaderFont != null)
			{
				rval = _subheaderFont;
			}
			else if(currentFont.Size >= 8.75 && currentFont.Style == FontStyle.Bold && _bodyBoldFont != null)
			{
				rval = _bodyBoldFont;
			}
			else if(currentFont.Size >= 8.75 && _bodyFont != null)
			{
				rval = _bodyFont;
			}
			else if(currentFont.Size >= 7.75 && currentFont.Style == FontStyle.Bold && _bodyHeaderFont != null)
			{
				rval = _bodyHeaderFont;
			}
			else if(currentFont.Size >= 7.75 && _bodyCondensedFont != null)
			{
				rval = _bodyCondensedFont;
			}

			return rval;
		}

		void LoadFonts()
		{
			string		rallatoFontString = null;
			string		fontName = null;
			float		fontSize;
			FontStyle	fontStyle = FontStyle.Regular;

			_headerFont = null;
			_subheaderFont = null;
			_bodyHeaderFont = null;
			_bodyFont = null;
			_bodyBoldFont = null;
			_bodyCondensedFont = null;

			// Each key has a built-in default. The parser drops the first character and reads the
			// comma fields as name, size, and the bold and italic flags at indexes 5 and 6.
			// Example: the Font0 default yields Arial, 17 points, bold.
			rallatoFontString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("REPORT",
				"Font0", "*Arial,17,700,0,-23,TRUE,FALSE");

			if(VerifyFontString(rallatoFontString))
			{
				parseRallatoFontString(rallatoFontString, out fontName, out fontSize, out fontStyle);
				_headerFont = new Font(fontName, fontSize, fontStyle);
			}

			rallatoFontString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("REPORT",
				"Font1", "*Arial,10,700,0,-13,TRUE,FALSE");

			if(VerifyFontString(rallatoFontString))
			{
				parseRallatoFontString(rallatoFontString, out fontName, out fontSize, out fontStyle);
				_subheaderFont  = new Font(fontName, fontSize, fontStyle);
			}

			rallatoFontString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("REPORT",
				"Font2", "*Arial,8,700,0,-11,TRUE,FALSE");

			if(VerifyFontString(rallatoFontString))
			{
				parseRallatoFontString(rallatoFontString, out fontName, out fontSize, out fontStyle);
				_bodyHeaderFont  = new Font(fontName, fontSize, fontStyle);
			}

			rallatoFontString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("REPORT",
				"Font3", "*Arial,9,700,0,-12,TRUE,FALSE");

			if(VerifyFontString(rallatoFontString))
			{
				parseRallatoFontString(rallatoFontString, out fontName, out fontSize, out fontStyle);
				_bodyBoldFont  = new Font(fontName, fontSize, fontStyle);
			}

			rallatoFontString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("REPORT",
				"Font4", "*Arial,9,400,0,-12,FALSE,FALSE");

			if(VerifyFontString(rallatoFontString))
			{
				parseRallatoFontString(rallatoFontString, out fontName, out fontSize, out fontStyle);
				_bodyFont  = new Font(fontName, fontSize, fontStyle);
			}

			rallatoFontString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("REPORT",
				"Font5", "*Arial,8,400,0,-11,FALSE,FALSE");

			if(VerifyFontString(rallatoFontString))
			{
				parseRallatoFontString(rallatoFontString, out fontName, out fontSize, out fontStyle);
				_bodyCondensedFont  = new Font(fontName, fontSize, fontStyle);
			}
		}

		/// <summary>
		/// Accepts any non-null string of at least 20 characters and checks no individual field, so
		/// a non-numeric size makes float.Parse throw while the constructor runs.
		/// </summary>
		bool VerifyFontString(string rallatoFontString)
		{
			bool rVal = true;

			if(rallatoFontString == null)
			{
				rVal = false;
			}

			if(rVal && rallatoFontString.Length < 20)
			{
				rVal = false;
			}

			return rVal;
		}

		/// <summary>
		/// Missing pieces fall back to an empty name, size 1 and regular style. The flags must
		/// equal "TRUE" exactly, with case sensitivity.
		/// </summary>
		bool parseRallatoFontString(string rallatoFontString, out string fontName, out float fontSize, out FontStyle fontStyle)
		{
			char[] delimiters = ",".ToCharArray();

			string	tmpStr = rallatoFontString.Substring(1);
			string[] pieces = null;

			pieces = tmpStr.Split(delimiters);

			fontName = String.Empty;
			if(pieces.Length > 0)
			{
				fontName = pieces[0];
			}

			fontSize = 1.0f;
			if(pieces.Length > 1)
			{
				fontSize = float.Parse(pieces[1]);
			}

			fontStyle = FontStyle.Regular;
			if(pieces.Length > 5 && String.Compare(pieces[5], "TRUE") == 0)
			{
				fontStyle |= FontStyle.Bold;
			}

			if(pieces.Length > 6 && String.Compare(pieces[6], "TRUE") == 0)
			{
				fontStyle |= FontStyle.Italic;
			}

			return true;
		}
	}
}
