/*
 * Returns the string contents that a new EBillDocumentManager reads from the zip file at the given
 * path.
 */
using Brivino.Logging;

namespace Pelnero.BillingStatements.DataAccess
{
    public static class UnzipDocCenterEBillReport
    {
        public static string Unzip(string path)
        {
            return new Rallato.POAssist.Documents.EBillDocumentManager().GetContentsFromZip(path);
        }
    }
}
