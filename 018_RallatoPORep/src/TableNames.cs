/*
 * Collects database table and view names as const strings so that TableMapping attributes, which
 * require compile-time constants, can name their tables; ClmInfoRecord uses CLAIMINFO and
 * ElectronicAttachmentRecord uses EATTACH. Unlike StoredProcNames, the values carry no schema
 * prefix and the class is public. Hand-written SQL in the claim record classes names tables
 * directly, such as admin.claim and admin.EAttach, so renaming a value here does not reach those
 * queries.
 */
namespace Rallato.PORep
{
   /// <summary>
   /// Identifiers do not always echo their values, so look up a table by its value string: AUDITLOG
   /// is Proclog3 and PROCEDURE is FullProcLog.
   /// </summary>
   public static class TableNames
   {
      public const string ADDRESS = "Address";
      /// <summary>
      /// Values ending in _view carry that suffix in the stored name itself; besides this one they
      /// are BALANCES, CHARGES, INSURANCEPAYMENT, OPERATORY, PAYMENT, PROCEDURETX and RSCPROVIDER.
      /// </summary>
      public const string ADJUSTMENTS = "Adjustment_View";
      public const string APPOINTMENTS = "Appt";
      public const string APPOINTMENTHISTORY = "Appthist";
      public const string AGING = "Aging";
      public const string AUDITLOG = "Proclog3";
      public const string ALERT = "PatAlerts";
      public const string BALANCES = "Balance_View";
      public const string CHARGES = "Charges_view";
      public const string CONTACTS = "Contact";
      /// <summary>
      /// Holds Claim, the table that LoadForClaimId queries as admin.claim without going through
      /// this constant.
      /// </summary>
      public const string CLAIMS = "Claim";
      /// <summary>
      /// Bound to ClmInfoRecord through its TableMapping attribute.
      /// </summary>
      public const string CLAIMINFO = "ClaimInfo";
      public const string CLINNOTES = "ClinicalNote";
      public const string CLINNOTESCATEGORY = "CnCategory";
      public const string CLINNOTESUPPORT = "ClinicalNoteSup";
      public const string CONSENTFORMS = "Consent";
      public const string DDXLABCASESTATUS = "LC_VALDETIALabCase";
      public const string DIAGNOSTICLOG = "DiagLog";
      public const string DIAGNOSTICXCODE = "DiagX";
      public const string DCATTACHMENT = "DocAttach";
      public const string DCCATEGORY =  "DocCat";
      public const string DCDOCUMENT = "Document";
      public const string DEFINITIONS = "FullDef";
      public const string DENTITION = "Dentition";
      /// <summary>
      /// Bound to ElectronicAttachmentRecord, whose DELETE statement repeats this name with the
      /// admin schema.
      /// </summary>
      public const string EATTACH = "EAttach";
      public const string EMPLOYER = "Employer";
      public const string ENTITYLINK = "EntityLink";
      public const string EOBBATCH = "EOBClaimBatch";
      public const string EOBCLAIM = "EOBClaim";
      public const string EOBPROCEDURES = "EOBClaimProc";
      public const string EOBADJUSTMENTS = "EOBClaimAdj";
      public const string EVENT = "ApptEvent";
      public const string FEESCHEDULE = "FeeSchedule";
      public const string FEESCHEDULE_CAT = "FeeScheduleNames";
      public const string GUESTIMATE = "Guestimate";
      public const string HHItem = "HHItem";
      /// <summary>
      /// A few entries use Pascal or mixed-case identifiers, such as HHItem, Ins_PatientPlanDetails
      /// and CreditCardReceipt, instead of the upper-case style.
      /// </summary>
      public const string Ins_PatientPlanDetails = "Ins_PatientPlanDetails";
      public const string INSTAB2 = "InsTab2";
      public const string INSURANCE = "InsCarrier";
      public const string INSURANCEPAYMENT = "InsPayment_view";
      public const string INSURED = "Insured";
      /// <summary>
      /// LOGFILEENTRY's value is written all in lower case, unlike most values.
      /// </summary>
      public const string LOGFILEENTRY = "logfileentry";
      public const string MEDICALLOG = "MedLog";
      public const string NOTATION = "Notation";
      public const string NOTE = "FullNotes";
      public const string OPERATORY = "operatory_view";
      public const string PAINTX = "PaintX";
      public const string PATALERTLINK = "PALink";
      public const string PARTCOMPONENT = "partnercomp";
      public const string PATEDLINK = "PELink";
      public const string PATEDTOPIC = "PETopic";
      public const string PATIENT = "Patient";
      public const string PAYMENT = "Payment_view";
      public const string PAYMENTAGREE = "PmtAgree";
      public const string PAYPLAN = "PayPlan";
      public const string PERIO = "PerioMouth";
      public const string POSTDATEDCHEQUES = "PostDate";
      public const string PROCEDURE = "FullProcLog";
      public const string PROCEDURETX = "ProcTx_view";
      public const string PROCCODE = "ProcCode";
      public const string PROVINSID = "ProvInsId";

      /// <summary>
      /// The Q group holds the form, question and response tables, whose values share the PQ_
      /// prefix.
      /// </summary>
      public const string QFORM = "PQ_Form";
      public const string QFORMQUESTION = "PQ_FormQuest";
      public const string QQUESTION = "PQ_Question";
      public const string QRESPONSE = "PQ_Response";
      public const string QRESPONSESET = "PQ_ResponseSet";
      public const string QUICKLABEL = "QuickLabel";
      public const string RECPEND = "RecallPending";
      public const string RECTYPE = "RecallType";
      public const string REFERRAL = "Referral";
      public const string REFERRALACTS = "RefActs";
      public const string REPORTS = "Reports";
      public const string REQCLMATTACH = "ReqClaimAttach";
      public const string RSCUSE = "RscUse";
      public const string RXDEF = "RxDef";
      public const string RXPAT = "RxPatient";
      public const string RXREC = "RxRec";

      /// <summary>
      /// RSCPROVIDER and RSCPRACTICE share the resource prefix but point at Provider_view and Rsc
      /// respectively.
      /// </summary>
      public const string RSCPROVIDER = "Provider_view";
      public const string RSCPRACTICE = "Rsc";

      public const string SIGNATURE = "Signature";
      public const string SIGNEDCONSENT = "SignedConsent";

      public const string STATEMENTSTATUS = "StatementStatus";

      /// <summary>
      /// TIMECLOCKSETUP and TIMECLOCKATTACH use the TC prefix in their stored names.
      /// </summary>
      public const string TIMECLOCKSETUP = "TCSetup";
      public const string TIMECLOCKATTACH = "TCAttach";

      public const string TOOTHPLACE = "ToothPlace";
      public const string TOTALS = "Totals";
      public const string TXCASE = "TxCase";
      public const string TXCASECASE = "TxCaseCase";
      public const string TXCASESTATUS = "TxCaseStatus";
      public const string WEBPATIENT = "WebPatient";
      public const string WEBRESOURCE = "WebRsc";
      public const string WEBUPDATE = "WebUpdate";
      public const string WEBPAYMENT = "WebPay";
      public const string WEBREQUEST = "WebRequest";
      public const string CreditCardReceipt = "CreditCardReceipt";
      public const string CreditCardReceiptLink = "CreditCardReceiptLink";
      public const string CreditCardTokens = "CreditCardTokens";
      public const string InsurancePayor = "InsPayor";
      public const string UserInfo = "UserInfo";
   }
}
