// Stand-in for Crystal Reports: a generated report class loads its design from the embedded
// resource named by ResourceName. The stand-in reads no .rpt design; where the report's assembly
// embeds a plain-text layout under that name, its sections and report objects are put first in the
// report definition, in the layout's order (the order the typed report's SectionN properties and
// the code's indexes read them). A report without such a resource keeps the plain layout alone.
// Layout lines: a section is "Name [Height]"; an object under it is indented,
// "Kind Name Left Width" (Kind: Text, Field, Box or Blob); '#' begins a comment.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public partial class ReportClass
	{
		public ReportClass()
		{
			string name = ResourceName;
			Stream stream = string.IsNullOrEmpty(name) ? null : GetType().Assembly.GetManifestResourceStream(name);
			if (stream == null)
				return;
			using (var reader = new StreamReader(stream))
			{
				int index = 0;
				Section section = null;
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int hash = line.IndexOf('#');
					string text = (hash >= 0 ? line.Substring(0, hash) : line).TrimEnd();
					if (text.Trim().Length == 0)
						continue;
					string[] f = text.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (!char.IsWhiteSpace(text[0]))
					{
						section = new Section { Name = f[0], Height = f.Length > 1 ? Number(f[1]) : 0 };
						ReportDefinition.Sections.Insert(index++, section);
						continue;
					}
					ReportObject o = LayoutObject(f[0], f[1]);
					o.Left = Number(f[2]);
					o.Width = Number(f[3]);
					section.ReportObjects.Add(o);
				}
			}
		}

		private static int Number(string s)
		{
			return int.Parse(s, CultureInfo.InvariantCulture);
		}

		private static ReportObject LayoutObject(string kind, string name)
		{
			switch (kind)
			{
				case "Text": return new TextObject(name, name, new Font("Arial", 9));
				case "Field": return new FieldObject(name, new Font("Arial", 9));
				case "Box": return new DrawingObject(name, ReportObjectKind.BoxObject);
				case "Blob": return new DrawingObject(name, ReportObjectKind.BlobFieldObject);
				default: throw new InvalidDataException("Unknown report object kind in layout: " + kind);
			}
		}

		/// <summary>A box or picture field of a layout: a place on the page, no text.</summary>
		private class DrawingObject : ReportObject
		{
			private readonly ReportObjectKind kind;

			public DrawingObject(string name, ReportObjectKind kind) : base(name)
			{
				this.kind = kind;
			}

			public override ReportObjectKind Kind { get { return kind; } }
		}
	}
}
