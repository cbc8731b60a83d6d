/*
 * Returns the available printer whose name matches the requested one, ignoring case under the
 * current culture. If none matches, it falls back to the locator's default printer.
 */
using System;

namespace Brivino.Pos.Core.Printers
{
    public class SelectPrinterService
    {
        private readonly IPrinterLocatorService _printerLocatorService;

        public SelectPrinterService(IPrinterLocatorService printerLocatorService)
        {
            _printerLocatorService = printerLocatorService;
        }

        public string SelectPrinterToUse(string selectedPrinter)
        {
            var availablePrinters = _printerLocatorService.GetAvailablePrinters();

            foreach(var printer in availablePrinters)
            {
                if (string.Equals(printer, selectedPrinter, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Returns the locator's spelling, not the caller's, so "printer a" may come
                    // back as "Printer A".
                    return printer;
                }
            }

            return _printerLocatorService.GetDefaultPrinter();
        }
    }
}
