/*
 * Plain settings holders for the setup wizard, one class per area: correspondence filters, web
 * sync options, correspondence channels, patient upload, questionnaires, patient finance,
 * referrals and insurance claim tracking. None of them has logic. Each exposes public read/write
 * auto-properties and a public parameterless constructor, so an instance can be created empty and
 * filled one property at a time. Property initializers set the starting values, and any property
 * without one starts at the C# default of false, 0 or null. Nothing here validates values, so
 * paired ranges and value/unit pairs are stored exactly as assigned.
 */
namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>
	/// Class to store correspondence filters in.
	/// </summary>
	public class CorrespondenceFilters
	{
		public int typeID { get; set; } = 0;
		public int filterID { get; set; } = 0;
        public string corrName { get; set; }
		public bool ccRange { get; set; } = false;
		public bool byAge { get; set; } = false;
		public bool under { get; set; } = false;
		/// <summary>
		/// A new filter starts with apptRange on and daysBefore at 30, while ccRange and byAge
		/// start off.
		/// </summary>
		public bool apptRange { get; set; } = true;
		public int daysBefore { get; set; } = 30;
		public string ccAttached { get; set; } = "Only With";
		public string ccDueWhen { get; set; } = "Future Due";
		public int corrTemplate { get; set; } = 5;
		/// <summary>
		/// The provider and billing type filters start as the literal text "&lt;All&gt;", not null,
		/// so code reading a fresh instance sees that text.
		/// </summary>
		public string ccTypes { get; set; } = "<All>";
		public string primaryProv { get; set; } = "<All>";
		public string apptProv { get; set; } = "<All>";
		public string billingTypes { get; set; } = "<All>";
		/// <summary>
		/// age starts at 12 and is stored apart from byAge and under, so setting it changes neither
		/// flag.
		/// </summary>
		public int age { get; set; } = 12;

		public CorrespondenceFilters() { }
	}

	/// <summary>
	/// Class to store web sync settings in.
	/// </summary>
	public class WebSyncClass
    {
		/// <summary>
		/// userID and password have no initializers and start as null, and startTime starts at 0.
		/// </summary>
		public string userID { get; set; }
		public string password { get; set; }
		public int startTime { get; set; }
		/// <summary>
		/// Every upload and download switch starts false, so a new instance turns on no work.
		/// </summary>
		public bool correspondenceUpload { get; set; } = false;
		public bool patientUpload { get; set; } = false;
		public bool patQuestUpload { get; set; } = false;
		public bool referralUpload { get; set; } = false;
		public bool insClaimTrackUpload { get; set; } = false;
		public bool downloadPatInfoChgs { get; set; } = false;
		public bool downloadApptStatus { get; set; } = false;
		public bool bridatoUpdates { get; set; } = false;
        public bool LauncheCentral { get; set; } = false;
		/// <summary>
		/// doNotRunAuto is the only switch that starts true.
		/// </summary>
		public bool doNotRunAuto { get; set; } = true;

        public WebSyncClass() { }
	}

	/// <summary>
	/// Where to store the values for correspondence upload
	/// </summary>
	public class CorrClass
    {
		/// <summary>
		/// No property here has an initializer, so a new instance has every channel false,
		/// confirmStatus 0 and UploadConfirmStatuses null.
		/// </summary>
		public string UploadConfirmStatuses { get; set; }
		public bool emailEnabled { get; set; }
		public bool txtmsgEnabled { get; set; }
		public bool postcardsEnabled { get; set; }
		public int confirmStatus { get; set; }

		public CorrClass() { }
	}

	/// <summary>
	/// Where to store the settings for patient upload.
	/// </summary>
    public class PatUploadClass
    {
		public bool ledgerTrans { get; set; } = false;
		/// <summary>
		/// transValue is paired with transUnits; the count starts at 0 and the unit text starts
		/// null.
		/// </summary>
		public int transValue { get; set; } = 0;
		public string transUnits { get; set; }
		public bool listIndBal { get; set; } = false;
		public bool acctInfo { get; set; } = false;
		public bool payAgreeInfo { get; set; } = false;
		public string patMessage { get; set; }

		//treatment plans
		public bool treatmentPlan { get; set; }
		/// <summary>
		/// incEstimates, incCaseNote and useFriendlyDesc have no initializers but still start
		/// false, like treatmentPlan above them.
		/// </summary>
		public bool incEstimates { get; set; }
		public bool incCaseNote { get; set; }
		public bool useFriendlyDesc { get; set; }

		public bool apptData { get; set; } = false;
		/// <summary>
		/// provFrom and provTo are stored as given, with no check on their order or that either is
		/// set.
		/// </summary>
		public string provFrom { get; set; }
		public string provTo { get; set; }
		public string billingTypes { get; set; }
		public PatUploadClass() { }
	}

	/// <summary>
	/// Where to store questionay upload settings.
	/// </summary>
	public class PatQuestClass
    {
		public string existQuestForms { get; set; }
		public string existQuestMsg { get; set; }
		public bool uploadPrevResp { get; set; } = false;
		/// <summary>
		/// apptFrom and apptTo start at 0, and their unit strings start null.
		/// </summary>
		public int apptFrom { get; set; } = 0;
		public int apptTo { get; set; } = 0;
		public string apptFromUnits { get; set; }
		public string apptToUnits { get; set; }
		public string newQuestForms { get; set; }
		public string newQuestMsg { get; set; }

		//patient select
		public string primaryProv { get; set; }
		public string apptProv { get; set; }
		public string billingTypes { get; set; }
		public PatQuestClass() { }
	}

	/// <summary>
	/// Storage class for patient finance settings.
	/// </summary>
	public class PatFinanceClass
    {
		public int cardPmt { get; set; } = 0;
		public int cardCredit { get; set; } = 0;
		public string merchantNo { get; set; }
		public PatFinanceClass() { }
    }

	/// <summary>
	/// Storage class for referral settings.
	/// </summary>
	public class ReferralClass
    {
		/// <summary>
		/// refValue has no initializer and starts at 0, and its partner refUnits starts null.
		/// </summary>
		public int refValue { get; set; }
		public string refUnits { get; set; }
		public bool skipDups { get; set; } = false;
		public bool incPerioDate { get; set; } = false;
		public bool incMedAlerts { get; set; } = false;
		public bool incDentalIns { get; set; } = false;
		public bool incMedIns { get; set; } = false;
		public bool usePatProv { get; set; } = false;
		public string useProv { get; set; }
		public bool incProgressNotes { get; set; } = false;
		/// <summary>
		/// The progress note window is two value/unit pairs, which start at 0 and null.
		/// </summary>
		public int pnFromValue { get; set; }
		public string pnFromUnits { get; set; }
		public int pnToValue { get; set; }
		public string pnToUnits { get; set; }
		public bool pnIncCompleted { get; set; } = false;
		public bool pnIncExisting { get; set; } = false;
		public bool pnIncConditions { get; set; } = false;
		public bool pnIncTreatmentPlan { get; set; } = false;
		/// <summary>
		/// pnIncEntireTP and pnIncOnlyTP are separate booleans, so nothing here stops both from
		/// being true at once.
		/// </summary>
		public bool pnIncEntireTP { get; set; } = false;
		public bool pnIncOnlyTP { get; set; } = false;
		public bool pnIncProcedureNotes { get; set; } = false;
		public bool pnIncClinicalNotes { get; set; } = false;
		public bool incRefNote { get; set; } = false;
		public string referralNote { get; set; }

		public ReferralClass() { }
	}

	/// <summary>
	/// Storage class for Insurance Claim Tracking settings.
	/// </summary>
	public class InsTrackClass
    {
		public string provFrom { get; set; }
		public string provTo { get; set; }
		public bool overZero { get; set; } = false;
		/// <summary>
		/// overZero, over30, over60 and over90 are independent flags, so any combination may be
		/// set.
		/// </summary>
		public bool over30 { get; set; } = false;
		public bool over60 { get; set; } = false;
		public bool over90 { get; set; } = false;
		public string insCarrierFrom { get; set; }
		public string insCarrierTo { get; set; }
		public bool incPretreatEst { get; set; } = false;
		public bool endYear { get; set; } = false;
		/// <summary>
		/// years has no initializer and starts at 0, whatever endYear holds.
		/// </summary>
		public int years { get; set; }

		public InsTrackClass() { }
	}
}
