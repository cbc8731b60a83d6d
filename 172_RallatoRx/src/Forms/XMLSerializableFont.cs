/*
 * Holds a Font's name, size and style as plain public properties so XML serialization can store
 * them; FromFont captures these from a Font, and ToFont builds a new Font from them.
 */
using System.Drawing;

namespace Rallato.Rx.Forms
{
	public class XmlSerializableFont
	{
		public string FontName { get; set; }
		public float FontSize { get; set; }
		public FontStyle FontStyle { get; set; }

		public static XmlSerializableFont FromFont(Font font)
		{
			return new XmlSerializableFont
			{
				FontName = font.Name,
				FontSize = font.Size,
				FontStyle = font.Style
			};
		}

		public Font ToFont()
		{
			return ToFont(this);
		}

		public static Font ToFont(XmlSerializableFont xmlSerializableFont)
		{
			return new Font(xmlSerializableFont.FontName, xmlSerializableFont.FontSize, xmlSerializableFont.FontStyle);
		}
	}
}
