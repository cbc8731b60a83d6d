/*
 * Declares listing the names of available printers and returning the default printer's name.
 */
using System.Collections.Generic;

namespace Brivino.Pos.Core.Printers
{
    public interface IPrinterLocatorService
    {
        IEnumerable<string> GetAvailablePrinters();
        string GetDefaultPrinter();
    }
}
