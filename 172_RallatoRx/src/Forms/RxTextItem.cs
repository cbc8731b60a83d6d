using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace Rallato.Rx.Forms
{
	/// <summary>
	/// A RxText control.
	/// </summary>
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	[XmlRoot("RxTextItem")]
	[XmlInclude(typeof(Rectangle))]
	[XmlInclude(typeof(Color))]
	public class RxTextItem  
	{
		/// <summary>
		/// Parameterless constructor used by XmlSerializer. It sets defaults for any elements
		/// missing from the XML, but leaves TextFont null.
		/// </summary>
		public RxTextItem()
		{
			Name = string.Empty;
			TextString = string.Empty;
			ShowOnPreprintedForm = true;
			TextRect = new Rectangle(0, 0, 0, 0);
			TextFont = null;
			Visible = true;
			DrawDesignerBoxes = false;
			DebugBackgroundColor = Color.White;
			// 4 is the stored format code that matches the left-aligned, vertically centred
			// format.
			XmlMyStringFormat = 4;  // RxForm.LftMidFormat
			DrawRectTopLine = false;
			DrawRectBottomLine = false;
		}

		public RxTextItem(string name, bool showOnPreprinted, Rectangle r, Font font, bool visible, bool drawBoxes, Color color, int strFormat, string text, bool drawRectTop, bool drawRectBottom)
		{
			Name = name;
			TextString = text;
			ShowOnPreprintedForm = showOnPreprinted;
			TextRect = r;
			TextFont = font;
			Visible = visible;
			DrawDesignerBoxes = drawBoxes;
			DebugBackgroundColor = color;
			XmlMyStringFormat = strFormat;
			DrawRectTopLine = drawRectTop;
			DrawRectBottomLine = drawRectBottom;
		}

		/// <summary>
		/// Takes the format as TextFormatFlags, as the patient portion passes it; its number is the stored
		/// format code (VerticalCenter, 4, is left-aligned and vertically centred).
		/// </summary>
		public RxTextItem(string name, bool showOnPreprinted, Rectangle r, Font font, bool visible, bool drawBoxes, Color color, System.Windows.Forms.TextFormatFlags strFormat, string text, bool drawRectTop, bool drawRectBottom)
			: this(name, showOnPreprinted, r, font, visible, drawBoxes, color, (int)strFormat, text, drawRectTop, drawRectBottom)
		{
		}

		#region Design stuff
		/// <summary>
		/// Gets or sets the Name property value.
		/// </summary>
		[CategoryAttribute("Name")]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the TextString property value.
		/// </summary>
		[CategoryAttribute("string")]
		public string TextString { get; set; }

		/// <summary>
		/// Gets or sets the Visible property value.
		/// </summary>
		[CategoryAttribute("Visible")]
		public bool Visible { get; set; }

		/// <summary>
		/// Indicates if this item should be shown on a preprinted form
		/// </summary>
		[XmlElement("ShowOnPreprintedForm")]
		public bool ShowOnPreprintedForm { get; set; }

		bool _multiLineAdjust;
		/// <summary>
		/// Indicates if this rectangle should be adjusted to compensate for a multi-line address
		/// </summary>
		[XmlElement("MultiLineAdjust")]
		public bool MultiLineAdjust
		{
			get
			{
				return _multiLineAdjust;
			}
			set
			{
				_multiLineAdjust = value;
			}
		}

		/// <summary>
		/// Gets or sets the TextFont property value.
		/// </summary>
		[CategoryAttribute("X Unused Property")]
		[XmlIgnore]
		public Font TextFont { get; set; }

		/// <summary>
		/// For serialization only!
		/// </summary>
		[CategoryAttribute("Font")]
		[XmlElement("Font")]
		public XmlSerializableFont XmlMyFont
		{
			// Throws if TextFont is null, so an item made with the parameterless constructor needs
			// a font before it can be serialized.
			get
			{
				return XmlSerializableFont.FromFont(TextFont);
			}
			set
			{
				// Reads back only name, size and style; any other font settings are lost in the
				// round trip.
				TextFont = value.ToFont();
			}
		}

		/// <summary>
		/// Gets or sets the TextStringFormat property value.
		/// </summary>
		[CategoryAttribute("X Unused Property")]
		[XmlIgnore]
		public StringFormat TextStringFormat
		{
			// Codes 1 to 9 index RxForm.StringFormats as code minus 1. Any other value, including
			// 0, falls back to LftMidFormat.
			get
			{
				var myStringFormat = RxForm.LftMidFormat;
				if (XmlMyStringFormat > 0 && XmlMyStringFormat < 10)
				{
					myStringFormat = RxForm.StringFormats[XmlMyStringFormat - 1];
				}
				return myStringFormat;
			}
			// Stores the format as one of nine codes: row = line alignment (Near, Center, Far),
			// column = alignment. For example, Center/Far gives 3*1+3 = 6. Anything outside these
			// combinations stores 4.
			set
			{
				if (value.LineAlignment == StringAlignment.Near)
				{
					if (value.Alignment == StringAlignment.Near)
					{
						XmlMyStringFormat = 1;
					}
					else if (value.Alignment == StringAlignment.Center)
					{
						XmlMyStringFormat = 2;
					}
					else if (value.Alignment == StringAlignment.Far)
					{
						XmlMyStringFormat = 3;
					}
					else
					{
						XmlMyStringFormat = 4;
					}
				}
				else if (value.LineAlignment == StringAlignment.Center)
				{
					if (value.Alignment == StringAlignment.Near)
					{
						XmlMyStringFormat = 4;
					}
					else if (value.Alignment == StringAlignment.Center)
					{
						XmlMyStringFormat = 5;
					}
					else if (value.Alignment == StringAlignment.Far)
					{
						XmlMyStringFormat = 6;
					}
					else
					{
						XmlMyStringFormat = 4;
					}
				}
				else if (value.LineAlignment == StringAlignment.Far)
				{
					if (value.Alignment == StringAlignment.Near)
					{
						XmlMyStringFormat = 7;
					}
					else if (value.Alignment == StringAlignment.Center)
					{
						XmlMyStringFormat = 8;
					}
					else if (value.Alignment == StringAlignment.Far)
					{
						XmlMyStringFormat = 9;
					}
					else
					{
						XmlMyStringFormat = 4;
					}
				}
				else
				{
					XmlMyStringFormat = 4;
				}
			}
		}

		/// <summary>
		/// This integer is what is actually saved in XML. TextStringFormat is derived from it, not
		/// stored itself.
		/// </summary>
		[CategoryAttribute("StringFormat")]
		[XmlElement("StringFormat")]
		public int XmlMyStringFormat { get; set; }

		/// <summary>
		/// Gets or sets the TextRect property value.
		/// </summary>
		[CategoryAttribute("Rect")]
		public Rectangle TextRect { get; set; }

		[CategoryAttribute("Designer")]
		public bool DrawDesignerBoxes { get; set; }


		/// <summary>
		/// Gets or sets the DebugBackgroundColor property value.
		/// </summary>
		[CategoryAttribute("Designer")]
		public Color DebugBackgroundColor { get; set; }

		[CategoryAttribute("Rect")]
		public bool DrawRectTopLine { get; set; }

		bool _drawRectBottomLine;
		[CategoryAttribute("Rect")]
		public bool DrawRectBottomLine
		{
			get
			{
				return _drawRectBottomLine;
			}
			set
			{
				_drawRectBottomLine = value;
			}
		}
#endregion

		override public string ToString()
		{
			return this.Name + " Control";
		}

	}
}
