using System;
using Rallato.Common;
using Rallato.Common.Reports.TxPlanner;
using Rallato.POAssist.Progress.TxCases;
using Rallato.POAssist;
namespace RptTreatmentCase
{
	#region Report Structures
	/// <summary>
	/// Container for all general report information
	/// </summary>
	public class ReportInfo
	{
		/// <summary>
		/// The date the report was generated
		/// </summary>
		public DateTime reportDate { get; set; }

		/// <summary>
		///The string containing the name of the provider who generated this report
		///Typically, in the format "Dr. Name, MD"
		/// </summary>
		public string provName{ get; set; }

		/// <summary>
		/// Practice phone number that appears in the header
		/// of the report
		/// </summary>
		public string provPhone{ get; set; }

		/// <summary>
		/// The first line of the provider's address as it should appear
		/// in the header.
		/// </summary>
		public string provAddress1{ get; set; }

		/// <summary>
		/// The second line of the provider's address as it should appear
		/// in the header.
		/// </summary>
		public string provAddress2{ get; set; }


		/// <summary>
		/// The branch city
		/// </summary>
		public string provCity{ get; set; }

		/// <summary>
		/// The branch state
		/// </summary>
		public string provState{ get; set; }

		/// <summary>
		/// The branch zip code
		/// </summary>
		public string provZip{ get; set; }

		/// <summary>
		/// The provider's web address as it should appear in the 
		/// header.
		/// </summary>
		public string provWebAddress{ get; set; }

		/// <summary>
		/// The practice e-mail address shown in the header.
		/// </summary>
		public string provEMailAddress{ get; set; }

		/// <summary>
		/// The name of the patient (The object this report is being
		/// generated for) as it should appear in the header.
		/// This is the same as the patient's FormattedName property.
		/// </summary>
		public string patName{ get; set; }

		/// <summary>
		/// The birthdate of the patient that this report is being generated
		/// for as it should appear in the header.
		/// </summary>
		public string patBirthdate{ get; set; }

		/// <summary>
		/// The chart number of the patient that
		/// this report is being generated for as it should appear
		/// in the header.  This is the same as the patient's
		/// Id property.
		/// </summary>
		public string patChartNum{ get; set; }

		/// <summary>
		/// The patient's social security number as it should appear_in
		/// the report header. 
		/// </summary>
		public string patSSN{ get; set; }

		/// <summary>
		/// The name of the practice as should appear in the header
		/// of the report.
		/// </summary>
		public string practiceName{ get; set; }
		/// <summary>
		/// The case name shown for this report.
		/// </summary>
		public string caseName{ get; set; }

	    /// <summary>
	    /// The path of the tooth image; empty when none is set.
	    /// </summary>
	    public string toothImagePath{ get; set; }

		/// <summary>
		/// Every string starts empty rather than null, so header fields can be written without null
		/// checks. The report date defaults to today with no time part.
		/// </summary>
		public ReportInfo()
		{
			this.reportDate = DateTime.Today;
			this.provName = string.Empty;
			this.provPhone = string.Empty;
			this.provAddress1 = string.Empty;
			this.provAddress2 = string.Empty;
			this.provCity = string.Empty;
			this.provState= string.Empty;
			this.provZip = string.Empty;
			this.provWebAddress = string.Empty;
			this.provEMailAddress  = string.Empty;
			this.patName = string.Empty;
			this.patBirthdate = string.Empty;
			this.patChartNum = string.Empty;
			this.patSSN = string.Empty;
			this.practiceName = string.Empty;
			this.caseName = string.Empty;
			this.toothImagePath = string.Empty;
		}		
	}
	#endregion

	#region ReportOptions Class
	/// <summary>
	/// Switches for the optional sections of the treatment plan report.
	/// </summary>
	public class ReportOptions
	{
		public bool ShowTxPlanTotal{ get; set; }
		public bool ShowFeeExpirationDate{ get; set; }
		public bool showFinanceStatus{ get; set; }
		public bool showPatBalance{ get; set; }
		public bool showFamilyBalance{ get; set; }
		public bool showCaseNote{ get; set; } 
		public bool printSubtotals{ get; set; }
		public bool showSSNum{ get; set; }
		public bool showChartNum{ get; set; }
		public bool showBirthday{ get; set; }
		public bool showSnapshots{ get; set; }
		public bool showSignedConsent{ get; set; }
		public bool showGraphicChart{ get; set; }
		public bool showPatEd{ get; set; }
		public bool showProcNotes{ get; set; }
		public bool showFamilyBenefits{ get; set; }
		public bool showDentalInsBenefits{ get; set; }
		public bool showInsEstimates{ get; set; }
		public bool printPreview{ get; set; }

		/// <summary>
		/// Only the plan total and the fee expiration date start on. Every other section, including
		/// print preview, is off until it is set.
		/// </summary>
		public ReportOptions()
		{
			this.ShowTxPlanTotal = true;
			this.ShowFeeExpirationDate = true;
			this.showFinanceStatus = false;
			this.showPatBalance = false;
			this.showFamilyBalance = false;
			this.showCaseNote = false;
			this.printSubtotals = false;
			this.showSSNum = false;
			this.showChartNum = false;
			this.showBirthday = false;
			this.showSnapshots = false;
			this.showSignedConsent = false;
			this.showGraphicChart = false;
			this.showPatEd = false;
			this.showProcNotes = false;
			this.showFamilyBenefits = false;
			this.showDentalInsBenefits = false;
			this.showInsEstimates = false;
			this.printPreview = false;
		}
	}
	#endregion

	#region AppearanceOptions
	/// <summary>
	/// Page layout, colours and header style for the report.
	/// </summary>
	public class AppearanceOptions
	{

		/// <summary>
		/// Margins start at 0.0; the shown code sets no unit or range.
		/// </summary>
		public double topMargin { get; set; }			
		public double bottomMargin { get; set; }		
		public bool useCoverPage { get; set; }		
		public System.Drawing.Color headerColor1 { get; set; }		
		public System.Drawing.Color headerColor2 { get; set; }		
		public System.Drawing.Color subHeaderColor { get; set; }		
		public System.Drawing.Color fontColor { get; set; }		
		public System.Drawing.Color headerFontColor { get; set; }		
		public ETxReportStyle ReportStyle { get; set; }		
		public ETxHeaderStyle HeaderStyle { get; set; }		
		public string logoImageFileName { get; set; }

		/// <summary>
		/// The defaults give the Simple report style with a provider-name header. Two blue-toned
		/// header colours, a light sub-header colour and black text are set, and there is no logo.
		/// </summary>
		public AppearanceOptions()
		{
            this.topMargin = 0.0;
			this.bottomMargin = 0.0;
			this.useCoverPage = false;
			// Colours are given as red, green, blue with full opacity.
			this.headerColor1 = System.Drawing.Color.FromArgb(46,120,171);
			this.headerColor2 = System.Drawing.Color.FromArgb(146,20,171);
			this.subHeaderColor = System.Drawing.Color.FromArgb(41,187,232);
			this.fontColor = System.Drawing.Color.Black;
			this.headerFontColor = System.Drawing.Color.Black;
			this.logoImageFileName = string.Empty;
			this.ReportStyle = ETxReportStyle.Simple;
			this.HeaderStyle = ETxHeaderStyle.ProviderName;
		}
	}
	#endregion

	#region ProcedureDisplayOptions
	/// <summary>
	/// Controls which procedure columns appear in the report.
	/// </summary>
	public class ProcedureDisplayOptions
	{
		public bool showDate {get;set;}
		public bool showVisit {get; set;}
		public bool showTooth {get; set;}
		public bool showSurface{get; set;}
		public bool showProcCode{get; set;}
		public bool showProvider {get; set;}
		public bool showDescription {get; set;}
		public bool showApptDate {get; set;}
		public bool showProcAmount{get; set;}
		public bool showPatPortion  {get; set;}
		public bool showPrimInsPortion {get; set;}
		public bool showSecInsPortion  {get; set;}
		public bool showFeeSchedule    {get; set;}
		public string feeScheduleName  {get; set;}

		/// <summary>
		/// Every column starts visible except the appointment date. The column picker in
		/// SelectColumnsDlg uses the same defaults, with its "ApptDate" entry hidden.
		/// </summary>
		public ProcedureDisplayOptions()
		{
			this.showDate = true;
			this.showVisit = true;
			this.showTooth = true;
			this.showSurface = true;
			this.showProcCode = true;
			this.showProvider = true;
			this.showDescription = true;
			this.showApptDate = false;
			this.showProcAmount = true;
			this.showPatPortion = true;
			this.showPrimInsPortion = true;
			this.showSecInsPortion = true;
			this.showFeeSchedule = true;
			// With no name given, the fee schedule column has an empty heading text.
			this.feeScheduleName = string.Empty;
		}
	}
	#endregion

	#region Procedure Structures

	#region VisitTotals
	/// <summary>
	/// Totals of the procedures grouped by visit.
	/// </summary>
	public class VisitTotals
	{
		/// <summary>
		/// The visit these totals belong to; 0 until it is set.
		/// </summary>
		public short VisitNumber {get;set;}
		public decimal ProcAmount {get;set;}
		public decimal PatPortion {get;set;}
		public decimal PrimIns {get;set;}
		public decimal SecIns {get;set;}
		public decimal FeeSchedule {get;set;}

		public VisitTotals()
		{
			this.ResetVisit();
		}

		/// <summary>
		/// Zeroes every total, including the visit number, so one instance can be reused for the
		/// next visit group. The constructor also calls this.
		/// </summary>
		public void ResetVisit()
		{
			this.VisitNumber = 0;
			this.ProcAmount = 0.00M;
			this.PatPortion = 0.00M;
			this.PrimIns = 0.00M;
			this.SecIns = 0.00M;
			this.FeeSchedule = 0.00M;
		}
	}



	#endregion

	#region ProcedureData
	/// <summary>
	/// Container for all data related to a procedure, or service
	/// previously done for this patient.
	/// </summary>
	public class ProcedureData
	{
		/// <summary>
		/// The id of the procedure in the table Procedure
		/// </summary>
		public int ProcedureId{get;set;}

		/// <summary>
		/// The chart status of the procedure.  This information
		/// is for asthetic and does not serve any business 
		/// purposes.
		/// </summary>
		public Rallato.Common.Progress.EChartStatus chartStatus{get;set;}

		/// <summary>
		/// The procedure date that is contained in the progress
		/// notes.
		/// </summary>
		public DateTime procDate{get;set;}

		/// <summary>
		/// This is the visit number assigned in the progress
		/// notes.
		///
		/// </summary>
		public short visit{get;set;}

		/// <summary>
		///This is the tooth string
		/// </summary>
		public string tooth{get;set;}

		/// <summary>
		///The procedure surface string.
		/// </summary>
		public string surface{get;set;}

		/// <summary>
		///The procedure code as assigned in the progress note
		/// </summary>
		public string procCode{get;set;}

		/// <summary>
		///The formatted name of the provider assigned to perform
		///the procedure.  Typically in the pattern "Dr. Name, MD"
		/// </summary>
		public string provider{ get; set; }

		/// <summary>
		///The description of the procedure that has
		///been stored locally.
		/// </summary>
		public string description{get;set;}

		/// <summary>
		/// The passed in fee of the procedure.
		/// </summary>
		public decimal procAmount{ get; set; }

		/// <summary>
		/// This portion of the procedure fee is calculated 
		/// as the patient responsibility.
		/// </summary>
		public decimal patPortion{ get; set; }

		/// <summary>
		/// Estimated Portion of the procedure covered by primary
		/// insurance.
		/// </summary>
		public decimal primIns{ get; set; }

		/// <summary>
		/// Estimated Portion of the procedure covered by 
		/// secondary insurance.
		/// </summary>
		public decimal secIns{ get; set; }

		/// <summary>
		/// The portion of the procedure fee that qualified
		/// for the patients fee schedule contract discount.
		/// </summary>
		public decimal feeSched{ get; set; }

		/// <summary>
		/// The procedure note associated with the procedure.
		/// </summary>
		public string note{ get; set; }

		/// <summary>
		/// This object maintains the totals for the groupings
		/// of procedures by visit
		/// </summary>
		public VisitTotals visitTotals{ get; set; }

		/// <summary>
		/// Starts false; nothing in this class sets it.
		/// </summary>
		public bool completed{ get; set; }

		/// <summary>
		/// Defaults: no procedure id, Unknown chart status, today's date, visit 0, empty text and
		/// zero amounts.
		/// </summary>
		public ProcedureData()
		{
			this.ProcedureId = 0;
			this.chartStatus = Rallato.Common.Progress.EChartStatus.Undefined;
			this.procDate = DateTime.Today;
			this.visit = 0;
			this.tooth = string.Empty;
			this.surface = string.Empty;
			this.procCode = string.Empty;
			this.provider = string.Empty;
			this.description = string.Empty;
			// 0.0M keeps one decimal place, so an unformatted ToString gives "0.0". The totals
			// classes use 0.00M, which gives "0.00".
			this.procAmount = 0.0M;
			this.patPortion = 0.0M;
			this.primIns = 0.0M;
			this.secIns = 0.0M;
			this.feeSched = 0.0M;
			this.note = string.Empty;
			// Null until a caller attaches visit totals; readers must check for null.
			this.visitTotals = null;
			this.completed = false;
		}
	}
	#endregion
	#endregion

	#region Payment Structures

	#region TxCaseTotals
	/// <summary>
	/// An object to hold the data needed for the totals portion
	/// of the Treatment Plan Report
	/// </summary>
	public class TxCaseTotals
	{
		/// <summary>
		/// This amount is the sum of all the procedure amounts of the procedures.
		/// </summary>
		public decimal treatmentPlanTotal{ get; set; }


		/// <summary>
		/// The dedtuction that is estimated to be applied based
		/// on the patient's curret deductible status.  If a patient
		/// has $20 applied to their deductible already, and the 
		/// current estimated patient portions of the procedures
		/// is $80, this value will be $20 and the benefits this 
		/// patient actually receives would be deducted from $80.
		/// </summary>
		public decimal estDeductApplied{ get; set; }


		/// <summary>
		/// The expected payment of primary insurance (and secondary insurance).
		/// </summary>
		public  decimal estInsPayment{ get; set; }


		/// <summary>
		/// The amount of expense incurred by the patient after both estimated
		/// primary and secondary insurance payment.  This row does not indicate
		/// what the patient has actually paid.
		/// </summary>
		public decimal estPatPortion{ get; set; }
		
		/// <summary>
		/// A string that returns the current status of finances as
		/// maintained by the Practice Office.
		/// </summary>
		public string financeStatus{ get; set; }

		/// <summary>
		/// The balance the patient currently has on their account.
		/// </summary>
		public decimal patBalance{ get; set; }

		/// <summary>
		/// The total balance of all the patient's in the family.
		/// </summary>
		public decimal familyBalance{ get; set; }

		/// <summary>
		/// The date until which the prices stated in this TX plan case
		/// are valid.
		/// </summary>
		public DateTime feeExpirationDate{ get; set; }

		/// <summary>
		/// All amounts start at 0.00 and the finance status starts empty. The fee expiration date
		/// defaults to today, so a plan with no date set expires on the day it is built.
		/// </summary>
		public TxCaseTotals()
		{
			this.treatmentPlanTotal = 0.00M;
			this.estDeductApplied = 0.00M;
			this.estInsPayment = 0.00M;
			this.estPatPortion = 0.00M;
			this.financeStatus = string.Empty;
			this.patBalance = 0.00M;
			this.familyBalance = 0.00M;
			this.feeExpirationDate = DateTime.Today;
		}
	}
	#endregion

	#region InsuranceBenefits
	/// <summary>
	/// An object to hold information relevent to the insurance
	/// benefits report from TxPlanner.
	/// </summary>
	public class InsuranceBenefits
	{
		/// <summary>
		/// The maximum benefit available to the patient
		/// by their insurance companies.
		/// </summary>
		public decimal annualPlanBenefits{ get; set; }

		/// <summary>
		/// The amount previously paid this fiscal year by the insurance
		/// companies.
		/// </summary>
		public decimal paidBenefitsYTD{ get; set; }

		/// <summary>
		/// The amount of benefits that have been estimated
		/// but have not yet been paid.
		/// </summary>
		public decimal pendingInsEstYTD{ get; set; }

		/// <summary>
		/// The amount of benefits estimated to be available to the
		/// patient based on the patient's insurance plan benefits,
		/// on the patient's plan benefits, claims that have been 
		/// submitted, and estimated benefits associated with procedures
		/// that haven't been submitted to the insurance company.
		/// </summary>								
		public decimal estBenefitsRemaining{ get; set; }

		/// <summary>
		/// The date that the benefits reset themselves.
		/// </summary>
		public DateTime benefitsExpire{ get; set; }

		/// <summary>
		/// The balance owed to the practice by the primary and (if one exists)
		/// the secondary insurance for root canals.
		/// </summary>
		public decimal owedYTD_Standard{ get; set; }

		/// <summary>
		/// The balance owed to the practice by the primary and (if one exists)
		/// the secondary insurance for preventative care.
		/// </summary>
		public decimal owedYTD_Preventive{ get; set; }

		/// <summary>
		/// The balance owed to the practice by the primary and (if one exists)
		/// the secondary insurance for other services.
		/// </summary>
		public decimal owedYTD_Other{ get; set; }

		// Family members

		/// <summary>
        /// The combined plan benefits available to the patient
		/// from all the the patients of the one responsible party in the family of the patient.
		/// </summary>
		public decimal famAnnualBenefits{ get; set; }

		/// <summary>
		/// The combined plan benefits paid by the 
		/// insurance companies to all the Patients of the Responsible party in the family of the patient.
		/// </summary>
		public decimal famPaidBenefitsYTD{ get; set; }

		/// <summary>
		///  The combined plan benefits estimated as pending to
		/// be paid to all the patients in the family of the patient.
		/// </summary>
		public decimal famPendingInsEstYTD{ get; set; }

		/// <summary>
		/// The combined plan benefits remaining to everyone in the family of the patient.
		/// </summary>
		public decimal famEstBenefitsRemaining{ get; set; }

		/// <summary>
		/// The combined balance owed(for root canal procedures) to the practice by the primary and (if one exists)
		/// the secondary insurance for all the patients in the family of the patient.
		/// </summary>
		public decimal famOwedYTD_Standard{ get; set; }

		/// <summary>
		/// The combined balance owed(for preventative  procedures) to the practice by the primary and (if one exists)
		/// the secondary insurance for preventative care for all the patients in the family of the practice.
		/// </summary>
		public decimal famOwedYTD_Preventive{ get; set; }

		/// <summary>
		/// The combined balance owed to the practice by the primary and (if one exists)
		/// the secondary insurance for other services for all the patients in the family of the patient.
		/// </summary>
		public decimal famOwedYTD_Other{ get; set; }

		/// <summary>
		/// Gets  and sets the insurance Name.
		/// </summary>
		public string insuranceName{get;set;}

		/// <summary>
		/// All patient and family amounts start at 0.00 and the insurance name starts empty. The
		/// benefit reset date defaults to today.
		/// </summary>
		public InsuranceBenefits()
		{
			this.annualPlanBenefits = 0.00M;
			this.paidBenefitsYTD = 0.00M;
			this.pendingInsEstYTD = 0.00M;
			this.estBenefitsRemaining = 0.00M;
			this.benefitsExpire = DateTime.Today;
			this.owedYTD_Standard = 0.00M;
			this.owedYTD_Preventive = 0.00M;
			this.owedYTD_Other = 0.00M;
			this.famAnnualBenefits = 0.00M;
			this.famPaidBenefitsYTD = 0.00M;
			this.famPendingInsEstYTD = 0.00M;
			this.famEstBenefitsRemaining = 0.00M;
			this.famOwedYTD_Standard = 0.00M;
			this.famOwedYTD_Preventive = 0.00M;
			this.famOwedYTD_Other = 0.00M;
			this.insuranceName = string.Empty;
		}
	}
	#endregion
	#endregion

	#region General TxCase Report Structures

	#region TxCaseData
	/// <summary>
	/// The container for all data that is specific to the
	/// case that the report is being generated for.
	/// </summary>
	public class TxCaseData
	{
		/// <summary>
		///  The formal case name
		/// </summary>
		public string CaseName;

		/// <summary>
		/// The priority associated with this case.
		///  The values that this field can currently
		///  be assigned are "Immediate" "Necessary"
		///  "Alternate" and "Elective"
		/// </summary>
		public string Priority;

		/// <summary>
		/// Any alternate cases related to this case.
		/// </summary>
		public string AlternateCases;

		/// <summary>
		/// The generic note associated with this case.
		/// </summary>
		public string CaseNote;
		
		/// <summary>
		/// The teeth image for the TxCase
		/// </summary>
		public string TeethImage;
		
		/// <summary>
		/// All case fields start empty rather than null.
		/// </summary>
		public TxCaseData()
		{
			this.CaseName = string.Empty;
			this.Priority = string.Empty;
			this.AlternateCases = string.Empty;	
			this.CaseNote = string.Empty;
			this.TeethImage = string.Empty;
		}
	}

	#endregion

	#region PatientEducation
	/// <summary>
	/// Container for the patient education information
	/// that the report may contain.
	/// </summary>
	public class PatientEducation
	{
		/// <summary>
		/// The path and file name of the image for the topic
		/// that the report should use.
		/// </summary>
		public string patEdImagePath;

		/// <summary>
		/// The path and file name of the detailed text
		/// for the 
		/// topic in the rtf format.
		/// If empty, no detailed text will be
		/// shown.
		/// </summary>
		public string patEdTextPath;

		/// <summary>
		/// The plain text of all the topic selected for the patient education
		/// in the format of Topic heading 1 and corresponding title
		/// followed by a new line followed by the Topic heading 2 and corresponding 
		/// title.
		/// </summary>
		public string  patEdText;

        /// <summary>
        /// The title of the patient education topic.
        /// </summary>
        public string patEdTopicTitle;

		/// <summary>
		/// Both paths start empty. An empty text path means no detailed text is shown.
		/// </summary>
		public PatientEducation()
		{
			patEdImagePath = string.Empty;
			patEdTextPath = string.Empty;
			patEdText = string.Empty;
			patEdTopicTitle = string.Empty;
		}
	}
	#endregion


	#region SignedConsent
	/// <summary>
	/// Container for the signed consent information
	/// that the report may contain.
	/// </summary>
	public class SignedConsent
	{
		/// <summary>
		/// The text of the consent.
		/// </summary>
		public string consentText;

		/// <summary>
		/// The name of the patient who signed the consent.
		/// </summary>
		public string  patientName;

		/// <summary>
		/// The path of the patient's signature image.
		/// </summary>
		public string patSignaturePath;
		
		/// <summary>
		/// The date the patient signed; defaults to today.
		/// </summary>
		public DateTime patDate;

		/// <summary>
		/// The name of the provider on the consent.
		/// </summary>
		public string provName;

		/// <summary>
		/// The path of the provider's signature image.
		/// </summary>
		public string provSignaturePath;

		/// <summary>
		/// The date the provider signed; defaults to today.
		/// </summary>
		public DateTime provDate;

        /// <summary>
        /// The title shown on the consent page.
        /// </summary>
        public string reportTitle;

        /// <summary>
        /// Strings start empty and both signing dates default to today, so an unsigned consent
        /// still shows a date.
        /// </summary>
        public SignedConsent()
		{
			consentText             = string.Empty;
			patientName             = string.Empty;
			patSignaturePath        = string.Empty;
			patDate                 = DateTime.Today;
			provName                = string.Empty;
			provSignaturePath       = string.Empty;
			provDate                = DateTime.Today;
            reportTitle             = string.Empty;
		}
	}
	#endregion

	#region Snapshot
	/// <summary>
	/// Container for a snapshot image
	/// that the report may contain
	/// </summary>
	public class Snapshot
	{
		/// <summary>
		/// the path tp the snapshot.
		/// </summary>
		public string snapshotPath;

		/// <summary>
		/// An empty path means no snapshot image is set.
		/// </summary>
		public Snapshot()
		{
			snapshotPath = string.Empty;
		}
	}
	#endregion

	#endregion
	
	#region privateStructures

	/// <summary>
	/// Running sums of the procedure amounts, one field per money column of the report.
	/// </summary>
	public class ProcedureTotals
	{
		/// <summary>
		/// Sum of all the procedure amounts for the procedures.
		/// </summary>
		public decimal ProcAmount;
		/// <summary>
		/// Portion sums for the patient, primary insurance, secondary insurance and the fee
		/// schedule discount.
		/// </summary>
		public decimal PatPortion;
		public decimal PrimIns;
		public decimal SecIns;
		public decimal FeeSched;

		public ProcedureTotals()
		{
			this.ProcAmount = 0.00M;
			this.PatPortion = 0.00M;
			this.PrimIns = 0.00M;
			this.SecIns = 0.00M;
			this.FeeSched = 0.00M;
		}
	}


	#endregion



}
