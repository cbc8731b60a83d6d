// Stand-in for Crystal Reports: a report's subreports, each a report document of its own with its
// own data source, laid out after the main report's lines in the order the report names them; and
// the document's component site. A saved report (export as CrystalReport) holds the subreports' data too.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace CrystalDecisions.CrystalReports.Engine
{
	public partial class ReportDocument
	{
		private Subreports subreports;

		/// <summary>A subreport of the given name, titled with that name.</summary>
		protected ReportDocument(string subreportName) : this()
		{
			title.Text = subreportName;
			Name = subreportName;
		}

		public string Name { get; private set; }

		/// <summary>The component's site (a cached report hands its own on to the report it creates).</summary>
		public System.ComponentModel.ISite Site { get; set; }

		public Subreports Subreports
		{
			get { return subreports ?? (subreports = new Subreports()); }
		}

		/// <summary>
		/// The report's data with each subreport's tables, named "subreport/table" (what a saved
		/// report holds).
		/// </summary>
		private DataSet DataWithSubreports()
		{
			DataSet data = dataSource != null ? dataSource.Copy() : new DataSet();
			if (subreports != null)
				foreach (ReportDocument subreport in subreports)
					if (subreport.dataSource != null)
						foreach (DataTable table in subreport.dataSource.Tables)
						{
							DataTable copy = table.Copy();
							copy.TableName = subreport.Name + "/" + table.TableName;
							data.Tables.Add(copy);
						}
			return data;
		}

		private List<KeyValuePair<Font, string[]>> AddSubreportLines(List<KeyValuePair<Font, string[]>> lines)
		{
			if (subreports != null)
				foreach (ReportDocument subreport in subreports)
					lines.AddRange(subreport.GetLines());
			return lines;
		}
	}

	public class Subreports : List<ReportDocument>
	{
		/// <summary>The subreport of that name; an unknown name throws, as the engine does.</summary>
		public ReportDocument this[string name]
		{
			get { return Find(s => s.Name == name) ?? throw new IndexOutOfRangeException("Invalid subreport name: " + name); }
		}

		/// <summary>Adds an empty subreport of that name (what a report's design declares).</summary>
		public ReportDocument Add(string name)
		{
			var subreport = new SubreportDocument(name);
			Add(subreport);
			return subreport;
		}

		private class SubreportDocument : ReportDocument
		{
			public SubreportDocument(string name) : base(name) { }
		}
	}
}
