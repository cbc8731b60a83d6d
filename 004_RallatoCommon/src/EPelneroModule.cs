namespace Rallato.Common
{
	/// <summary>
	/// Numbering jumps from 22 to 30. Each member's number is explicit, so adding a member must not
	/// reuse an existing value.
	/// </summary>
	public enum EPelneroModule : int
	{
		InvalidModule = 0,
		Ledger = 1,
		Office = 2,
		FamilyFile = 3,
		AppointmentBook = 4,
		AppointmentList = 5,
		Chart = 6,
		PrintModule = 7,
		CollectionManager = 8,
		TxPlanManager = 9,
		ReferralManager = 10,
		TxPlanner = 11,
		Perio = 12,
		Presenter = 13,
		DocumentCenter = 14,
		PatientPicture = 15,
		PatientQuestionnaire = 16,
		SearchPayments = 17,
		MoreInformation = 18,
		QuickLabels = 19,
		ListManager = 20,
		BridaTo = 21,
		OfficeJournal = 22,
		EDex = 30,
		PresenterShowMode = 31,
		QuickLetter = 32,
		LabCaseManager = 33,
		PaymentAgreementManager = 34,
		RecurringTaskManager = 35,
		HealthHistory = 36,
		ProviderCreditBalanceUtility = 37,
		Prescriptions = 38,
		DxPrint = 39,
		ReportManager = 40,
		SignatureManager = 41,
		ContinuingCare = 42,
		GuarantorNotes = 43,
		ClaimsManager = 44,
		ResourceCenter = 45,
		UpdateManager = 46,
		Installer = 47,
		// The tracking events' module when none is given (061's TrackingEventServiceFactory).
		LEGACY = 48,
		// The module of the toolbar click events (233's ToolStripPendoHelper).
		FrontEnd = 49,
		// The module of the Server Administration Utility's tracking events (086).
		SSMANAGER = 50,
		// The Switch To menu's other programs (019's SwitchToMenuCommand): settings, display manager,
		// report filter and the home window, started as <name>.exe.
		ApplicationSettings = 51,
		DisplayManager = 52,
		ReportFilter = 53,
		Home = 54,
		// The claims manager's patient buttons (258's ClaimsManagerViewModel), started as <member>.exe /ID<patient>.
		PatientInformation = 55,
		ClinicalNotesContactNotes = 56,
		PatientReferrals = 57,
		eServicesSignUpAndPrefs = 58,
		// The Appointment List's (161) launcher: patient modules started with /ID<patient>, and two it does not start.
		Cashiering = 59,
		CreateInvoice = 60,
		FixedTreatmentPlanning = 61,
		PatientVisit = 62,
		// The automatic task program that 278's LaunchAutoTask starts (AUTOTASK.exe).
		AUTOTASK = 63
    }
}
