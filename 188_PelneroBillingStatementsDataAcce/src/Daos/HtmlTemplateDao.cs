/*
 * Returns the electronic or mailed statement HTML template as text, read from a file in the
 * application base directory. The file is read again on every call, and if it is missing,
 * File.ReadAllText throws.
 */
using Pelnero.BillingStatements.Entities.Daos;
using System;
using System.IO;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class HtmlTemplateDao : IHtmlTemplateDao
    {
        public string LoadElectronicStatementTemplate()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "eStatementTemplate.html"));
        }

        public string LoadMailedStatementTemplate()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "mailStatementTemplate.html"));
        }

    }
}
