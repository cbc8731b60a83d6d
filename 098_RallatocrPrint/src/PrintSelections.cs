/*
 * Holds the settings for one print job as public, writable fields that the constructor fills with
 * defaults.
 */
namespace Rallato.crPrint
{
	public class PrintSelections
	{
		public int NumCopies;
		public int StartPage;
		public int EndPage;
		public bool DisplayAbortDialog;
		public bool Collate;
		public string PrinterName;

		/// <summary>
		/// Defaults are one uncollated copy, a page range of 1 to 1, the abort dialog shown, and an
		/// empty printer name.
		/// </summary>
		public PrintSelections()
		{
			NumCopies = 1;
			StartPage = 1;
			EndPage = 1;
			DisplayAbortDialog = true;
			Collate = false;
			PrinterName = string.Empty;
		}
	}
}
