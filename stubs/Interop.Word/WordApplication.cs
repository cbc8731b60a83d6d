// Stand-in for Microsoft Word driven through COM (ProgId Word.Application): Word is a whole program
// and is not rebuilt. A document is the template's text, in which Word's fields are written as
// their field codes in braces, e.g. "{ COMMENTS }". Filling a field replaces its code with the typed
// text, PrintOut prints the text through the framework's printing to the default printer, and a
// visible application shows the open document read-only in a window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Word
{
	public enum WdFieldType
	{
		wdFieldEmpty = -1,
		wdFieldComments = 19
	}

	public interface Document
	{
		Fields Fields { get; }
		void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
			ref object From, ref object To, ref object Item, ref object Copies, ref object Pages,
			ref object PageType, ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX,
			ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
			ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight);
	}

	/// <summary>
	/// The document's text and its fields, in document order.
	/// </summary>
	public class DocumentClass : Document
	{
		internal ApplicationClass Owner;
		internal string Text = string.Empty;
		private readonly Fields fields;

		public DocumentClass()
		{
			fields = new Fields(this);
		}

		internal DocumentClass(ApplicationClass owner, string text) : this()
		{
			Owner = owner;
			Text = text;
		}

		public Fields Fields
		{
			get { return fields; }
		}

		/// <summary>
		/// The field codes that are still in the text, each with its place.
		/// </summary>
		internal List<Field> ParseFields()
		{
			var list = new List<Field>();
			foreach (Match m in Regex.Matches(Text, @"\{\s*([A-Za-z]+)[^{}]*\}"))
			{
				WdFieldType type = string.Equals(m.Groups[1].Value, "COMMENTS", StringComparison.OrdinalIgnoreCase)
					? WdFieldType.wdFieldComments : WdFieldType.wdFieldEmpty;
				list.Add(new Field(this, type, m.Value));
			}
			return list;
		}

		internal void Replace(Field field, string text)
		{
			int at = Text.IndexOf(field.Code, StringComparison.Ordinal);
			if (at >= 0)
				Text = Text.Substring(0, at) + text + Text.Substring(at + field.Code.Length);
			if (Owner != null)
				Owner.ShowDocument(this);
		}

		public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
			ref object From, ref object To, ref object Item, ref object Copies, ref object Pages,
			ref object PageType, ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX,
			ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
			ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
		{
			// The text is set in lines of at most 64 characters, broken between words.
			var lines = new List<string>();
			foreach (string paragraph in Text.Replace("\r\n", "\n").Split('\n'))
			{
				string line = paragraph;
				while (line.Length > 64)
				{
					int cut = line.LastIndexOf(' ', 64);
					if (cut <= 0)
						cut = 64;
					lines.Add(line.Substring(0, cut));
					line = line.Substring(cut).TrimStart();
				}
				lines.Add(line);
			}
			int next = 0;
			using (var font = new Font(FontFamily.GenericSerif, 11))
			using (var print = new PrintDocument())
			{
				print.DocumentName = "Letter";
				print.PrintPage += (s, e) =>
				{
					float y = e.MarginBounds.Top;
					float height = font.GetHeight(e.Graphics);
					while (next < lines.Count && y + height <= e.MarginBounds.Bottom)
					{
						e.Graphics.DrawString(lines[next], font, Brushes.Black, e.MarginBounds.Left, y);
						y += height;
						next++;
					}
					e.HasMorePages = next < lines.Count;
				};
				print.Print();
			}
		}
	}

	/// <summary>
	/// The fields of a document, read from its text when enumerated.
	/// </summary>
	public class Fields : IEnumerable
	{
		private readonly DocumentClass document;

		internal Fields(DocumentClass document)
		{
			this.document = document;
		}

		public IEnumerator GetEnumerator()
		{
			return document.ParseFields().GetEnumerator();
		}
	}

	public class Field
	{
		private readonly DocumentClass document;
		internal readonly string Code;

		internal Field(DocumentClass document, WdFieldType type, string code)
		{
			this.document = document;
			Type = type;
			Code = code;
		}

		public WdFieldType Type { get; private set; }

		/// <summary>
		/// Makes this field the application's selection, which TypeText then replaces.
		/// </summary>
		public void Select()
		{
			if (document.Owner != null)
				document.Owner.Selection.Selected = this;
		}

		internal void Fill(string text)
		{
			document.Replace(this, text);
		}
	}

	public class Selection
	{
		internal Field Selected;

		public void TypeText(string Text)
		{
			if (Selected != null)
			{
				Selected.Fill(Text);
				Selected = null;
			}
		}
	}

	public class Documents
	{
		private readonly ApplicationClass owner;

		internal Documents(ApplicationClass owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// A new document from the template file; a missing template fails as in Word.
		/// </summary>
		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			string path = Template as string;
			if (path == null || !File.Exists(path))
				throw new System.Runtime.InteropServices.COMException("This file could not be found. (" + path + ")");
			var document = new DocumentClass(owner, File.ReadAllText(path));
			owner.ShowDocument(document);
			return document;
		}
	}

	public class ApplicationClass
	{
		private Form window;
		private TextBox windowText;

		public ApplicationClass()
		{
			Documents = new Documents(this);
			Selection = new Selection();
		}

		public bool Visible { get; set; }
		public Documents Documents { get; private set; }
		public Selection Selection { get; private set; }

		public ApplicationClass Application
		{
			get { return this; }
		}

		/// <summary>
		/// PrintOut prints before it returns, so nothing is left printing in the background.
		/// </summary>
		public int BackgroundPrintingStatus
		{
			get { return 0; }
		}

		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			if (window != null)
			{
				window.Close();
				window = null;
			}
		}

		internal void ShowDocument(DocumentClass document)
		{
			if (!Visible)
				return;
			if (window == null)
			{
				window = new Form { Text = "Document - Word", ClientSize = new Size(640, 800) };
				windowText = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
				window.Controls.Add(windowText);
				window.Show();
			}
			windowText.Text = document.Text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
		}
	}
}
