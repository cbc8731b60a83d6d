/*
 * Replaces the fonts in a Crystal Reports report with fonts set in application settings, chosen by
 * each original font's size and boldness. Launch builds an instance, whose constructor reads six
 * font strings through RegFuncs, and then walks every section of the report. Field and text
 * objects get a new font while keeping their size, and subreport objects are opened and walked the
 * same way, so nested subreports are reached by recursion. An exception during the walk makes
 * Launch return false, and objects already changed stay changed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using Rallato.Shared.Nondb;

namespace Rallato.crPrint
{
	public class  CRFontChanger
	{
		/// <summary>
		/// Holds the most recently opened subreport; each new subreport overwrites it.
		/// </summary>
		ReportDocument 		m_subReportDoc;
		/// <summary>
		/// Each font stays null when its setting fails VerifyFontString, and GetNewFont then skips
		/// that tier.
		/// </summary>
		Font			        m_headerFont;
		Font			        m_subheaderFont;
		Font			        m_bodyHeaderFont;
		Font			        m_bodyFont;
		Font			        m_bodyBoldFont;
		Font			        m_bodyCondensedFont;

		private CRFontChanger()
		{
			LoadFonts();
		}
		/// <summary>
		/// Exceptions from the constructor, such as float.Parse failing in LoadFonts, are not
		/// caught here and reach the caller; only the report walk is guarded.
		/// </summary>
		public static bool  Launch(ReportClass report)
		{
			CRFontChanger cR = new CRFontChanger();
			return cR.ChangeFonts(report);
		}

		bool ChangeFonts(ReportClass a_report)
		{
			bool returnValue = false;

			if (a_report != null)
			{
				try
				{
					for (int i = 0; i < a_report.ReportDefinition.Sections.Count; i++)
					{
						ChangeFontsInSection(a_report.ReportDefinition.Sections[i]);
					}
					returnValue = true;
				}
				catch (Exception eX)
				{
					// The exception is swallowed, so the false result is the only sign of failure.
					String err = eX.Message;
				}

			}
			return returnValue;
		}

		private void ChangeFontsInSection(Section currentSection)
		{
			for (int i = 0; i < currentSection.ReportObjects.Count; i++)
			{
				ReportObject currentObject = currentSection.ReportObjects[i];

				switch (currentObject.Kind ) 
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
					default:
						break;
				}
			}
		}
		private void ChangeTextObjectFont(ReportObject currentObject)
		{
			//Images, when changed to a new font can get skewed badly. So, saving off the height
			//and width and reapplying it to the image after changing the font.
			int textheight = ((TextObject)currentObject).Height;
			int textWidth  = ((TextObject)currentObject).Width;

			// ApplyFont can change the object's size, so the saved height and width are written
			// back afterwards.
			Font currentFont = ((TextObject)currentObject).Font;
			((TextObject)currentObject).ApplyFont(GetNewFont(currentFont));

			((TextObject)currentObject).Height = textheight;
			((TextObject)currentObject).Width  = textWidth;
				
		}
		private void ChangeFieldObjectFont(ReportObject currentObject)
		{
			int fieldHeight = ((FieldObject)currentObject).Height;
			int fieldWidth  = ((FieldObject)currentObject).Width;

			Font currentFont = ((FieldObject)currentObject).Font;
			((FieldObject)currentObject).ApplyFont(GetNewFont(currentFont));

			((FieldObject)currentObject).Height = fieldHeight;
			((FieldObject)currentObject).Width = fieldWidth;
		}
		private void ChangeSubReport(ReportObject currentObject)
		{
			SubreportObject subReports = (SubreportObject)currentObject;
			// The subreport is opened by its name and its sections go through
			// ChangeFontsInSection, which calls back here for any subreport inside it.
			m_subReportDoc = subReports.OpenSubreport(subReports.SubreportName);
			if (m_subReportDoc.ReportDefinition.Sections != null)
			{
				for (int i = 0; i < m_subReportDoc.ReportDefinition.Sections.Count; i++)
				{
					ChangeFontsInSection(m_subReportDoc.ReportDefinition.Sections[i]);
				}
			}
		}
		private Font GetNewFont(Font currentFont)
		{
			Font returnFont = currentFont;
			// Tiers are checked from the largest size down, and the first tier that matches and
			// has a loaded font wins; a null tier falls through to the next. Examples: 16 pt gives
			// the header font, 10 pt the subheader, 9 pt bold the body bold, 9 pt regular the
			// body, 8 pt bold the body header, 8 pt regular the condensed font, and 7 pt keeps its
			// font. Style must equal Bold exactly, so bold italic text takes the non-bold tier.
			if (currentFont.Size >= 15.75 && m_headerFont != null)
				returnFont = m_headerFont;
			else if (currentFont.Size >= 9.75 && m_subheaderFont != null)
				returnFont = m_subheaderFont;
			else if (currentFont.Size >= 8.75 && currentFont.Style == FontStyle.Bold && m_bodyBoldFont != null)
				returnFont = m_bodyBoldFont;
			else if (currentFont.Size >= 8.75 && m_bodyFont != null)
				returnFont = m_bodyFont;
			else if (currentFont.Size >= 7.75 && currentFont.Style == FontStyle.Bold && m_bodyHeaderFont != null)
				returnFont = m_bodyHeaderFont;
			else if (currentFont.Size >= 7.75 && m_bodyCondensedFont != null)
				returnFont = m_bodyCondensedFont;
			return returnFont;
		}

		private void LoadFonts()
		{
      string fs = string.Empty;
			string fn;
			float  sz;
			FontStyle fstyle = FontStyle.Regular;
		
			// All six fonts start null, so a rejected setting leaves its tier unused.
			m_headerFont = null;
			m_subheaderFont = null;
			m_bodyHeaderFont = null;
			m_bodyFont = null;
			m_bodyBoldFont = null;
			m_bodyCondensedFont = null;

			//RALLATO_FontString_20 Title column heading (largest) *Arial,17,700,0,-23,TRUE,FALSE"

			fs = RegFuncs.GetAppSettingsString("REPORT", "Font0", "*Arial,17,700,0,-23,TRUE,FALSE");
			// The stored setting takes the place of the given default, and a string that passes
			// the check is parsed into a name, size and style.
			if (VerifyFontString(fs))
			{
				parseRallatoFontString(fs, out fn, out sz, out fstyle);
				m_headerFont = new Font(fn, sz, fstyle);
			}

			//RALLATO_FontString_29 title and group header *Arial,10,700,0,-13,TRUE,FALSE"

			fs = RegFuncs.GetAppSettingsString("REPORT", "Font1", "*Arial,10,700,0,-13,TRUE,FALSE");
			if (VerifyFontString(fs))
			{
				parseRallatoFontString(fs, out fn, out sz, out fstyle);
				m_subheaderFont = new Font(fn, sz, fstyle);
			}

			//RALLATO_FontString_38 column heading (same as body but bolded and reduced) *Arial,8,700,0,-11,TRUE,FALSE"

			fs = RegFuncs.GetAppSettingsString("REPORT", "Font2", "*Arial,8,700,0,-11,TRUE,FALSE");
			if (VerifyFontString(fs))
			{
				parseRallatoFontString(fs, out fn, out sz, out fstyle);
				m_bodyHeaderFont = new Font(fn, sz, fstyle);
			}
		
			//RALLATO_FontString_47 table title & sub heading *Arial,9,700,0,-12,TRUE,FALSE"

			fs = RegFuncs.GetAppSettingsString("REPORT", "Font3", "*Arial,9,700,0,-12,TRUE,FALSE");
			if (VerifyFontString(fs))
			{
				parseRallatoFontString(fs, out fn, out sz, out fstyle);
				m_bodyBoldFont = new Font(fn, sz, fstyle);
			}

			//RALLATO_FontString_56 default body Font *Arial,9,400,0,-12,FALSE,FALSE"

			fs = RegFuncs.GetAppSettingsString("REPORT", "Font4", "*Arial,9,400,0,-12,FALSE,FALSE");
			if (VerifyFontString(fs))
			{
				parseRallatoFontString(fs, out fn, out sz, out fstyle);
				m_bodyFont = new Font(fn, sz, fstyle);
			}
			
			//RALLATO_FontString_63 reduced body Font *Arial,8,400,0,-11,FALSE,FALSE"

			fs = RegFuncs.GetAppSettingsString("REPORT", "Font5", "*Arial,8,400,0,-11,FALSE,FALSE");
			if (VerifyFontString(fs))
			{
				parseRallatoFontString(fs, out fn, out sz, out fstyle);
				m_bodyCondensedFont = new Font(fn, sz, fstyle);
			}
		}

		bool VerifyFontString(String rallatoFontString)
		{
			bool returnValue = true;

			if(rallatoFontString == null)
				returnValue = false;

			if (returnValue == true)
			{
				// Strings under 20 characters are rejected; each built-in default is longer than
				// that.
				if(rallatoFontString.Length < 20)
					returnValue = false;
			}
			 
			return returnValue;
		}

		bool parseRallatoFontString(String rallatoFontString, out String fontName, out float fontSize, out System.Drawing.FontStyle fontStyle)
		{
			//The font string read from the registry is a comma separated string. Font name is the first part
			//and the remainder of the string denotes font attributes like bold, italics and etc.

			char[] sepChar = ",".ToCharArray();
			// The first character is dropped unread, and the rest is split on commas. Example:
			// "*Arial,17,700,0,-23,TRUE,FALSE" gives the name Arial and size 17, Bold from field 5
			// and no Italic from field 6; fields 2 to 4 are not used.
			String fsString = rallatoFontString.Substring(1);
			String [] fsList = null;

			fsList = fsString.Split(sepChar);

			//Getting the font name
			fontName = String.Empty;
			if (fsList.Length > 0)
			{
				fontName = fsList[0];
			}

			//Getting the font size
			fontSize  = 1;
			if (fsList.Length > 1)
			{
				// float.Parse uses the current culture and throws on text that is not a number; a
				// missing size field leaves the size at 1.
				fontSize = float.Parse(fsList[1]);
			}

			// Getting the font style.
			//"True" indicates that the attribute is true. Otherwise it is false.
			fontStyle = FontStyle.Regular;
			if (fsList.Length > 5)
			{
				// The match is exact and case-sensitive: "TRUE" sets the flag, but "True" or
				// "true" does not.
				if(String.Compare(fsList[5],"TRUE") == 0)
					fontStyle |= System.Drawing.FontStyle.Bold;
			}
			if (fsList.Length > 6)
			{
				if(String.Compare(fsList[6],"TRUE") == 0)
					fontStyle |= System.Drawing.FontStyle.Italic;
			}
			// Always returns true; problems show up only as exceptions.
			return true;
		}
	}
}
