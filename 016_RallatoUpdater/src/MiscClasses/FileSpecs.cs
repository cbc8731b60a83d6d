/*
 * FullPath joins Location and FileName directly, so Location needs its trailing separator.
 */
namespace Rallato.Updater.MiscClasses
{
	public class FileSpecs
	{
		public string Location { get; set; }
		public string FileName { get; set; }
		public string FullPath => Location + FileName;
	}
}
