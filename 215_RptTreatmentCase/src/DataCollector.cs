/*
 * Collects everything a treatment case report needs from an options dialog, a patient and one
 * treatment case, and keeps it in report objects that the caller reads back through the Get
 * methods. FillDataMembers is the single entry point. It stores its inputs and fills the header,
 * options and case data, which includes painting the tooth chart to a temp image. Next it builds
 * an insurance estimator, walks the case's procedures into rows with per-visit and overall totals,
 * and then fills the case totals, insurance benefits, signed consents, snapshots and education
 * topics. Every image it writes goes to the temp folder under a name drawn from the shared
 * _imageFileCount counter.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;

using Rallato.Shared;
using Rallato.ReportBase;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Rallato.Common.Claims;
using Rallato.Common.TxPresenter;
using Rallato.Common.Reports;
using Rallato.Persist;
using Rallato.Common.Forms;
using Rallato.PORep;
using Rallato.POAssist;
using Rallato.POAssist.Finance;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.Shared.Forms;
using Rallato.PORep.Signature;
using Rallato.PORep.PatientEd;
using Rallato.PORep.Finance;
using Rallato.PORep.TreatmentPlan;
using Rallato.PORep.Consents;
using Rallato.Shared.Nondb;
using InsEstimator;
using Rallato.Common.Insurance;
using Rallato.Chart.Engine2D;
using Microsoft.Ink;

namespace RptTreatmentCase
{
	/// <summary>
	/// Gathers the data for the treatment case report.
	/// </summary>
	public class DataCollector : IGatheredData
	{
		#region private data members
		private Patient _patient;
		private TxCase _currentCaseRecord;
		private ITxCaseDialog _treatmentCaseDialog;
		/// <summary>
		/// Education topics passed in by the caller; AddPatEducationArray adds them only after the
		/// procedure-linked topics.
		/// </summary>
		private ArrayList _patEdTopicArray;
		/// <summary>
		/// Topic ids already placed in the report, used by TopicWasAdded so that no topic appears
		/// twice.
		/// </summary>
		private ArrayList _patEdAddedTopics;
		/// <summary>
		/// Shared counter that is incremented before each temp image name is made, so every image
		/// written by this instance gets a distinct name.
		/// </summary>
		private int _imageFileCount;
		/// <summary>
		/// Sum of the amounts of the included, non-completed procedures; FillTotalsData copies it
		/// into treatmentPlanTotal.
		/// </summary>
		private decimal _totalCaseAmount;
		/// <summary>
		/// Replaced partway through FillDataMembers: the case-scoped estimator serves the procedure
		/// rows, and a second one built with case id 0 serves the benefit figures.
		/// </summary>
		private IInsuranceEstimator _insEstimator;
		/// <summary>
		/// Estimate for the procedure that AddProcedureRecToArray is working on at the moment.
		/// </summary>
		private ProcedureEstData _procEstData;

		/// <summary>
		/// Cache of every education topic, loaded on the first findTopic call and reused after
		/// that.
		/// </summary>
		private EntityCollection<PETopicRecord> _patEdTopics;
		private PatientBalanceForward _patientBalanceForward;
		private AgingRecord _agingRec;

		private EntityCollection<ApptRecord> m_patientAppointments;
		private ReportInfo _reportInfo;
		private ReportOptions _reportOptions;
		private AppearanceOptions _appearanceOptions;
		private ProcedureDisplayOptions _procedureDisplayOptions;
		/// <summary>
		/// After FillProcedureData this holds only the included procedures, packed with no null
		/// gaps.
		/// </summary>
		private ProcedureData[] _procedureDataArray;
		private ProcedureTotals _procedureTotals;
		private TxCaseTotals _txCaseTotals;
		private InsuranceBenefits _primaryInsuranceBenefits;
		private InsuranceBenefits _secondaryInsuranceBenefits;
		private TxCaseData _txCaseData;
		private ArrayList _patientEducationArray;
		private ArrayList _signedConsentArray;
		private Snapshot[] _snapshotArray;
		#endregion

		/// <summary>
		/// The default Constructor
		/// </summary>
		public DataCollector()
		{
			// The output objects are created here so the Fill methods can set their fields
			// directly; the procedure array and totals are left to FillProcedureData.
			_reportInfo = new ReportInfo();
			_reportOptions = new ReportOptions();
			_appearanceOptions = new AppearanceOptions();
			_procedureDisplayOptions = new ProcedureDisplayOptions();
			_txCaseTotals = new TxCaseTotals();
			_primaryInsuranceBenefits = new InsuranceBenefits();
			_secondaryInsuranceBenefits = new InsuranceBenefits();
			_txCaseData = new TxCaseData();
			_patientEducationArray = new ArrayList();
			_signedConsentArray = new ArrayList();
			// Snapshots stay null unless they are shown and a snapshot list is supplied.
			_snapshotArray = null;
			_agingRec = null;
			m_patientAppointments = null;

			_patEdTopicArray = null;
			// Starts as an empty list rather than null because TopicWasAdded adds ids to it.
			_patEdAddedTopics = new ArrayList();
			_imageFileCount = 0;

			//make sure our tmp folder exists
			Utilities.PrepareTempFolder();
		}

		/// <summary>
		/// Clear all member variables
		/// </summary>
		public void ClearMemory()
		{
			// Once this runs, the Fill methods would dereference the nulled output objects, so a
			// cleared instance cannot be filled again; _imageFileCount and _totalCaseAmount are
			// not reset.
			_patient = null;
			_currentCaseRecord = null;
			_treatmentCaseDialog = null;
			
			_patEdTopicArray = null;
			_patEdAddedTopics = null;
			_insEstimator = null;
			_patEdTopics = null;
			_patientBalanceForward = null;
			_agingRec = null;
			m_patientAppointments = null;
			_reportInfo = null;
			_reportOptions = null;
			_appearanceOptions = null;
			_procedureDisplayOptions = null;
			_procedureDataArray = null;
			_procedureTotals = null;
			_txCaseTotals = null;
			_primaryInsuranceBenefits = null;
			_secondaryInsuranceBenefits = null;
			_txCaseData = null;
			_patientEducationArray = null;
			_signedConsentArray = null;
			_snapshotArray = null;

		}

		#region public methods
		/// <summary>
		/// Method to fill all the data members with values
		/// </summary>
		public void FillDataMembers( ITxCaseDialog treatmentCaseDialog,
									 Patient patient,
									 TxCase currentCaseRecord,
									 ArrayList snapshotList,
									 ArrayList patEdTopicArray,
									 string practiceName)
		{
			// These must be stored first because every Fill method below reads them from the
			// fields.
			_treatmentCaseDialog = treatmentCaseDialog;
			_patient = patient;
			_currentCaseRecord = currentCaseRecord;
			_patEdTopicArray = patEdTopicArray;

			// Order matters: FillReportInfo sets toothImagePath, and FillCaseData copies it into
			// TxCaseData.TeethImage.
			FillReportInfo( practiceName );
			FillReportOptions();
			FillCaseData();
			FillAppearanceOptions();
			FillProcedureDisplayOptions();

			//if we are using the max, then the flow for all calculations is different for the ins estimator.
			//create a second ins estimator just for that calculation.
			GuesEnums.GuestimateOptions maxOption = GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums;
			// With maximums turned on the estimator is built with the Default option; otherwise it
			// is told not to use dental plan maximums.
			if( _treatmentCaseDialog.UseDentalPlanMaximums )
			{
				maxOption = GuesEnums.GuestimateOptions.Default;
			}
			//create the insEstimator
			_insEstimator = new EstimateHelper( _patient.PatientId, _currentCaseRecord.CaseId, maxOption );

			// The balance objects are created only when shown, and FillTotalsData reads each one
			// only under the same flag.
			if( _treatmentCaseDialog.ShowPatBalance )
			{
				_patientBalanceForward = new PatientBalanceForward( _patient.PatientId, _patient.GuarantorId );
			}
			if( _treatmentCaseDialog.ShowFamilyBalance )
			{
				_agingRec = new AgingRecord( _patient.GuarantorId );
			}

			// Appointments are loaded whatever the report options are.
			m_patientAppointments = ApptRecord.GetAppointmentsForPatient( _patient.PatientId );
			// Needs the case-scoped estimator above, because each row asks it for that procedure's
			// estimate.
			FillProcedureData();

			//fill out the totals
			decimal maxUsed = 0;
			if( _treatmentCaseDialog.UseDentalPlanMaximums )
			{
				// The deductible total is requested only when maximums are used; otherwise 0 is
				// passed on as estDeductApplied.
				maxUsed = _insEstimator.GetTotalTxProcEstDeductible( 0, false, false );
			}
			FillTotalsData( maxUsed );

			maxOption = GuesEnums.GuestimateOptions.Default;
			// The estimator is rebuilt with case id 0 and the Default option, so the benefit
			// figures do not depend on this case or on the maximums choice.
			_insEstimator = new EstimateHelper( _patient.PatientId, 0, maxOption );
			//fill out the prim ins benefits
			IInsuranceBenefits patBenefits = _insEstimator.GetInsuranceBenefits( _patient.PatientId, EInsurancePosition.Primary, false );
			//we need to add in any paid benefits from other Dental Ins Objects
			patBenefits.PaidBenefitsYTD = _patient.PrimaryBenefits;
			// Only the patient-level PaidBenefitsYTD is overwritten from the patient record; the
			// family figures stay as the estimator reports them.
			IInsuranceBenefits famBenefits = _insEstimator.GetInsuranceBenefits( _patient.PatientId, EInsurancePosition.Primary, true );
			FillInsuranceBenefits( _primaryInsuranceBenefits, patBenefits, famBenefits );
			// The name stays empty when the patient has no primary dental insurance.
			_primaryInsuranceBenefits.insuranceName = string.Empty;
			if( _patient.PrimaryDentalInsurance != null )
			{
				_primaryInsuranceBenefits.insuranceName = _patient.PrimaryDentalInsurance.CompanyName;
			}

			//fill out the sec ins benefits.
			patBenefits = _insEstimator.GetInsuranceBenefits( _patient.PatientId, EInsurancePosition.Secondary, false );
			//we need to add in any paid benefits from other Dental Ins Objects
			patBenefits.PaidBenefitsYTD = _patient.SecondaryBenefits;
			famBenefits = _insEstimator.GetInsuranceBenefits( _patient.PatientId, EInsurancePosition.Secondary, true );
			FillInsuranceBenefits( _secondaryInsuranceBenefits, patBenefits, famBenefits );
			_secondaryInsuranceBenefits.insuranceName = string.Empty;
			if( _patient.SecondaryDentalInsurance != null )
			{
				_secondaryInsuranceBenefits.insuranceName = _patient.SecondaryDentalInsurance.CompanyName;
			}
			// Education topics selected by the caller come last, so topics already added from
			// procedure links are skipped by TopicWasAdded.
			FillSignedConsentArray();
			FillSnapshotsData( snapshotList );
			AddPatEducationArray();
		}

		/// <summary>
		/// Public access to the Report Info 
		/// </summary>
		public ReportInfo GetReportInfo()
		{
			return _reportInfo;
		}

		public ReportOptions GetReportOptions()
		{
			return _reportOptions;
		}

		public AppearanceOptions GetAppearanceOptions()
		{
			return _appearanceOptions;
		}

		public ProcedureDisplayOptions GetProcedureDisplayOptions()
		{
			return _procedureDisplayOptions;
		}

		public ProcedureData[] GetProcedureDataArray()
		{
			return _procedureDataArray;
		}

		public ProcedureTotals GetProcedureTotals()
		{
			return _procedureTotals;
		}

		public TxCaseTotals GetTxCaseTotals()
		{
			return _txCaseTotals;
		}

		public InsuranceBenefits GetPrimInsuranceBenefits()
		{
			return _primaryInsuranceBenefits;
		}

		public InsuranceBenefits GetSecInsuranceBenefits()
		{
			return _secondaryInsuranceBenefits;
		}

		public TxCaseData GetTxCaseData()
		{
			return _txCaseData;
		}

		public ArrayList GetPatientEducationArray()
		{
			return _patientEducationArray;
		}

		public ArrayList GetSignedConsentArray()
		{
			return _signedConsentArray;
		}

		public Snapshot[] GetSnapshotArray()
		{
			return _snapshotArray;
		}

		/// <summary>
		/// Gets the collection of future patient appointments
		/// </summary>
		/// <returns></returns>
		public EntityCollection<ApptRecord> GetPatientAppointments()
		{
			return m_patientAppointments;
		}
		#endregion

		#region private methods
		private void FillReportInfo( string practiceName )
		{
			//Fill in the report info
			_reportInfo.practiceName = practiceName;
			// Requires the patient to have a primary provider, since its fields are read with no
			// null check.
			_reportInfo.provName = _patient.PrimaryProvider.Name_FMLT;
			_reportInfo.provPhone = _patient.PrimaryProvider.Phone;
			// street1 is reused as a temporary for the second street line and then the city.
			string street1 = _patient.PrimaryProvider.Street;
			_reportInfo.provAddress1 = street1;
			street1 = _patient.PrimaryProvider.Street2;
			_reportInfo.provAddress2 = street1;
			street1 = _patient.PrimaryProvider.City;
			string street2 = _patient.PrimaryProvider.State;
			string street3 = _patient.PrimaryProvider.Zip;
			_reportInfo.provCity = street1;
			_reportInfo.provState = street2;
			_reportInfo.provZip = street3;
			_reportInfo.provWebAddress = _treatmentCaseDialog.WebAddress;
			_reportInfo.provEMailAddress = _treatmentCaseDialog.EmailAddress;
			_reportInfo.patName = _patient.Name_FML;
			_reportInfo.patBirthdate = Utilities.GetDateString( _patient.BirthDate );
			_reportInfo.patChartNum = _patient.ChartNumber;
			_reportInfo.patSSN = _patient.SSN;
			_reportInfo.caseName = _currentCaseRecord.Description;

			//tooth image path
			_reportInfo.toothImagePath = CreateToothImage();
		}

		private string CreateToothImage()
		{
			// This stays empty if any step throws, so the report still prints without the chart
			// image.
			string imgFilePath = string.Empty;
			try
			{
				//set up charting amd gather up data
				IChartEngine chart = TxCaseUtilities.Get2DChartEngine();
				int width = 1240;	//This is based on the phyiscal paper size given a resoltion of 300
				int height = 767;	//based on the phyiscal paper size given a resoltion of 300

				// The bitmap's pixel size is fixed; only its resolution metadata changes below.
				Bitmap img = new Bitmap( width, height );

				//set the resolution
				float res = img.HorizontalResolution;
				float vRes = img.VerticalResolution;
				//increase the resolution to 450 which will make it wider, but not change the actual image size.
				img.SetResolution( res * 1.5F, vRes * 1.5F);

				//Filter out just the Condtions and completed work which are the proceudes
				ReportProgressFilter filter = new ReportProgressFilter( _patient.Progress.Items );
				// Only this case's treatment plan, existing work, conditions and completed work
				// are painted; notes and exams are left out.
				filter.ViewByCase = _currentCaseRecord;
				filter.ViewTreatementPlan = true;
				filter.ViewProgressNotes = false;
				filter.ViewExistingWork = true;
				filter.ViewExams = false;
				filter.ViewConditions = true;
				filter.ViewCompletedWork = true;
				filter.ViewClinicalNotes = false;

				//set the style
				((Rallato2DTeethControl)chart).SetTeethImageSet(_treatmentCaseDialog.TeethStyle);
				//set the teeth
				((Rallato2DTeethControl)chart).Mouth = filter.MouthFilter;
				//Paint it
				((Rallato2DTeethControl)chart).PaintToBitmap( img );
				//set the resolution back to what it should be for the final image
				img.SetResolution( 300, 300);
				//save it
				imgFilePath = CopyImageFile( img );
			}
			catch( Exception ex )
			{
				//something went wrong, but we want to keep going to print the report, but log the error.
				System.Console.WriteLine( ex.Message );
			}
			return imgFilePath;
		}

		private void FillReportOptions( )
		{
			// The dialog flags are copied as they are, except the three Hide flags, which are
			// inverted into show flags further down.
			_reportOptions.ShowTxPlanTotal = _treatmentCaseDialog.ShowTxPlanTotal;
			_reportOptions.ShowFeeExpirationDate = _treatmentCaseDialog.ShowFeeExpirationDate;
			_reportOptions.showFinanceStatus = _treatmentCaseDialog.ShowFinanceStatus;
			_reportOptions.showPatBalance = _treatmentCaseDialog.ShowPatBalance;
			_reportOptions.showFamilyBalance = _treatmentCaseDialog.ShowFamilyBalance;
			_reportOptions.showCaseNote = _treatmentCaseDialog.ShowTxCaseNote;
			_reportOptions.printSubtotals = _treatmentCaseDialog.PrintSubtotals;
			_reportOptions.showSSNum = _treatmentCaseDialog.ShowSSN;
			_reportOptions.showChartNum = _treatmentCaseDialog.ShowChartNum;
			_reportOptions.showBirthday = _treatmentCaseDialog.ShowBirthday;

			//new for v6
			_reportOptions.showSnapshots = _treatmentCaseDialog.ShowSnapshots;
			_reportOptions.showSignedConsent = _treatmentCaseDialog.ShowSignedConsent;
			_reportOptions.showGraphicChart = _treatmentCaseDialog.ShowGraphicChart;
			_reportOptions.showPatEd = _treatmentCaseDialog.ShowPatEducation;
			_reportOptions.showProcNotes = _treatmentCaseDialog.IncludeProcNotes;
			_reportOptions.showFamilyBenefits = !_treatmentCaseDialog.HideFamBenefits;
			_reportOptions.showDentalInsBenefits = !_treatmentCaseDialog.HideInsBenefits;
			_reportOptions.showInsEstimates = !_treatmentCaseDialog.HideInsEstimates;
			_reportOptions.printPreview = _treatmentCaseDialog.PrintPreview;

		}

		/// <summary>
		/// Method to fill the Appearance Options 
		/// </summary>
		private void FillAppearanceOptions()
		{
			_appearanceOptions.topMargin = _treatmentCaseDialog.TopMargin;
			_appearanceOptions.bottomMargin = _treatmentCaseDialog.BottomMargin;
			_appearanceOptions.useCoverPage = _treatmentCaseDialog.UseCoverPage;
			_appearanceOptions.headerColor1 = _treatmentCaseDialog.HeaderColor1;
			_appearanceOptions.headerColor2 = _treatmentCaseDialog.HeaderColor2;
			_appearanceOptions.subHeaderColor = _treatmentCaseDialog.SubHeaderColor;
			_appearanceOptions.fontColor = _treatmentCaseDialog.FontColor;
			_appearanceOptions.headerFontColor = _treatmentCaseDialog.HeaderFontColor;
			_appearanceOptions.ReportStyle = _treatmentCaseDialog.ReportStyle;
			_appearanceOptions.HeaderStyle = _treatmentCaseDialog.HeaderStyle;

			//new for v6					
			string logoImageFileName = "LogoImage.png";
			// Only a bare file name is set; no folder is attached here.
			_appearanceOptions.logoImageFileName = logoImageFileName;
		}

		private void FillProcedureDisplayOptions()
		{
			//procedure display Options 
			_procedureDisplayOptions.showDate = _treatmentCaseDialog.ShowColumnDate;
			_procedureDisplayOptions.showVisit = _treatmentCaseDialog.ShowColumnVisit;
			_procedureDisplayOptions.showTooth = _treatmentCaseDialog.ShowColumnTooth;
			_procedureDisplayOptions.showSurface = _treatmentCaseDialog.ShowColumnSurface;
			_procedureDisplayOptions.showProcCode = _treatmentCaseDialog.ShowColumnProcedureCode;
			_procedureDisplayOptions.showProvider = _treatmentCaseDialog.ShowColumnProvider;
			_procedureDisplayOptions.showDescription = _treatmentCaseDialog.ShowColumnDescription;
			_procedureDisplayOptions.showApptDate = _treatmentCaseDialog.ShowColumnApptDate;

			_procedureDisplayOptions.showProcAmount = _treatmentCaseDialog.ShowColumnProcAmount;
			_procedureDisplayOptions.showPatPortion = _treatmentCaseDialog.ShowColumnPatientPortion;
			_procedureDisplayOptions.showPrimInsPortion = _treatmentCaseDialog.ShowColumnPrimInsPortion;
			_procedureDisplayOptions.showSecInsPortion = _treatmentCaseDialog.ShowColumnSecInsPortion;
			
			// A portion column is forced off when the patient lacks that insurance, whatever the
			// dialog asked for.
			if( _patient.HasSecondaryDentalIns == false )
			{
				_procedureDisplayOptions.showSecInsPortion = false;
			}
			if( _patient.HasPrimaryDentalIns == false )
			{
				_procedureDisplayOptions.showPrimInsPortion = false;
			}

			_procedureDisplayOptions.showFeeSchedule = _treatmentCaseDialog.CompareToFee;
			string feeScheduleName = _treatmentCaseDialog.FeeScheduleName;
			int posDecimalPoint = 0;
	
			// A name whose fourth character is a dot has its first three characters parsed as a
			// number; for example, "012.Standard" gives 12 and becomes "Fee - 12".
			if( feeScheduleName.Length > 3 )
			{
				if( feeScheduleName[3] == '.' )
				{
					try 
					{
						// Non-numeric prefixes throw here and leave posDecimalPoint at 0, so the
						// name is kept unchanged; a prefix of "000" also leaves it unchanged.
						posDecimalPoint = int.Parse( feeScheduleName.Substring(0,3 ));
					}
					catch( Exception e )
					{
                        Console.WriteLine("error gathering data for report : " + e.Message);
						posDecimalPoint = 0;
					}
				}
			}

			if( feeScheduleName.Length > 1 && posDecimalPoint > 0 )
			{
				feeScheduleName = "Fee - " + posDecimalPoint;
			}
			_procedureDisplayOptions.feeScheduleName = feeScheduleName;
		}

		private void FillProcedureData()
		{
			// Both totals are reset on each call, so figures from an earlier run are not carried
			// over.
			_totalCaseAmount = 0;
			_procedureTotals = new ProcedureTotals();

			if( _currentCaseRecord != null )
			{
				int index = 0;
				int size = 0;
				// One VisitTotals object is shared by every row of a visit, so each row points to
				// that visit's full running totals rather than a partial snapshot.
				VisitTotals visitTotals = new VisitTotals();
				//get the selected procedures
				IProgressItemContainer[] procRecArray = _currentCaseRecord.FilteredProcedures;
				_procedureDataArray = new ProcedureData[ procRecArray.Length ];

				for( index = 0; index < procRecArray.Length; index++ )
				{
					ProcedureContainer procRec = 
						((ProcedureContainer)procRecArray[ index ]);
					//check to see if it is a new Visit #
					if( procRec.TxCaseVistNumber != visitTotals.VisitNumber )
					{
						visitTotals = new VisitTotals();
					}
					//must filter out some procedures
					if( FilterProcedureRec( procRec ) )
					{
						// The row goes in at the source index, leaving excluded slots null until
						// the packing pass below removes them.
						AddProcedureRecToArray( procRec, index, visitTotals );
						AddPatEducationInfo( procRec.ProcedureCodeId );
						//increase the cnt of valid procs
						size++;
					}
					else
					{
						_procedureDataArray[ index ] = null;
					}
				}
				//if empty, return at least 1 empty element to avoid report errors due to empty array
				if( procRecArray.Length == 0 )
				{
					_procedureDataArray = new ProcedureData[ 1 ];
					_procedureDataArray[ 0 ] = new ProcedureData();
					//increase the cnt of valid procs
					size++;
				}

				//resize the array if different.
				ProcedureData[] tempProcedureDataArray = new ProcedureData[ size ];
				size = 0;
				for( index = 0; index < _procedureDataArray.Length; index++ )
				{
					if( _procedureDataArray[ index ] != null )
					{
						tempProcedureDataArray[ size ] = _procedureDataArray[ index ];
						size++;
					}
				}
				_procedureDataArray = tempProcedureDataArray;
			}
		}

		private bool FilterProcedureRec( ProcedureContainer procedure )
		{
			bool validProc = true;
			bool includeVisitNumber = true;
			bool includeChartStatus = true;
			ArrayList visitNumberArray = _treatmentCaseDialog.VisitNumberArray;
			//filter for the visit number
			if( visitNumberArray != null && visitNumberArray.Count > 0 && (int)visitNumberArray[0] > -1 )
			{
				includeVisitNumber = false;
				for( int index = 0; index < visitNumberArray.Count; index ++ )
				{
					// Entries must be boxed ints, or the cast throws.
					if( procedure.TxCaseVistNumber == (int)visitNumberArray[ index ] )
					{
						includeVisitNumber = true;
					}
				}
			}

			if( _treatmentCaseDialog.ExcludeCompletedProcs )
			{
				//filter for the chart status
				if( procedure.ChartStatus == EChartStatus.Completed )
				{
					// Completed procedures are dropped only when the dialog asks to exclude them;
					// otherwise they are kept as completed rows.
					includeChartStatus = false;
				}
			}
			//if we dont pass chart Status or visit then it is not valid
			if( !includeChartStatus || !includeVisitNumber )
			{
				validProc = false;
			}
			return validProc;
		}

		private void AddProcedureRecToArray( ProcedureContainer procRec, int index , VisitTotals visitTotalsData )
		{
			_procedureDataArray[ index ] = new ProcedureData();
			//we only want ins estimates and totals for procedures that are not complete
			_procedureDataArray[ index ].chartStatus = procRec.ChartStatus;

			// Completed procedures get no amount, estimates or fee, add nothing to any total, and
			// are only flagged as completed.
			if (procRec.ChartStatus != EChartStatus.Completed) 
			{
				_procedureDataArray[ index ].ProcedureId = procRec.ProcedureId;
				//improved column layout
				_procedureDataArray[ index ].procAmount =  procRec.Amount;
				_procedureTotals.ProcAmount += procRec.Amount;
				visitTotalsData.ProcAmount += procRec.Amount;
				//improved column layout
				_procEstData = _insEstimator.GetProcedureEstData( procRec.ProcedureId );
				_totalCaseAmount += procRec.Amount;
				decimal patPortion = procRec.Amount;

				//primary DentalInsurance Portion
				decimal primIns = _procEstData.GetInsuranceEstimateWOutMax( EInsurancePosition.Primary);
				//we want the max applied idf they selected it.
				if(_treatmentCaseDialog.UseDentalPlanMaximums == true)
				{
					primIns = _procEstData.GetInsuranceEstimate( EInsurancePosition.Primary );
				}
				_procedureDataArray[ index ].primIns = primIns;
				_procedureTotals.PrimIns += primIns;
				visitTotalsData.PrimIns += primIns;
				// patPortion is the amount less both estimates, for example 200 - 120 - 50 = 30;
				// it is used only when the estimator reports no primary insurance.
				patPortion -= primIns;

				//secondary DentalInsurance Portion
				decimal secIns = _procEstData.GetInsuranceEstimateWOutMax( EInsurancePosition.Secondary );
				//we want the max applied idf they selected it.
				if(_treatmentCaseDialog.UseDentalPlanMaximums == true)
				{
					secIns = _procEstData.GetInsuranceEstimate( EInsurancePosition.Secondary );
				}
				_procedureDataArray[ index ].secIns = secIns;
				_procedureTotals.SecIns += secIns;
				visitTotalsData.SecIns += secIns;
				patPortion -= secIns;
				//calculate the byPat portion
				decimal patAmount = 0;
				if( _insEstimator.HasPrimaryInsurance() )
				{
					if( _treatmentCaseDialog.UseDentalPlanMaximums == true )
					{
						// With primary insurance the estimator's own patient portion is used,
						// matching the maximums choice, instead of the subtraction above.
						patAmount = _procEstData.PatPortion;
					}
					else
					{
						patAmount = _procEstData.PatPortionWout;
					}
				}
				else
				{
					patAmount = patPortion;
				}
				//don't due to zero for insurance overages
				if( patAmount < 0 )
				{
					// A negative result is clipped, for example 100 - 80 - 40 = -20 becomes 0, and
					// the clipped value is what goes into the totals.
					patAmount = 0;
				}
				_procedureDataArray[ index ].patPortion = patAmount;
				_procedureTotals.PatPortion += patAmount;
				visitTotalsData.PatPortion += patAmount;

				//fee sched
				EntityCollection<FeeschedRecord> feeSchedCol = FeeschedRecord.LoadByCodeIdAndSchedId( 
					procRec.ProcedureCodeId, _treatmentCaseDialog.FeeScheduleNum );

				decimal feeSchedAmount = 0;
				if( feeSchedCol != null )
				{
					if( feeSchedCol.Count > 0 )
					{
						// Only the first fee schedule record for this code and schedule number is
						// used; with no records the fee is 0.
						feeSchedAmount = feeSchedCol[ 0 ].Amount;
					}
				}
				_procedureDataArray[ index ].feeSched = feeSchedAmount;
				_procedureTotals.FeeSched += feeSchedAmount;
				visitTotalsData.FeeSchedule += feeSchedAmount;
				_procedureDataArray[ index ].completed = false;
			}
			else
			{
				_procedureDataArray[ index ].completed = true;
			}
			_procedureDataArray[ index ].procDate = procRec.Date;
			_procedureDataArray[ index ].visit = procRec.TxCaseVistNumber;
			// Setting the visit number here makes the next procedure with the same visit keep
			// adding into this same object.
			visitTotalsData.VisitNumber = procRec.TxCaseVistNumber;
			_procedureDataArray[ index ].tooth = procRec.ToothString;
			if(procRec.Surface != null )
			{
				// Commas are removed from the surface, so "M,O,D" becomes "MOD"; a null surface
				// becomes empty.
				_procedureDataArray[ index ].surface = procRec.Surface.Replace(",","" );
			}
			else
			{
				_procedureDataArray[ index ].surface = string.Empty;
			}

			_procedureDataArray[ index ].procCode = procRec.AdaCode;
			_procedureDataArray[ index ].provider = procRec.ProviderId;
			
			//v6 we use the Layman Descriptions if specified in the options the user selected.
			//v6 fix to use the method in reputils to get the appropriate Layman description
			if(_treatmentCaseDialog.UseAlternateDescriptions == true)
			{
				// The layman description is used when alternate descriptions are chosen, and both
				// paths pass the referral type and id to GetFullDescription.
				_procedureDataArray[ index ].description =ReportUtilities.GetFullDescription(
					procRec.ReferralType, procRec.ReferralId, procRec.GetProcedureCode().LaymanDescription);
			}
			else
			{
				_procedureDataArray[ index ].description =ReportUtilities.GetFullDescription(
					procRec.ReferralType, procRec.ReferralId, procRec.GetProcedureCode().Description);
			}
			// This stores a reference to the shared visit object, so later procedures of the same
			// visit update this row's totals too.
			_procedureDataArray[ index ].visitTotals = visitTotalsData;

			//v6 include notes
			if( procRec.Note != null )
			{
				_procedureDataArray[ index ].note = procRec.Note;
			}
		}

		/// <summary>
		/// Adds the patient education topics linked to a procedure code.
		/// </summary>
		/// <param name="procCodeId">The Procedurecode</param>
		private void AddPatEducationInfo( int procCodeId )
		{
			// Only when education is shown; each topic linked to the procedure code is looked up
			// in the cached topic list and added at most once.
			if( _treatmentCaseDialog.ShowPatEducation )
			{
				PETopicRecord topic = null;
				EntityCollection<PELinkRecord> linkCol = PELinkRecord.LoadAllByProc( procCodeId );
				if( linkCol != null )
				{
					foreach( PELinkRecord link in linkCol )
					{
						topic = findTopic( link.TopicId );
						if( topic != null )
						{
							if( TopicWasAdded( topic.TopicId ) == false )
							{
								AddPatEdTopic( topic );
							}
						}
					}
				}
			}
		}

		private void AddPatEducationArray()
		{
			// Caller-selected topics are added after the procedure-linked ones; an item that is
			// not a PETopicRecord throws, is logged, and the loop goes on.
			if( _treatmentCaseDialog.ShowPatEducation && _patEdTopicArray != null )
			{
				//loop through the list of selected Sections and add each
				PETopicRecord topic = null;
				for( int i = 0; i < _patEdTopicArray.Count; i ++ )
				{
					try
					{
						topic = (PETopicRecord)_patEdTopicArray[ i ];
						if( TopicWasAdded( topic.TopicId ) == false )
						{
							AddPatEdTopic( topic );
						}
					}
					catch( Exception ex )
					{
						System.Console.WriteLine( ex.Message );
					}
				}
			}
		}

		private PETopicRecord findTopic( int topicId )
		{
			PETopicRecord topic = null;
			// The full topic list is loaded once and reused; the search stops at the first
			// matching id and returns null if there is none.
			if( _patEdTopics == null )
			{
				_patEdTopics = EntityCollection<PETopicRecord>.LoadAll();
			}
			if( _patEdTopics != null )
			{
				for( int i = 0; i < _patEdTopics.Count && topic == null; i ++ )
				{
					if( _patEdTopics[ i ].TopicId == topicId )
					{
						topic = _patEdTopics[ i ];
					}
				}
			}
			return topic;
		}

		/// <summary>
		/// Both tests and marks: an id that is not found is recorded at once, so a topic stays
		/// marked even when AddPatEdTopic then skips it for a missing image.
		/// </summary>
		private bool TopicWasAdded( int topicIdToLookFor )
		{
			bool found = false;
			if( _patEdAddedTopics != null )
			{
				foreach( int topicId in _patEdAddedTopics )
				{						
					if(  topicIdToLookFor == topicId )
					{
						found = true;
					}
				}
			}
			if( found == false )
			{
				_patEdAddedTopics.Add( topicIdToLookFor );
			}
			return found;
		}

		private void AddPatEdTopic( PETopicRecord topic )
		{
			//add the topic to the array of topics we include as their may be overlap
			string txt = GetPatEdInfo( topic );
			//copy the graphic file to the tmp directory
			try
			{
				string dbPath = RegFuncs.GetDatabasePath() + "pated\\";
				string patImagePath = string.Empty;
				string txtFilePath = string.Empty;
				patImagePath = dbPath + topic.PrintGraphicFileName;
				// An entry is added only when the graphic file exists; its text may still be
				// empty.
				if( File.Exists( patImagePath ) )
				{
					PatientEducation info = new PatientEducation();

					_imageFileCount++;
					//save as png

					//get the image formatted correctly
					string newfilename = Utilities.GetUniqueFileName( _imageFileCount, "bmp");
					Bitmap img = new Bitmap(patImagePath);
					newfilename = newfilename.Substring(0, newfilename.Length - 3);
					newfilename += "png";
					// Resolution metadata is doubled before the image is redrawn at 150 by 130
					// pixels.
					img.SetResolution( img.HorizontalResolution * 2, img.VerticalResolution * 2 );

					Bitmap resizedImage = ResizeBitmap(img, 150, 130);
					string copyToPath = Utilities.GetTmpPath() + "\\" + newfilename;
					resizedImage.Save(copyToPath, System.Drawing.Imaging.ImageFormat.Png);

					info.patEdImagePath = Utilities.GetTmpPath() + "\\" + newfilename;
					info.patEdText = txt;
					// txtFilePath is never assigned in this method, so this path is always empty.
					info.patEdTextPath = txtFilePath;
 					info.patEdTopicTitle = topic.Title;
					_patientEducationArray.Add( info );
				}
			}
			catch( Exception ex )
			{
				System.Console.WriteLine( "Error in DataCollector : " + ex.Message );
			}
		}

		/// <summary>
		/// Stretches the source into a new bitmap of exactly the given size, ignoring aspect ratio,
		/// and returns the new bitmap while leaving the source unchanged.
		/// </summary>
		private Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
		{
			Bitmap newSize = new Bitmap(nWidth,nHeight);
			using(Graphics g = Graphics.FromImage((Image)newSize))
			{
				g.DrawImage(b,0,0,nWidth,nHeight);
			}

			return newSize;
		}

		private string GetPatEdInfo( PETopicRecord topic )
		{
			string txt = string.Empty;
			try
			{
				string dbPath = RegFuncs.GetDatabasePath() + "pated\\";
				string patImagePath = string.Empty;
				string txtFilePath = string.Empty;
				patImagePath = dbPath + topic.PrintGraphicFileName;
				txtFilePath = dbPath + topic.PrintTextFileName;
				// Text is read only when both the graphic and the text file exist, matching
				// AddPatEdTopic, which needs the graphic.
				if( File.Exists( patImagePath ) && File.Exists( txtFilePath ) )
				{
					//v6 use a stream reader
					StreamReader reader = new StreamReader( txtFilePath  );
					txt = reader.ReadToEnd();
				}
			}
			catch( Exception ex )
			{
				//if this occurs, we just print out the report without the info
				System.Console.WriteLine( "Error in DataCollector : " + ex.Message );
			}

			return txt;
		}

		private void FillTotalsData( decimal estDeductApplied )
		{
			decimal amount = 0;

			// This equals the ProcAmount total, since both add the same amounts for included,
			// non-completed procedures.
			_txCaseTotals.treatmentPlanTotal = _totalCaseAmount;
			_txCaseTotals.estDeductApplied = estDeductApplied;

			// The estimated insurance payment is the primary total plus the secondary total.
			_txCaseTotals.estInsPayment = _procedureTotals.PrimIns + _procedureTotals.SecIns;
			_txCaseTotals.estPatPortion = _procedureTotals.PatPortion;

			if( _treatmentCaseDialog.ShowPatBalance )
			{
				// Relies on _patientBalanceForward having been created under the same flag in
				// FillDataMembers; the balance is taken as of today.
				amount = _patientBalanceForward.GetPatBalanceForwardByDate( DateTime.Today );
				_txCaseTotals.patBalance = amount;
			}
			else
			{
				_txCaseTotals.patBalance = 0;
			}

			if(	_treatmentCaseDialog.ShowFamilyBalance && _agingRec != null && _agingRec.GuarantorId != 0 )
			{
				// The family balance is the sum of the four aging buckets, for example 100 + 50 +
				// 0 + 25 = 175; it is used only when the aging record has a nonzero guarantor.
				amount = _agingRec.Aging0to30 + _agingRec.Aging31to60 + _agingRec.Aging61to90 + _agingRec.Aging91plus;
				_txCaseTotals.familyBalance = amount;
			}
			else
			{
				_txCaseTotals.familyBalance = 0;
			}

			TxFinanceDescriptionRecord finDesc = null;
			// The finance description is loaded only for a nonzero id; otherwise financeStatus is
			// left as it was.
			if( _currentCaseRecord.FinanceDescId != 0 )
			{
				finDesc = (TxFinanceDescriptionRecord)new TxFinanceDescriptionRecord( _currentCaseRecord.FinanceDescId );
			}
			if( finDesc != null )
			{
				_txCaseTotals.financeStatus = finDesc.Description;
			}
			_txCaseTotals.feeExpirationDate = _currentCaseRecord.TxCaseRecord.FinanceExpDate;
		}

		private void FillInsuranceBenefits(
				InsuranceBenefits insuranceBenefits, 
				IInsuranceBenefits patientBenefits, 
				IInsuranceBenefits familyBenefits )
		{
			//myInsuranceBenefits
			insuranceBenefits.annualPlanBenefits = patientBenefits.AnnualPlanBenefitsRequirement;
			insuranceBenefits.famAnnualBenefits = familyBenefits.AnnualPlanBenefitsRequirement;
			insuranceBenefits.paidBenefitsYTD = patientBenefits.PaidBenefitsYTD ;
			insuranceBenefits.famPaidBenefitsYTD = familyBenefits.PaidBenefitsYTD;
			insuranceBenefits.pendingInsEstYTD = patientBenefits.PendingInsEstYTD;
			insuranceBenefits.famPendingInsEstYTD = familyBenefits.PendingInsEstYTD;
			// Any remaining-benefit value at or above a third of decimal.MaxValue is reported as
			// 0.
			insuranceBenefits.estBenefitsRemaining = patientBenefits.EstBenefitsRemainingYTD >= decimal.MaxValue / 3  ? 0 : patientBenefits.EstBenefitsRemainingYTD ;
			insuranceBenefits.famEstBenefitsRemaining = familyBenefits.EstBenefitsRemainingYTD >= decimal.MaxValue / 3  ? 0 : familyBenefits.EstBenefitsRemainingYTD ;

			//v6 set the benefits to max if the year is not set
			if( patientBenefits.RenewMonth == 0 )
			{
				// A renew month of 0 makes the benefits never expire in the report, shown as
				// DateTime.MaxValue.
				insuranceBenefits.benefitsExpire = DateTime.MaxValue;
			}
			else
			{
				insuranceBenefits.benefitsExpire = patientBenefits.BenefitsExpire ;
			}
			// Deductibles owed are filled for each of the three deductible types, for the patient
			// and for the family.
			insuranceBenefits.owedYTD_Preventive = patientBenefits.GetDeductibleOwedYTD( EDeductibleType.Preventive );
			insuranceBenefits.owedYTD_Standard = patientBenefits.GetDeductibleOwedYTD( EDeductibleType.Standard );
			insuranceBenefits.owedYTD_Other = patientBenefits.GetDeductibleOwedYTD( EDeductibleType.Other );
			insuranceBenefits.famOwedYTD_Preventive = familyBenefits.GetDeductibleOwedYTD( EDeductibleType.Preventive );
			insuranceBenefits.famOwedYTD_Standard = familyBenefits.GetDeductibleOwedYTD( EDeductibleType.Standard );
			insuranceBenefits.famOwedYTD_Other = familyBenefits.GetDeductibleOwedYTD( EDeductibleType.Other );
		}

		private void FillSignedConsentArray()
		{
			if( _treatmentCaseDialog.ShowSignedConsent == true )
			{
				// Loads the treatment-case consents owned by this case id and turns each one into
				// a report entry.
				EntityCollection<SignedConsentRecord> consentDoc = 
					SignedConsentRecord.LoadAllByOwner( EConsentType.TreatmentCaseConsent, _currentCaseRecord.CaseId );
				if( consentDoc != null && consentDoc.Count > 0 )
				{
					//fill the data for the signed consent
					foreach( SignedConsentRecord consentRec in consentDoc )
					{
						FillSignedConsent( consentRec );
					}
				}
			}
		}

		private void FillSignedConsent( SignedConsentRecord consentRecord	)
		{
			SignedConsent _signedConsentReport = null;
			// Consents with form id 0 are skipped entirely and add nothing to the array.
			if( consentRecord.ConsentFormId == 0 )
			{
				return;
			}

			_signedConsentReport = new SignedConsent();

			ConsentFormRecord consentForm = (ConsentFormRecord)new ConsentFormRecord( consentRecord.ConsentFormId );
			SignatureRecord patientSignature = (SignatureRecord)new SignatureRecord(  consentRecord.PatientSignatureId  );
			SignatureRecord doctorSignature = (SignatureRecord)new SignatureRecord( consentRecord.PraticeSignatureId   );

			if( consentForm != null &&  patientSignature != null && doctorSignature != null  )
			{
				// The RichTextBox turns RTF into plain text: the form text goes in through Rtf and
				// comes out through Text.
				System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();

				//fill in the data
				_signedConsentReport.reportTitle = consentForm.Name;

				//process the text 
				string consentText = consentForm.Text;
				try
				{
					rtb.Rtf = consentText;
					rtb.AppendText( "\r\n" + "\r\n" + consentRecord.AdditionalInfo + 
						"\r\n" + consentRecord.AdditionalNotes);
				}
				catch
				{
					// If the form text is not valid RTF, setting Rtf throws, and the raw text is
					// used with the same additions.
					rtb.Clear();
					//just use the text
					rtb.AppendText( consentText + "\r\n" + "\r\n" + consentRecord.AdditionalInfo + 
						"\r\n" + consentRecord.AdditionalNotes);
				}
				consentText = rtb.Text;

				_signedConsentReport.consentText = consentText;

				if( patientSignature.SignerName == null )
				{
					// With no signer name recorded, the patient's own name is shown.
					_signedConsentReport.patientName = _patient.Name_FMLT;
				}
				else
				{
					_signedConsentReport.patientName = patientSignature.SignerName;
				}

				// Each signature image takes the next counter value, so the patient and provider
				// files never share a name.
				_imageFileCount++;
				string fileName = Utilities.GetUniqueFileName( _imageFileCount, "png" );
				SaveSignatureToFile( patientSignature,fileName );
				// The path is built from the same temp folder and name that SaveSignatureToFile
				// wrote to.
				_signedConsentReport.patSignaturePath = Utilities.GetTmpPath() + "\\" + fileName;
				_signedConsentReport.patDate = patientSignature.SignedDate;

				if( doctorSignature.SignerName == null )
				{
					// A single space is shown when the provider signature has no signer name.
					_signedConsentReport.provName = " ";
				}
				else
				{
					_signedConsentReport.provName = doctorSignature.SignerName;
				}
				_imageFileCount++;
				fileName = Utilities.GetUniqueFileName( _imageFileCount, "png" );
				SaveSignatureToFile( doctorSignature, fileName );
				_signedConsentReport.provSignaturePath = Utilities.GetTmpPath() + "\\" + fileName;
				_signedConsentReport.provDate = doctorSignature.SignedDate;
			}

			//add to the array
			_signedConsentArray.Add( _signedConsentReport );
		}

		private string SaveSignatureToFile(  SignatureRecord sigRec, string fileName   )
		{
			string path = string.Empty;
			try
			{
				byte[] data = null;

				//check to see what type of data we have
				switch( sigRec.DataType )
				{
					case ESignatureDataType.InkStrokes:
						Ink ink = new Ink();
						ink.Load( sigRec.Data );
			
						Image image = new Bitmap( sigRec.Width, sigRec.Height );
						System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage( image );
						graph.FillRectangle( new SolidBrush(
							System.Drawing.Color.FromArgb( 255, 255, 255)), 0,0, 
							sigRec.Width, sigRec.Height );
						graph.Dispose();
						RallatoInk rallatoInk = new RallatoInk( ink, image );
						data = rallatoInk.GetOverlayImageBytes(  false );
						break;
					case ESignatureDataType.Bitmap:
						data = sigRec.Data;
						break;
					default:
						Image imgDefault = new Bitmap( 10, 10 );
						System.Drawing.Graphics graphDefault = System.Drawing.Graphics.FromImage( imgDefault );
						graphDefault.FillRectangle( new SolidBrush(
							System.Drawing.Color.FromArgb(255,255,255)), 0,0,10,10 );
						graphDefault.Dispose();
						ImageConverter converter = new ImageConverter();
						data = new byte[ imgDefault.Width * imgDefault.Height ];
						data = (byte[])converter.ConvertTo( imgDefault, data.GetType() );
						break;
				}
				//set up the image
				System.Drawing.Image retval = System.Drawing.Image.FromStream(
					new MemoryStream(data,0,data.Length), true );
				//create the file
				path = Utilities.GetTmpPath() + "\\" + fileName;
				//increase resolution and size
				Bitmap bmIntensify = (Bitmap)retval;
				// Resolution metadata is doubled and the image is redrawn at 175 by 60 pixels; any
				// failure returns an empty path.
				bmIntensify.SetResolution( bmIntensify.HorizontalResolution * 2, bmIntensify.VerticalResolution * 2 );
				Bitmap resizedImage = ResizeBitmap(bmIntensify, 175, 60);
				resizedImage.Save( path,
					System.Drawing.Imaging.ImageFormat.Png );
			}
			catch( Exception e )
			{
				path = string.Empty;
				System.Console.WriteLine( e.Message );
			}
			return path;
		}

		private void FillSnapshotsData( ArrayList snapshotList )
		{
			// A null list leaves _snapshotArray null; otherwise each item is cast to Bitmap and
			// saved as its own temp file, in list order.
			if( _treatmentCaseDialog.ShowSnapshots )
			{
				if( snapshotList == null )
				{
					return;
				}

				Snapshot snapShot;
				_snapshotArray = new Snapshot[ snapshotList.Count ];
				for( int i = 0; i < snapshotList.Count; i++ )
				{
					snapShot = new Snapshot();
					snapShot.snapshotPath = CopyImageFile( (Bitmap) snapshotList[ i ]   );
					_snapshotArray[ i ] = snapShot;
				}

			}
		}

		private void FillCaseData()
		{
			TreatmentCases txCases = _patient.Progress.TreatmentCases;

			_txCaseData.CaseName = _currentCaseRecord.Description;
			// A priority of None is shown as a single space; any other priority is shown by its
			// enum name.
			if( _currentCaseRecord.Priority == ECasePriority.None )
			{
				_txCaseData.Priority = " ";
			}
			else
			{
				_txCaseData.Priority = _currentCaseRecord.Priority.ToString();
			}
			_txCaseData.CaseNote = _currentCaseRecord.Note;
			// The alternate-case text comes from the patient's TreatmentCases for this case.
			_txCaseData.AlternateCases = txCases.GetAlternateCaseString( _currentCaseRecord, false );
			// Depends on FillReportInfo having run first, since it copies the tooth image path
			// that method set.
			_txCaseData.TeethImage = _reportInfo.toothImagePath;
		}

		private string CopyImageFile( Bitmap imageToCopy )
		{
			string copiedImageFileName = string.Empty;
			// Increments the shared counter for a new name, saves into the temp folder and returns
			// the full path; save errors are not caught here.
			_imageFileCount++;
			string copyToPath = Utilities.GetTmpPath();
			string fileName = Utilities.GetUniqueFileName( _imageFileCount, "png");
			copyToPath = copyToPath + "\\" + fileName;
			imageToCopy.Save( copyToPath );
			copiedImageFileName = Utilities.GetTmpPath() + "\\" + fileName;			
			return copiedImageFileName;
		}
		#endregion
	}
}
