// Stand-in for Crystal Reports' shared enumerations (the values its callers name).
namespace CrystalDecisions.Shared
{
	public enum PaperOrientation
	{
		DefaultPaperOrientation = 0,
		Portrait = 1,
		Landscape = 2
	}

	public enum ExportDestinationType
	{
		NoDestination = 0,
		DiskFile = 1
	}

	public enum ExportFormatType
	{
		NoFormat = 0,
		CrystalReport = 1,
		PortableDocFormat = 5
	}

	public enum ReportObjectKind
	{
		FieldObject = 1,
		TextObject = 2,
		SubreportObject = 9,
		BoxObject = 4,
		BlobFieldObject = 7
	}
}
