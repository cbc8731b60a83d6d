using System;
using System.Diagnostics;
using System.IO;
using Rallato.Common.Documents;

namespace Rallato.Shared
{
    /// <summary>
    /// Prints an office document (PDF or spreadsheet) that a native module wrote (278's _DoPrintOfficeDocument),
    /// through the program that the workstation registers to print that kind of file.
    /// </summary>
    public static class PrintOfficeDocument
    {
        /// <summary>False when the file is not there or no program takes the print.</summary>
        public static bool Print(EDocumentFormat documentType, string documentFilename)
        {
            if (string.IsNullOrEmpty(documentFilename) || !File.Exists(documentFilename))
            {
                Console.WriteLine("Print " + documentType + ": no file " + documentFilename);
                return false;
            }
            try
            {
                Process.Start(new ProcessStartInfo(documentFilename) { Verb = "print", UseShellExecute = true });
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Print " + documentType + ": " + documentFilename + " could not be printed [" + ex.Message + "]");
                return false;
            }
        }
    }
}
