/*
 * Declares a callback that takes a printer name and returns nothing.
 */
namespace Rallato.crPrint
{
	public delegate void RebuildReport(string printerName);
}
