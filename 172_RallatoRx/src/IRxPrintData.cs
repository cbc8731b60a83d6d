/*
 * Lists the strings a prescription needs in order to print, grouped by prefix to match RxForm's
 * areas: the practice and provider header, the patient, the drug and instructions, quantity
 * ranges, refills and the footer. Every property is a read-only string, including those named
 * ...Rect. GetDataStr adds lookup by name, and AdjustForm works on a drawing surface.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Rallato.Rx
{
    public interface IRxPrintData
    {
        /// <summary>
        /// Practice name and address lines for the header, followed by provider captions and
        /// values.
        /// </summary>
        string HeaderPracNameStr { get; }
        string HeaderPracStreet1 { get; }
        string HeaderPracStreet2 { get; }
        string HeaderPracCitySTZip { get; }

        string HeaderProvNameLbl { get; }
        string HeaderProvTelephoneLbl { get; }
        string HeaderProvDEALbl { get; }
        string HeaderProvStateIDLbl { get; }
        string HeaderProvName { get; }
        string HeaderProvTelephone { get; }
        string HeaderProvDEA { get; }
        string HeaderProvStateID { get; }

        string HeaderProvNPILbl { get; }
        string HeaderProvNPI { get; }

        /// <summary>
        /// Patient members, including two additional ID pairs.
        /// </summary>
        string PatInfoPatLbl { get; }
        string PatInfoAddrLbl { get; }
        string PatInfoTelephoneLbl { get; }
        string PatInfoDOBLbl { get; }
        string PatInfoPatInfoDateLbl { get; }
        string PatAdditionalIDLbl { get; }
        string PatAdditionalID2Lbl { get; }
        string PatAdditionalID { get; }
        string PatAdditionalID2 { get; }

        string PatInfoPatName { get; }
        string PatInfoPatAddr { get; }
        string PatInfoPatAddr2 { get; }
        string PatInfoPatCitySTZip { get; }
        string PatInfoTelephone { get; }
        string PatInfoDOB { get; }
        string PatInfoPatInfoDate { get; }

        /// <summary>
        /// Drug, dispense, sig and refill text for the body of the prescription.
        /// </summary>
        string RxInfoRxR { get; }
        string RxInfoRxX { get; }
        string RxInfoDrugName { get; }
        string RxInfoDisp { get; }
        string RxInfoSig { get; }
        string RxInfoRefills { get; }

        /// <summary>
        /// Substitution, brand and signature area members, all typed as strings.
        /// </summary>
        string RxInfoDAWChkBoxRect { get; }
        string RxInfoDAWChkBoxStr { get; }
        string RxInfoSubstitutionChkBoxRect { get; }
        string RxInfoSubstitutionChkBoxStr { get; }
        string RxInfoBrandNecessary { get; }
        string RxInfoSignatureLineRect { get; }
        string RxInfoSubstitutionPermittedLineRect { get; }
        string RxInfoCopyright { get; }
        string RxInfoVoluntaryFormulaStr { get; }

        /// <summary>
        /// Six quantity ranges, each a Rect/Str pair: 1–24, 25–49, 50–74, 75–100, 101–150, and 151
        /// and up.
        /// </summary>
        string RxQuant1_24Rect { get; }
        string RxQuant1_24Str { get; }
        string RxQuant25_49Rect { get; }
        string RxQuant25_49Str { get; }
        string RxQuant50_74Rect { get; }
        string RxQuant50_74Str { get; }
        string RxQuant75_100Rect { get; }
        string RxQuant75_100Str { get; }
        string RxQuant101_150Rect { get; }
        string RxQuant101_150Str { get; }
        string RxQuant151PlusRect { get; }
        string RxQuant151PlusStr { get; }

        /// <summary>
        /// Refill choices from NR through five, plus a void-after label and date.
        /// </summary>
        string RxInfoRefillRefillLbl { get; }
        string RxInfoRefillNRRect { get; }
        string RxInfoRefillOneRect { get; }
        string RxInfoRefillTwoRect { get; }
        string RxInfoRefillThreeRect { get; }
        string RxInfoRefillFourRect { get; }
        string RxInfoRefillFiveRect { get; }
        string RxInfoRefillVoidAfterLbl { get; }
        string RxInfoRefillVoidDateRect { get; }

        string FooterCutLine { get; }

        /// <summary>
        /// Footer captions with their matching values, plus a note.
        /// </summary>
        string FooterPatientLbl { get; }
        string FooterPrescriptionLbl { get; }
        string FooterPrescribedByLbl { get; }
        string FooterFooterDateLbl { get; }
        string FooterPatient { get; }
        string FooterPrescription { get; }
        string FooterPrescribedBy { get; }
        string FooterFooterDate { get; }
        string FooterNote { get; }

        /// <summary>
        /// Lookup keyed by name that returns a string; the implementer decides which names are
        /// accepted.
        /// </summary>
        string GetDataStr(string name);

        /// <summary>
        /// Takes the drawing surface and three flags: pre-printed form, drawing to screen, and
        /// display as text.
        /// </summary>
        void AdjustForm(Graphics cont, bool preprintedform, bool toScreen, bool dispAsText);
    }
}
