using System.ComponentModel;

namespace Rallato.Common.Questionaire
{
	/// <summary>
	/// These are types that define how questions and responses will be entered
	/// </summary>
	public enum EQResponseType : byte
	{
		
		/// <summary>
		/// Members before PatientAll are numbered 0 to 17 by position, so inserting one shifts all
		/// of them. Values 18 to 20 are unused.
		/// </summary>
		[Description(" ")] Undefined = 0,				//	HasFixedText          =    0
		[Description(" ")] BlankLine,					//	HasFixedText          =    0	No fixed text has been reserved for formatting. (255)
		[Description(" ")] Separator,					//	HasFixedText          =    0   --- Line, Space, Etc.(254
		[Description(" ")] BodyText,					//	HasFixedText          =    1   Just a paragraph of text (253)
		[Description(" ")] HeaderText,					//	HasFixedText          =    1   --indented and 12 point Times New Roman font, grays (252)
		[Description(" ")] SubHeaderText,				//	HasFixedText          =    1   italicized, indented (251)
		[Description(" ")] CondensedText,				//	HasFixedText          =    1   -condensed Times Roman smallest font 6+ points (250)
		[Description(" ")] NoteText,					//	HasFixedText          =    1   Single Line below text box to accept typed input on multiple lines <250 char
		[Description(" ")] ShortText,					//	HasFixedText          =    1   For short answer - a line on the right hand side of the form <50 characters
		[Description(" ")] DateText,					//	HasFixedText          =    1   5/16/2002.  Moves to today button (MDY)(?)
		[Description(" ")] YesNo,						//	HasFixedText          =    1   Simply already prints out "YES" and "NO" check boxes
		[Description(" ")] Number,						//	HasFixedText          =    0   Used for Patient Questions such as age etc. <10 (9999999999)
		[Description(" ")] Amount,						//	HasFixedText          =    1   Just like number only can accept decimal point 2 positions to left and right <10
		[Description(" ")] OneChoiceList,				//	HasFixedText          =    2   List with one choice on the same line </font>
		[Description(" ")] CheckboxList,				//	HasFixedText          =    2   List with checkboxes on the same line
		[Description(" ")] Confirmation,				//	HasFixedText          =    1   Yes/No confirmation.  Patient may not proceed without answering this question.
		[Description(" ")] SignatureAndDate,			//	HasFixedText          =    1   Signature and date
		[Description(" ")] PageBreak,					//	HasFixedText          =    0   No fixed text has been reserved for formatting

		/// <summary>
		/// From here on the values are explicit. The Description text, with its PI prefix, is the
		/// name shown to users, while the members above show a blank.
		/// </summary>
		[Description("PI-Patient Demographics, All")] PatientAll = 21,				//	HasFixedText          =    0   No fixed text has been reserved for formatting
		[Description("PI-Patient Demographics, Brief")] PatientBrief = 22,			//	HasFixedText          =    0   No fixed text has been reserved for formatting
		[Description("PI-Patient Name Information")] PatientName = 23,				//	HasFixedText          =    0   No fixed text has been reserved for formatting
		[Description("PI-Patient Address Information")] PatientAddress = 24,		//   HasFixedText          =    0   Contains Street, State, Zip, Country, City, but not Address 2
		[Description("PI-Patient Phone Information")] PatientPhone = 25,			//   HasFixedText          =    0  
		[Description("PI-Health History, Checkboxes")] MedicalAlerts = 26,			//   HasFixedText          =    2 List of Medical Alerts will be created
		[Description("PI-Referral Name")] Referral = 27,							//   HasFixedText          =    0 Is simply a referral

		[Description("PI-Spouse/Responsible Party, All")] RespPartyAll = 28,		//   HasFixedText          =    0
		[Description("PI-Spouse/Responsible Party, Brief")] RespPartyBrief = 29,	//   HasFixedText          =    0
		[Description("PI-Spouse/Responsible Party, Name Information")] RespPartyName = 30,   //   HasFixedText          =    0
		[Description("PI-Employment Information")] Employer = 31,					//   HasFixedText          =    0 Name, Address, City, State and Zip Only

		[Description("PI-Primary Dental Insurance Information")] PriDentInsAll = 32,		//   HasFixedText          =    0
		[Description("PI-Primary Dental Insurance Information, Brief")] PriDentInsBrief = 33,	//   HasFixedText          =    0
		[Description("PI-Secondary Dental Insurance Information")] SecDentInsAll = 34,			//   HasFixedText          =    0
		[Description("PI-Secondary Dental Insurance Information, Brief")] SecDentInsBrief = 35, //   HasFixedText          =    0

		[Description("PI-Primary Medical Insurance Information")] PriMedInsAll = 36,		//   HasFixedText          =    0
		[Description("PI-Primary Medical Insurance Information, Brief")] PriMedInsBrief = 37,	//   HasFixedText          =    0
		[Description("PI-Secondary Medical Insurance Information")] SecMedInsAll = 38,			//   HasFixedText          =    0
		[Description("PI-Secondary Medical Insurance Information, Brief")] SecMedInsBrief = 39, //   HasFixedText          =    0

		[Description("PI-Health History, Yes/No")] HealthHistoryYesNo = 40,				//   HasFixedText          =    0 Questions with a patient info field name of Medicalcondition will be made

		[Description("PI-Medications")] Medications = 41,								//   HasFixedText          =    0

		//---NEW QFORM TYPES - 2018_02_13 - for Male/Female/Other support - these are appended to match ids (old ids can't be reused) when loaded into postgre database for parity
		[Description("PI-Patient Demographics, All, M/F/O")] PatientAllOtherGender = 42,				//	HasFixedText          =    0   No fixed text has been reserved for formatting
		[Description("PI-Patient Demographics, Brief, M/F/O")] PatientBriefOtherGender = 43,			//	HasFixedText          =    0   No fixed text has been reserved for formatting
		[Description("PI-Spouse/Responsible Party, All, M/F/O")] RespPartyAllOtherGender = 44,			//   HasFixedText          =    0
		[Description("PI-Spouse/Responsible Party, Brief, M/F/O")] RespPartyBriefOtherGender = 45,		//   HasFixedText          =    0 
	}
}
