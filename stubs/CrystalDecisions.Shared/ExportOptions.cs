// Stand-in for Crystal Reports' export options: where and in which format a report is exported.
namespace CrystalDecisions.Shared
{
	public class ExportOptions
	{
		public ExportDestinationType ExportDestinationType { get; set; }
		public ExportFormatType ExportFormatType { get; set; }
		public object DestinationOptions { get; set; }
	}

	public class DiskFileDestinationOptions
	{
		public string DiskFileName { get; set; }
	}
}
