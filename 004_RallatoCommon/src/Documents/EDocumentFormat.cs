/*
 * Int document file kind; Undefined is zero, and NeverUsed still holds 8 so that the later numbers
 * do not shift.
 */
namespace Rallato.Common.Documents
{
    public enum EDocumentFormat : int
    {
        Undefined = 0,
        Image,
        PDF,
        Word,
        Excel,
        PowerPoint,
        Text,
        RTF,
        NeverUsed,
        CrystalReports,
        HTML,
        XML,
        EConsent
    }
}
