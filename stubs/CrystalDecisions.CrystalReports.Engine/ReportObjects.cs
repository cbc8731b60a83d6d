// Stand-in for Crystal Reports' report definition: sections and the text, field and subreport
// objects in them, each with its font and size.
using System.Collections.Generic;
using System.Drawing;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDefinition
	{
		public Sections Sections { get; } = new Sections();
	}

	public class Sections : List<Section>
	{
		/// <summary>The section of that name; an unknown name throws, as the engine does.</summary>
		public Section this[string name]
		{
			get { return Find(s => s.Name == name) ?? throw new System.IndexOutOfRangeException("Invalid section name: " + name); }
		}
	}

	public class Section
	{
		public ReportObjects ReportObjects { get; } = new ReportObjects();
		public string Name { get; set; } = string.Empty;
		public int Height { get; set; }
	}

	public class ReportObjects : List<ReportObject>
	{
		/// <summary>The object of that name; an unknown name throws, as the engine does.</summary>
		public ReportObject this[string name]
		{
			get { return Find(o => o.Name == name) ?? throw new System.IndexOutOfRangeException("Invalid report object name: " + name); }
		}
	}

	public abstract class ReportObject
	{
		protected ReportObject(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public abstract ReportObjectKind Kind { get; }
		public int Height { get; set; }
		public int Width { get; set; }
		public int Left { get; set; }
	}

	/// <summary>
	/// A report object that shows text in its font.
	/// </summary>
	public abstract class FontObject : ReportObject
	{
		protected FontObject(string name, Font font) : base(name)
		{
			Font = font;
			Height = (int)(font.SizeInPoints * 20);
			Width = 1440;
		}

		public Font Font { get; private set; }

		public void ApplyFont(Font font)
		{
			Font = font;
		}
	}

	public class TextObject : FontObject
	{
		public TextObject(string name, string text, Font font) : base(name, font)
		{
			Text = text;
		}

		public string Text { get; set; }
		public override ReportObjectKind Kind { get { return ReportObjectKind.TextObject; } }
	}

	public class FieldObject : FontObject
	{
		public FieldObject(string name, Font font) : base(name, font)
		{
		}

		public override ReportObjectKind Kind { get { return ReportObjectKind.FieldObject; } }
	}

	public class SubreportObject : ReportObject
	{
		private readonly ReportDocument subreport;

		public SubreportObject(string name, ReportDocument subreport) : base(name)
		{
			this.subreport = subreport;
		}

		public string SubreportName { get { return Name; } }
		public override ReportObjectKind Kind { get { return ReportObjectKind.SubreportObject; } }

		public ReportDocument OpenSubreport(string subreportName)
		{
			return subreport;
		}
	}
}
