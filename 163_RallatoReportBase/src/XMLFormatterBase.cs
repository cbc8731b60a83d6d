/*
 * Gives derived formatters helpers that append elements to the shared m_xmlDoc. The helpers turn
 * booleans, colors and integers into text, and copy report images into the image directory before
 * recording their paths. The document is created in the constructor and handed out by SaveXML2File
 * or GetXMLString. After ClearBaseMemory, both of these produce nothing, and the Add helpers would
 * fail on the null document.
 */
using System;
using System.Xml;
using System.IO;
using Rallato.Shared.Nondb;
using System.Drawing;

namespace Rallato.ReportBase
{
	/// <summary>
	/// This base class contains the basic functionality to format a
	/// client's specific data to a client specific XML file. The XML 
	/// file will contain all the section naming used for the report
	/// generation, report overview page parameters and all the section 
	/// formatting necessary per section.
	/// </summary>
	public class XMLFormatterBase
	{
		/// <summary>
		/// Every helper creates its nodes from this document, so each parent element passed in must
		/// belong to it.
		/// </summary>
		protected XmlDocument	m_xmlDoc;
		private	 const	int		m_largePargraphSize = 500;
		const	int		m_maxPargraphSize	= 650;
		public XMLFormatterBase()
		{
			m_xmlDoc = new XmlDocument();
		}
		public void ClearBaseMemory()
		{
			m_xmlDoc = null;
		}
		/// <summary>
		/// A null value becomes a single non-breaking space, so the element is never empty. In both
		/// cases the child is appended last under parentNode.
		/// </summary>
		protected void AddNode(XmlElement parentNode, string nodeName, 
			string nodeValue)
		{
			XmlElement childNode;
			childNode = m_xmlDoc.CreateElement(nodeName);
			if (nodeValue != null)
			{
                // Only angle brackets are pre-escaped here, and InnerText escapes again on save,
                // so "<" is written as "&amp;lt;".
                nodeValue = nodeValue.Replace("<", "&lt;");
                nodeValue = nodeValue.Replace(">", "&gt;");
                childNode.InnerText = nodeValue;
            }
            else
            {   // use non-breaking space instead of null (blank)
                childNode.InnerText = "\u00A0";
            }
			parentNode.AppendChild(childNode);
		}

		/// <summary>
		/// Unlike AddNode, this sets the value as it is: no bracket replacement and no substitute
		/// for null.
		/// </summary>
		protected void AddNodeAndAttribute(XmlElement parentNode, 
			string nodeName, string nodeValue, string attributeName,
			string attributeValue)
		{
			XmlElement childNode;
			childNode = m_xmlDoc.CreateElement(nodeName);
			childNode.SetAttribute(attributeName,attributeValue);
			childNode.InnerText = nodeValue;
			parentNode.AppendChild(childNode);
		}
		protected string GetTrueFalseString(bool boolValue)
		{
			string retval;
			if (boolValue == true)
				retval = "True";
			else
				retval = "False";
			return retval;
		}
		/// <summary>
		/// Pads on the left to strSize digits and adds a "0x" prefix. For example, color 255 with
		/// strSize 6 gives "FF", then "0000FF", then "0x0000FF". Longer values are not cut, and a
		/// negative int gives eight digits in two's complement.
		/// </summary>
		protected string ConvertToHex(int color, int strSize)
		{
			string	strValue = color.ToString("X");	// convert to hex
			while (strValue.Length < strSize)
			{
				strValue = "0" + strValue;
			}
			strValue = "0x" + strValue;
			return strValue;
		}
		/// <summary>
		/// For example, "C:\Reports" becomes "C:_5CReports".
		/// </summary>
		protected string ReplaceSlashes(string path)
		{
			string	newPath = path.Replace(@"\", @"_5C");
			return newPath;
		}
		protected string GetOnOffString(bool option)
		{
			string out2 = "Off";
			if (option == true)
				out2 = "On";
			return out2;
		}
		/// <summary>
		/// Paths are joined by plain concatenation, so source and destination must each end with a
		/// separator. Returns false when the source file is missing or the copy throws; an existing
		/// destination file is overwritten.
		/// </summary>
		protected bool CopyFile(string filename, string source, string destination)
		{
			bool	success = false;
			string  destName;
			string  sourceName = source + filename;
			
			destName  = destination + filename;
            try
            {
                if (File.Exists(sourceName))
                {
                    File.Copy(sourceName, destName, true);
                    success = true;
                }
            }
            catch
            {
                Console.WriteLine("unable to copy file");
            }
			return success;
		}
		/// <summary>
		/// Each image's destination path is recorded even if its copy failed, so the XML may name a
		/// file that does not exist.
		/// </summary>
		protected void	AddDisplayImages(XmlElement  parentElement)
		{
			XmlElement displayImages = m_xmlDoc.CreateElement("DisplayImages");
			string sourceDir = RegFuncs.GetDocPath();
			string destDir	 = Utilities.GetImagePath() + "\\";
            string filename  = "ReportCoverImage.png";

            // always generate new images - just in case the user changed them
			CopyFile(filename, sourceDir, destDir);

			AddNode(displayImages,"ReportCover", destDir+filename);
			filename= "ReportHeaderImage1.png";
			CopyFile(filename, sourceDir, destDir);
			AddNode(displayImages,"ReportHeaderImage1", destDir+filename);
			filename= "ReportHeaderImage2.png";
			CopyFile(filename, sourceDir, destDir);
			AddNode(displayImages,"ReportHeaderImage2", destDir+filename);
			filename= "ReportHeaderImage3.png";
			CopyFile(filename, sourceDir, destDir);
			AddNode(displayImages,"ReportHeaderImage3", destDir+filename);
					
			parentElement.AppendChild(displayImages);		
		}
		public	void	SaveXML2File(string fileName)
		{
			if(m_xmlDoc != null)
				m_xmlDoc.Save(fileName);
			else
				return;
		}
		public	string	GetXMLString()
		{
			string	retVal = string.Empty;
			if(m_xmlDoc != null)
				retVal =  m_xmlDoc.InnerXml;
			return retVal;
		}
		/// <summary>
		/// Writes two upper-case hex digits per channel and drops alpha. For example, R 10, G 200,
		/// B 5 gives "0x0AC805".
		/// </summary>
		protected string GetColorXMLString(Color colorValue)
		{
			string hexColor = "0x";

			int hexValue = 0;

			// Hex values need leading zeros.

			hexValue = colorValue.R;
			if (hexValue < 16)
				hexColor += "0";
			hexColor += hexValue.ToString("X");

			hexValue = colorValue.G;
			if (hexValue < 16)
				hexColor += "0";
			hexColor += hexValue.ToString("X");

			hexValue = colorValue.B;
			if (hexValue < 16)
				hexColor += "0";
			hexColor += hexValue.ToString("X");

			return hexColor;

		}
		/// <summary>
		/// Non-null text yields NumParagraphs "1" and one Paragraph child filled through AddNode,
		/// so AddNode's bracket replacement applies. Null yields NumParagraphs "0" and a
		/// non-breaking space as the element text.
		/// </summary>
		protected void AddParagraphNode( XmlElement parentNode,
										 string nodeName, 
										 string EntireText,
										 bool RemoveNewLineChar)
		{
			string		LastString = "\u00A0";
			XmlElement childNode;
			childNode = m_xmlDoc.CreateElement(nodeName);
			if (EntireText != null)
			{
				string newText = EntireText;

				// Only "\n" is removed, so each "\r\n" leaves a "\r" behind.
				if (RemoveNewLineChar == true)
					newText = newText.Replace("\n","");

				childNode.SetAttribute("NumParagraphs","1");
				AddNode(childNode, "Paragraph", newText);
			}
			else
			{
                childNode.SetAttribute("NumParagraphs", "0");
                childNode.InnerText = LastString;
            }
			parentNode.AppendChild(childNode);
		}
	}
}
