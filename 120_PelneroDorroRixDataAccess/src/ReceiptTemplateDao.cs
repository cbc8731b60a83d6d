/*
 * Reads ReceiptTemplate.html from the application's base directory as text on every call; a
 * missing or unreadable file throws to the caller.
 */
using System;
using System.IO;
using Brivino.Pos.Core.PrintReceipt;

namespace Pelnero.DorroRix.DataAccess
{
    public class ReceiptTemplateDao : IReceiptTemplateDao
    {
        public string GetTemplateFile()
        {
            return File.ReadAllText(TemplateFilename);
        }

        private static string TemplateFilename => Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "ReceiptTemplate.html");
    }
}
