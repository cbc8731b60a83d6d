/*
 * Lists installed printers and the default printer name through System.Drawing.Printing, returning
 * an empty result instead of throwing when the lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Brivino.Logging;
using Brivino.Pos.Core.Printers;
using ILog = Brivino.Logging.ILog;

namespace Pelnero.DorroRix.DataAccess
{
    public class PrinterLocatorService : IPrinterLocatorService
    {
        private readonly ILog log = Logging.MakeLogger(typeof(PrinterLocatorService));

        public IEnumerable<string> GetAvailablePrinters()
        {
            try
            {
                PrinterSettings.StringCollection printers = PrinterSettings.InstalledPrinters;
                // InstalledPrinters is a non-generic collection, so items are cast to object and
                // turned into names with ToString.
                return printers.Count == 0 ? new List<string>() : printers.Cast<object>().Select(printer => printer.ToString()).ToList();
            }
            catch (Exception ex)
            {
                log.Error("Could not get list of installed printers.", ex);
                return new List<string>();
            }
        }

        public string GetDefaultPrinter()
        {
            try
            {
                // A new PrinterSettings starts on the system default printer. A failure returns an
                // empty string without logging, unlike GetAvailablePrinters.
                return new PrinterSettings().PrinterName;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
