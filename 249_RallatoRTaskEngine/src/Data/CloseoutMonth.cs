/*
 * Maps the month and year of the newest admin.totals row with totalstype 1, ordered by year, then
 * month.
 */
using Rallato.Persist;

namespace Rallato.RTask.Engine.Data
{
	[NamedQueryStatement("GetLastCloseoutMonth", 
		"SELECT top 1 mon, yr FROM admin.totals WHERE totalstype = 1 ORDER BY yr DESC, mon DESC")]
	public class CloseoutMonth
	{
		[ColumnMapping("Mon")]
		public short Mon { get; set; }
		[ColumnMapping("Yr")]
		public short Yr { get; set; }
	}
}
