/*
 * Declares the data contract for a treatment case report: two style enums, an interface whose
 * parameterless getters each hand over one finished piece of gathered report data, and a read-only
 * interface holding the choices made in the options dialog. The dialog interface types its report
 * and header styles with the enums declared here. Because the gathered-data getters take no
 * arguments, any filtering by the dialog choices cannot travel through these calls and has to
 * happen inside whatever implements them.
 */
using System.Collections;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.Shared.Settings.Chart;

namespace RptTreatmentCase
{
   /// <summary>
   /// Members take implicit values 0 to 5 in declaration order, so Simple is what an unset field of
   /// this type holds, and reordering shifts any stored number. The ReportStyle default
   /// "Contemporary" in XMLTxCasePrintOptions is a string that matches a member name here.
   /// </summary>
   public enum ETxReportStyle
   {
      Simple,
      Classic,
      Contemporary,
      Elegant,
      Modern,
      Retro
   }
   /// <summary>
   /// PracticeName, the first member, is the zero value an unassigned field of this type holds.
   /// </summary>
   public enum ETxHeaderStyle { PracticeName, ProviderName, PatientName }
   public interface IGatheredData
   {
      //This is the last call before the report class has the data it needs 
      ReportInfo                          GetReportInfo();
      ReportOptions                       GetReportOptions();
      AppearanceOptions                   GetAppearanceOptions();
      ProcedureDisplayOptions             GetProcedureDisplayOptions();

      EntityCollection<ApptRecord>        GetPatientAppointments();
      ProcedureData[]                     GetProcedureDataArray();
      ProcedureTotals                     GetProcedureTotals();
      TxCaseTotals                        GetTxCaseTotals();
      InsuranceBenefits                   GetPrimInsuranceBenefits();
      InsuranceBenefits                   GetSecInsuranceBenefits();
      TxCaseData                          GetTxCaseData();
      /// <summary>
      /// ArrayList is untyped, so callers must cast each element themselves; the interface fixes
      /// neither the element type nor whether an empty list or null means there is nothing to show.
      /// </summary>
      ArrayList                           GetPatientEducationArray();
      ArrayList                           GetSignedConsentArray();
      Snapshot[]                          GetSnapshotArray();
   }

    //This is the interface that should be bound to the report to get all the data the tx case needs.
    public interface ITxCaseDialog
    {
        //From Tab1
        bool                    ExcludeCompletedProcs { get; }
        bool                    ShowTxPlanTotal { get; }
        bool                    ShowFeeExpirationDate { get; }
        int                     FeeScheduleNum { get; }
        string                  FeeScheduleName { get; }
        bool                    PrintPreview { get; }

        //From Tab2
        bool                    ShowFinanceStatus { get; }
        bool                    ShowPatBalance { get; }
        bool                    ShowFamilyBalance { get; }
        bool                    ShowTxCaseNote { get; }
        bool                    ShowGraphicChart { get; }
        bool                    ShowPatEducation { get; }
        bool                    ShowSignedConsent { get; }
        bool                    ShowSnapshots { get; }

        //From Tab3
        bool                    PrintSubtotals { get; }
        bool                    UseAlternateDescriptions { get; }
        bool                    UseDentalPlanMaximums { get; }
        bool                    CompareToFee { get; }
        bool                    ShowSSN { get; }
        bool                    ShowChartNum { get; }
        bool                    ShowBirthday { get; }
        /// <summary>
        /// Column order, width and state live in this metadata, apart from the per-column
        /// ShowColumn flags further down, so an implementer has to keep both views consistent.
        /// </summary>
        DUGMetaData             ColumnMetaData { get; }

        //From Tab4
        EToothSets              TeethStyle { get; }
        ETxReportStyle          ReportStyle { get; }
        ETxHeaderStyle          HeaderStyle { get; }
        /// <summary>
        /// Plain doubles, with no unit or range fixed by the interface.
        /// </summary>
        double                  TopMargin { get; }
        double                  BottomMargin { get; }
        bool                    HideFamBenefits { get; }
        bool                    IncludeProcNotes { get; }
        bool                    HideInsEstimates { get; }
        bool                    HideInsBenefits { get; }
        System.Drawing.Color    HeaderColor1 { get; }
        System.Drawing.Color    HeaderColor2 { get; }
        System.Drawing.Color    SubHeaderColor { get; }
        System.Drawing.Color    FontColor { get; }
        System.Drawing.Color    HeaderFontColor { get; }
        bool                    UseCoverPage { get; }
        string                  LogoImageFilename { get; }
        string                  WebAddress { get; }
        string                  EmailAddress { get; }

        //Columns
        bool ShowColumnDate { get; }
        bool ShowColumnVisit { get; }
        bool ShowColumnTooth { get; }
        bool ShowColumnSurface { get; }
        bool ShowColumnProcedureCode { get; }
        bool ShowColumnProvider { get; }
        bool ShowColumnDescription { get; }
        bool ShowColumnApptDate { get; }
        bool ShowColumnProcAmount { get; }
        bool ShowColumnPatientPortion { get; }
        bool ShowColumnPrimInsPortion { get; }
        bool ShowColumnSecInsPortion { get; }

        // Visit Numbers
        ArrayList VisitNumberArray { get; }
    }
}
