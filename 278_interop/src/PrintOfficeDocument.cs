/*
 * Prints a document file in the given format and returns 1 when the shared print call returns
 * true, otherwise 0.
 */
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Shared;

public class PrintOfficeDocument
{
    public int Print(EDocumentFormat documentType, string documentFilename)
    {
        var result = true;
        return Rallato.Shared.PrintOfficeDocument.Print(documentType, documentFilename) == result ? 1 : 0;
    }
}
