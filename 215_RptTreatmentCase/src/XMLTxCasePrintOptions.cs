using System;
using System.Xml.Serialization;

using Rallato.Common;
using Rallato.Common.Interfaces.Settings;
using Rallato.PORep;
using Rallato.XMLEngine;

namespace RptTreatmentCase
{
    #region XMLTxCasePrintOptions
	/// Inifile user settings - current user values
    [Serializable]
    [XMLDocument("TreatmentCaseOptions")]
    public class XMLTxCasePrintOptions : Rallato.Common.Interfaces.Settings.ITheme
    {
        #region ctor

        /// <summary>
        /// Default constructor
        /// </summary>
        public XMLTxCasePrintOptions()
        {
            TxPlanTotal = true;
            FeeExpirationDate = true;
        }

        /// <summary>
        /// Builds the options from the older print options
        /// </summary>
        public XMLTxCasePrintOptions(TxCasePrintOptions tcpo)
        {
            // The old class defaults Title and the style strings to empty, so a converted object
            // can carry empty strings where a new one would hold "Default", "1. Office", "Shaded",
            // "Contemporary" and the provider-name header.
            _Title = tcpo.Title;
            _TxPlanTotal = tcpo.TxPlanTotal;
            _FeeExpirationDate = tcpo.FeeExpirationDate;
            _FinanceStatus = tcpo.FinanceStatus;
            _PatBalance = tcpo.PatBalance;
            _FamilyBalance = tcpo.FamilyBalance;
            _TxCaseNote = tcpo.TxCaseNote;
            _GraphicChart = tcpo.GraphicChart;
            _PatEducation = tcpo.PatEducation;
            _SignedConsent = tcpo.SignedConsent;
            _Snapshots = tcpo.Snapshots;
            _HideSSN = tcpo.HideSSN;
            _HideChartNum = tcpo.HideChartNum;
            _HideBirthday = tcpo.HideBirthday;
            _Subtotals = tcpo.Subtotals;
            _FriendlyDescription = tcpo.FriendlyDescription;
            _ExcludeCompletedProcs = tcpo.ExcludeCompletedProcs;
            _UseDentalPlanMaximums = tcpo.UseDentalPlanMaximums;
            _CompareToFee = tcpo.CompareToFee;
            _FeeSched = tcpo.FeeSched;
            _TeethStyle = tcpo.TeethStyle;
            _ReportStyle = tcpo.ReportStyle;
            _HeaderStyle = tcpo.HeaderStyle;
            _UseCoverPage = tcpo.UseCoverPage;
            _HideFamBenefits = tcpo.HideFamBenefits;
            _IncludeProcNotes = tcpo.IncludeProcNotes;
            _HideInsEstimates = tcpo.HideInsEstimates;
            _HideInsBenefits = tcpo.HideInsBenefits;
            _PrintPreview = tcpo.PrintPreview;
            // The column settings are shared by reference with the old object, so later column
            // changes on either one show in both.
            _columnMetaData = tcpo.columnMetaData;
        }

        #endregion // ctor

        #region Static members

        /// <summary>
        /// Gets the default settings
        /// </summary>
        public static XMLTxCasePrintOptions GetDefaultSettings()
        {
            // The constructor already sets TxPlanTotal and FeeExpirationDate; they are set again
            // here so the full default set reads in one place.
            XMLTxCasePrintOptions options = new XMLTxCasePrintOptions();

            options.ThemeType = EThemeType.DefaultOption;
            options.UseCoverPage = true;
            options.TxPlanTotal = true;
            options.FeeExpirationDate = true;
            options.FinanceStatus = true;
            options.PatBalance = true;
            options.FamilyBalance = true;
            options.TxCaseNote = true;
            options.GraphicChart = true;
            options.PatEducation = true;
            options.SignedConsent = true;
            options.Snapshots = true;
            return options;
        }

        #endregion // Static members

        #region Public Methods

        /// <summary>
        /// Returns the title, which the theme name also reads and writes, so a renamed theme shows
        /// under its new name.
        /// </summary>
        public override string ToString()
        {
            return _Title;
        }

        #endregion //Public Methods

        #region Public Properties

        /// <summary>
        /// Property to get/set the theme name in the XML doc
        /// </summary>
        [XMLSingleNode("Title")]
        public string ThemeName
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// Property to get/set the theme type in the XML doc
        /// </summary>
        [XMLSingleNode("ThemeType")]
        public EThemeType ThemeType
        {
            get { return _themeType; }
            set { _themeType = value; }
        }

        /// <summary>
        /// Property to get/set the tx plan total in the XML doc
        /// </summary>
        [XMLSingleNode("TxPlanTotal")]
        public bool TxPlanTotal
        {
            get { return _TxPlanTotal; }
            set { _TxPlanTotal = value; }
        }

        /// <summary>
        /// Property to get/set the fee expiration date in the XML doc
        /// </summary>
        [XMLSingleNode("FeeExpirationDate")]
        public bool FeeExpirationDate
        {
            get { return _FeeExpirationDate; }
            set { _FeeExpirationDate = value; }
        }

        /// <summary>
        /// Property to get/set the finance status in the XML doc
        /// </summary>
        [XMLSingleNode("FinanceStatus")]
        public bool FinanceStatus
        {
            get { return _FinanceStatus; }
            set { _FinanceStatus = value; }
        }

        /// <summary>
        /// Property to get/set the pat balance in the XML doc
        /// </summary>
        [XMLSingleNode("PatBalance")]
        public bool PatBalance
        {
            get { return _PatBalance; }
            set { _PatBalance = value; }
        }

        /// <summary>
        /// Property to get/set the finance balance in the XML doc
        /// </summary>
        [XMLSingleNode("FamilyBalance")]
        public bool FamilyBalance
        {
            get { return _FamilyBalance; }
            set { _FamilyBalance = value; }
        }

        /// <summary>
        /// Property to get/set the treatment case notes in the XML doc
        /// </summary>
        [XMLSingleNode("TxCaseNote")]
        public bool TxCaseNote
        {
            get { return _TxCaseNote; }
            set { _TxCaseNote = value; }
        }

        /// <summary>
        /// Property to get/set the graphic chart in the XML doc
        /// </summary>
        [XMLSingleNode("GraphicChart")]
        public bool GraphicChart
        {
            get { return _GraphicChart; }
            set { _GraphicChart = value; }
        }

        /// <summary>
        ///  Property to get/set the patient education in the XML doc
        /// </summary>
        [XMLSingleNode("PatEducation")]
        public bool PatEducation
        {
            get { return _PatEducation; }
            set { _PatEducation = value; }
        }

        /// <summary>
        /// Property to get/set the signed consent in the XML doc
        /// </summary>
        [XMLSingleNode("SignedConsent")]
        public bool SignedConsent
        {
            get { return _SignedConsent; }
            set { _SignedConsent = value; }
        }

        /// <summary>
        ///  Property to get/set the snapshots in the XML doc
        /// </summary>
        [XMLSingleNode("Snapshots")]
        public bool Snapshots
        {
            get { return _Snapshots; }
            set { _Snapshots = value; }
        }

        /// <summary>
        ///  Property to get/set the hide SSN in the XML doc
        /// </summary>
        [XMLSingleNode("HideSSN")]
        public bool HideSSN
        {
            get { return _HideSSN; }
            set { _HideSSN = value; }
        }

        /// <summary>
        ///  Property to get/set the hide chart number in the XML doc
        /// </summary>
        [XMLSingleNode("HideChartNum")]
        public bool HideChartNum
        {
            get { return _HideChartNum; }
            set { _HideChartNum = value; }
        }

        /// <summary>
        /// Property to get/set the hide birthday in the XML doc
        /// </summary>
        [XMLSingleNode("HideBirthday")]
        public bool HideBirthday
        {
            get { return _HideBirthday; }
            set { _HideBirthday = value; }
        }

        /// <summary>
        /// Property to get/set the subtotals in the XML doc
        /// </summary>
        [XMLSingleNode("Subtotals")]
        public bool Subtotals
        {
            get { return _Subtotals; }
            set { _Subtotals = value; }
        }

        /// <summary>
        /// Property to get/set the friend description in the XML doc
        /// </summary>
        [XMLSingleNode("FriendlyDescription")]
        public bool FriendlyDescription
        {
            get { return _FriendlyDescription; }
            set { _FriendlyDescription = value; }
        }

        /// <summary>
        /// Property to get/set the exclude completed procs in the XML doc
        /// </summary>
        [XMLSingleNode("ExcludeCompletedProcs")]
        public bool ExcludeCompletedProcs
        {
            get { return _ExcludeCompletedProcs; }
            set { _ExcludeCompletedProcs = value; }
        }

        /// <summary>
        /// Property to get/set the use dental plan maximums in the XML doc
        /// </summary>
        [XMLSingleNode("UseDentalPlanMaximums")]
        public bool UseDentalPlanMaximums
        {
            get { return _UseDentalPlanMaximums; }
            set { _UseDentalPlanMaximums = value; }
        }

        /// <summary>
        /// Property to get/set the compare to fee in the XML doc
        /// </summary>
        [XMLSingleNode("CompareToFee")]
        public bool CompareToFee
        {
            get { return _CompareToFee; }
            set { _CompareToFee = value; }
        }

        /// <summary>
        /// Property to get/set the fee schedule in the XML doc
        /// </summary>
        [XMLSingleNode("FeeSched")]
        public string FeeSched
        {
            get { return _FeeSched; }
            set { _FeeSched = value; }
        }

        /// <summary>
        /// Property to get/set the teeth style in the XML doc
        /// </summary>
        [XMLSingleNode("TeethStyle")]
        public string TeethStyle
        {
            get { return _TeethStyle; }
            set { _TeethStyle = value; }
        }

        /// <summary>
        ///  Property to get/set the report style in the XML doc
        /// </summary>
        [XMLSingleNode("ReportStyle")]
        public string ReportStyle
        {
            get { return _ReportStyle; }
            set { _ReportStyle = value; }
        }

        /// <summary>
        ///  Property to get/set the header style in XML doc
        /// </summary>
        [XMLSingleNode("HeaderStyle")]
        public string HeaderStyle
        {
            get { return _HeaderStyle; }
            set { _HeaderStyle = value; }
        }

        /// <summary>
        /// Property to get/set the use cover page in the XML doc
        /// </summary>
        [XMLSingleNode("UseCoverPage")]
        public bool UseCoverPage
        {
            get { return _UseCoverPage; }
            set { _UseCoverPage = value; }
        }

        /// <summary>
        /// Property to get/set the hide fam benefits in the XML doc
        /// </summary>
        [XMLSingleNode("HideFamBenefits")]
        public bool HideFamBenefits
        {
            get { return _HideFamBenefits; }
            set { _HideFamBenefits = value; }
        }

        /// <summary>
        /// Property to get/set the include proc notes in the XML doc
        /// </summary>
        [XMLSingleNode("IncludeProcNotes")]
        public bool IncludeProcNotes
        {
            get { return _IncludeProcNotes; }
            set { _IncludeProcNotes = value; }
        }

        /// <summary>
        /// Property to get/set the hide ins estimates in the XML doc
        /// </summary>
        [XMLSingleNode("HideInsEstimates")]
        public bool HideInsEstimates
        {
            get { return _HideInsEstimates; }
            set { _HideInsEstimates = value; }
        }

        /// <summary>
        /// Property to get/set the hide ins benefits in the XML doc
        /// </summary>
        [XMLSingleNode("HideInsBenefits")]
        public bool HideInsBenefits
        {
            get { return _HideInsBenefits; }
            set { _HideInsBenefits = value; }

        }

        /// <summary>
        /// Property to get/set the print preview in the XML doc
        /// </summary>
        [XMLSingleNode("PrintPreview")]
        public bool PrintPreview
        {
            get { return _PrintPreview; }
            set { _PrintPreview = value; }
        }

        /// <summary>
        /// Property to get/set the DataGrid UI settings for the Treatment Planner Report Columns (for custom colums).
        /// </summary>
        public DUGMetaData columnMetaData
        {
            get
            {
                // Build default column setting
                if (_columnMetaData == null)
                {
                    _columnMetaData = new DUGMetaData();

                    // The fourth argument is the display order, from 0 to 11, and the last is the
                    // width; Appointment Date is the only column unchecked by default.
                    _columnMetaData.Add(new DUGMetaDataElement("Date", "Date", EDefaultColumnState.Undefined, 0, 90));
                    _columnMetaData.Add(new DUGMetaDataElement("Visit", "Visit", EDefaultColumnState.Undefined, 1, 90));
                    _columnMetaData.Add(new DUGMetaDataElement("ToothString", "Tooth", EDefaultColumnState.Undefined, 2, 90));
                    _columnMetaData.Add(new DUGMetaDataElement("Surface", "Surface", EDefaultColumnState.Undefined, 3, 12));
                    _columnMetaData.Add(new DUGMetaDataElement("ProcCode", "Procedure Code", EDefaultColumnState.Undefined, 4, 12));
                    _columnMetaData.Add(new DUGMetaDataElement("ProviderId", "Provider", EDefaultColumnState.Undefined, 5, 90));
                    _columnMetaData.Add(new DUGMetaDataElement("Description", "Description", EDefaultColumnState.Undefined, 6, 80));
                    _columnMetaData.Add(new DUGMetaDataElement("ApptDate", "Appointment Date", EDefaultColumnState.Hide, 7, 90));
                    _columnMetaData.Add(new DUGMetaDataElement("Fee", "Fee", EDefaultColumnState.Undefined, 8, 40));
                    _columnMetaData.Add(new DUGMetaDataElement("PatPortion", "Patient Portion", EDefaultColumnState.Undefined, 9, 80));
                    _columnMetaData.Add(new DUGMetaDataElement("PrimInsPortion", "Prim Ins Portion", EDefaultColumnState.Undefined, 10, 90));
                    _columnMetaData.Add(new DUGMetaDataElement("SecInsPortion", "Sec Ins Portion", EDefaultColumnState.Undefined, 11, 80));
                }
                return _columnMetaData;
            }
            // Setting null does not stick, because the next read rebuilds the default columns.
            set { _columnMetaData = value; }
        }

        /// <summary>
        /// Show the "Date" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnDate")]
        public EDefaultColumnState ShowColumnDate
        {
            get
            {
                // The lookup name must match the first argument given when the default columns are
                // built; a name with no match reads as the enum default.
                return GetDUGElementCheck("Date");
            }
            set { SetDUGElementCheck("Date", value); }
        }

        /// <summary>
        /// Show the "Visit" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnVisit")]
        public EDefaultColumnState ShowColumnVisit
        {
            get
            {
                return GetDUGElementCheck("Visit");
            }
            set { SetDUGElementCheck("Visit", value); }
        }

        /// <summary>
        /// Show the "Tooth" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnTooth")]
        public EDefaultColumnState ShowColumnTooth
        {
            get
            {
                // The tooth column is stored as "ToothString" while its XML node is
                // "ShowColumnTooth"; the two names are not the same.
                return GetDUGElementCheck("ToothString");
            }
            set { SetDUGElementCheck("ToothString", value); }
        }

        /// <summary>
        /// Show the "Surface" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnSurface")]
        public EDefaultColumnState ShowColumnSurface
        {
            get
            {
                return GetDUGElementCheck("Surface");
            }
            set { SetDUGElementCheck("Surface", value); }
        }

        /// <summary>
        /// Show the "Procedure Code" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnProcCode")]
        public EDefaultColumnState ShowColumnProcCode
        {
            get
            {
                return GetDUGElementCheck("ProcCode");
            }
            set { SetDUGElementCheck("ProcCode", value); }
        }

        /// <summary>
        /// Show the "Provider" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnProvider")]
        public EDefaultColumnState ShowColumnProvider
        {
            get
            {
                // The provider column is stored as "ProviderId", and its XML node is named after
                // "Provider".
                return GetDUGElementCheck("ProviderId");
            }
            set { SetDUGElementCheck("ProviderId", value); }
        }

        /// <summary>
        /// Show the "Description" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnDescription")]
        public EDefaultColumnState ShowColumnDescription
        {
            get
            {
                return GetDUGElementCheck("Description");
            }
            set { SetDUGElementCheck("Description", value); }
        }

        /// <summary>
        /// Show the "Appointment Date" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnApptDate")]
        public EDefaultColumnState ShowColumnApptDate
        {
            get
            {
                return GetDUGElementCheck("ApptDate");
            }
            set { SetDUGElementCheck("ApptDate", value); }
        }

        /// <summary>
        /// Show the "Fee" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnProcAmount")]
        public EDefaultColumnState ShowColumnProcAmount
        {
            get
            {
                return GetDUGElementCheck("Fee");
            }
            set { SetDUGElementCheck("Fee", value); }
        }

        /// <summary>
        /// Show the "Patient Portion" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnPatientPortion")]
        public EDefaultColumnState ShowColumnPatientPortion
        {
            get
            {
                return GetDUGElementCheck("PatPortion");
            }
            set { SetDUGElementCheck("PatPortion", value); }
        }

        /// <summary>
        /// Show the "Prim Ins Portion" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnPrimInsPortion")]
        public EDefaultColumnState ShowColumnPrimInsPortion
        {
            get
            {
                return GetDUGElementCheck("PrimInsPortion");
            }
            set { SetDUGElementCheck("PrimInsPortion", value); }
        }

        /// <summary>
        /// Show the "Sec Ins Portion" column
        /// </summary>
        [Rallato.XMLEngine.XMLSingleNode("ShowColumnSecInsPortion")]
        public EDefaultColumnState ShowColumnSecInsPortion
        {
            get
            {
                return GetDUGElementCheck("SecInsPortion");
            }
            set { SetDUGElementCheck("SecInsPortion", value); }
        }

        #endregion //Public Properties

        #region Private Methods

        /// <summary>
        /// Gets the column state of the named column
        /// </summary>
        private EDefaultColumnState GetDUGElementCheck(string columnName)
        {
            // Falls back to the enum default when no element has this name, so a missing column
            // reads as that value rather than failing.
            EDefaultColumnState state = default(EDefaultColumnState);
            // Reading columnMetaData always builds the defaults, so this check always passes.
            if (columnMetaData != null)
            {
                DUGMetaDataElement element = columnMetaData.GetElementByColumnName(columnName);
                if (element != null)
                    state = element.ColumnState;
            }
            return state;
        }

        /// <summary>
        /// Sets the column state of the named column, adding the column when missing
        /// </summary>
        private void SetDUGElementCheck(string columnName, EDefaultColumnState value)
        {
            // The getter builds the defaults first, so a load that sets column states before the
            // collection exists still finds the default columns.
            if (columnMetaData != null)
            {
                DUGMetaDataElement element = columnMetaData.GetElementByColumnName(columnName);
                // An unknown name gets a new element whose caption is the column name itself, with
                // width 100 and order equal to the current count; with the twelve defaults the
                // first new one gets order 12.
                if (element == null)
                {
                    element = new DUGMetaDataElement(columnName, columnName, value, columnMetaData.Count, 100);
                    columnMetaData.Add(element);
                    // The new element already carries the requested state, so there is nothing
                    // left to set.
                    return;
                }
                element.ColumnState = value;
            }
        }

        #endregion //Private Methods

        #region Private Properties

        private bool _TxPlanTotal;
        private bool _FeeExpirationDate;
        private bool _FinanceStatus;
        private bool _PatBalance;
        private bool _FamilyBalance;
        private bool _TxCaseNote;
        private bool _GraphicChart;
        private bool _PatEducation;
        private bool _SignedConsent;
        private bool _Snapshots;
        private bool _HideSSN;
        private bool _HideChartNum;
        private bool _HideBirthday;
        private bool _Subtotals;
        private bool _FriendlyDescription;
        private bool _ExcludeCompletedProcs;
        private bool _UseDentalPlanMaximums;
        private bool _CompareToFee;
        private bool _UseCoverPage;
        private bool _HideFamBenefits;
        private bool _IncludeProcNotes;
        private bool _HideInsEstimates;
        private bool _HideInsBenefits;
        private bool _PrintPreview;
        private DUGMetaData _columnMetaData;

        #endregion //Private Properties

        #region Public Variables
        /// <summary>
        /// Public variable for the theme type
        /// </summary>
        public EThemeType _themeType;

        #endregion //Public Variables

        #region Private Variables

        private string _Title = "Default";
        /// <summary>
        /// These defaults hold only for objects built here; values loaded from XML or copied from
        /// the old class replace them.
        /// </summary>
        private string _FeeSched = "1. Office";
        private string _TeethStyle = "Shaded";
        private string _ReportStyle = "Contemporary";
        /// <summary>
        /// The header default is read from the string resources when each instance is created, not
        /// fixed text like the other defaults.
        /// </summary>
        private string _HeaderStyle = StringManager.GetString("ProviderName");

        #endregion //Private Variables
    }
    #endregion XMLTxCasePrintOptions
}
