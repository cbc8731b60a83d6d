using System.Collections.Generic;

namespace Rallato.Common.Helpers
{
	/// <summary>
	/// Header names and rows of cells that CSVExportHelper writes out.
	/// </summary>
	public interface ICSVSource
	{
		IEnumerable<string> Headers { get; }
		IEnumerable<IEnumerable<string>> Rows { get; }
	}
}
