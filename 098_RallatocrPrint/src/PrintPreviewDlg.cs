/*
 * Shows one or more Crystal reports in a modal preview form with its own toolbar, and prints or
 * exports the report that is currently shown. The fields m_crReportArray, m_currentReportIndex and
 * m_internalReport decide what the viewer displays. Paging past either end of a report moves to
 * the neighbouring array entry, and the reports combo box is moved to match, with
 * m_reportIndexChanging keeping the combo's change handler from reloading during those updates.
 * PrintReport builds a fresh PrintOptions dialog each time and sends the current report, or every
 * report, through PrintToPrinter. Callers construct the form, optionally call ResetReports, then
 * call PreviewReport, which shows it modally; the viewer stays hidden until a background worker
 * sees the wait cursor go away.
 */
using System;
using System.ComponentModel ;
using System.Drawing ;
using System.Windows.Forms ;
using System.Data ;
using System.Drawing.Printing ;
using System.Threading;

using CrystalDecisions;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using Rallato.SettingsEngine;


namespace Rallato.crPrint
{
	/// <summary>
	/// Implements ISettingEngineAware through GetSaveSettings and ApplySavedSettings, which the
	/// settings engine uses on Load and Closed.
	/// </summary>
	public class PrintPreviewDlg : System.Windows.Forms.Form, Rallato.SettingsEngine.ISettingEngineAware
	{
        /// <summary>
        /// Progress dialog opened by PreviewReport and closed by whichever comes first of
        /// Activated, ClearMemory or PreviewReport's finally; each of these nulls the field after
        /// closing, so the later ones skip it.
        /// </summary>
        AbortDialog m_abortDialog;
        /// <summary>
        /// Number of preview abort dialogs still open; PreviewReport raises it and each closing
        /// path lowers it, and Activated closes a dialog only while it is above zero.
        /// </summary>
        int NumAbortDialogs;
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer;
		private CrystalDecisions.CrystalReports.Engine.ReportClass m_internalReport;
		private PrintOptions m_printOptionsDlg;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        /// <summary>
        /// Position in m_crReportArray of the report in the viewer; it matches the combo position
        /// because the combo is filled in array order and left unsorted.
        /// </summary>
        public int m_currentReportIndex { get; private set; }
        /// <summary>
        /// Re-entrancy guard: nonzero while a combo change is being handled or set from code, so a
        /// nested ToolValueChanged event is ignored instead of reloading the report.
        /// </summary>
        private uint m_reportIndexChanging;
		private int m_numCopies;
		private bool m_collate;
		private EReportDefaultPrinter m_eReportDefaultPrinter;
        /// <summary>
        /// Counts extra runs of the load worker; with the cap of 20 and a 200 ms sleep per run, the
        /// viewer is shown after at most 21 × 200 ms, about 4.2 s.
        /// </summary>
        private int m_backgroundWokerTimesRan;
        private const string CUST_FORMSIZENPOS_KEY = "SPS";
        private System.ComponentModel.BackgroundWorker _TimeToLoadWorker;
        private const string CUST_FORMSTATE_KEY = "SPS_STATE";
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _PrintPreviewDlg_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _PrintPreviewDlg_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _PrintPreviewDlg_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _PrintPreviewDlg_Toolbars_Dock_Area_Bottom;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Reports in combo order; the dataset constructor builds a one-entry array.
        /// </summary>
        crReport[] m_crReportArray;

		/// <summary>
		/// Single-report constructor: wraps the dataset and report in a one-entry crReport array
		/// and hides the reports combo, since there is nothing to switch to.
		/// </summary>
		public PrintPreviewDlg(System.Data.DataSet reportDataset, ReportClass crystalReport)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_backgroundWokerTimesRan = 0;
			NumAbortDialogs = 0; 

			m_eReportDefaultPrinter = EReportDefaultPrinter.Office;
			m_reportIndexChanging = 0;

            m_crReportArray = new crReport[1];

            m_crReportArray[0] = new crReport();
            m_crReportArray[0].Populate(reportDataset, crystalReport, "");

            // The dataset is bound to the report before the report is given to the viewer.
            crystalReport.SetDataSource(reportDataset);
			m_internalReport = crystalReport;

			crystalReportViewer.ReportSource = m_internalReport;

			m_printOptionsDlg = new PrintOptions();
			// When the new dialog reports CurrentConfigured, its own choice is kept; otherwise it
			// gets this form's DefaultPrinter, which is Office at this point because of the
			// assignment above.
			if (m_printOptionsDlg.DefaultPrinter != EReportDefaultPrinter.CurrentConfigured) 
			{
				m_printOptionsDlg.DefaultPrinter = DefaultPrinter;
			}

            ultraToolbarsManager1.Tools["ComboBoxToolReports"].SharedProps.Visible = false;

			m_numCopies = 1;
			m_collate = false;

            Pelnero.Common.Helpers.ToolStripPendoHelper.InitToolbarManager(this.ultraToolbarsManager1);
            
        }

        /// <summary>
        /// Multi-report constructor: lists every report name in the combo and shows the first
        /// report; the array must hold at least one entry, because index 0 is read below.
        /// </summary>
        public PrintPreviewDlg(crReport[] crReportArray)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_backgroundWokerTimesRan = 0;
			NumAbortDialogs = 0; 
			m_eReportDefaultPrinter = EReportDefaultPrinter.Office;

            ((Infragistics.Win.UltraWinToolbars.ComboBoxTool)ultraToolbarsManager1.Tools["ComboBoxToolReports"]).ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(ComboBoxToolReports_ToolValueChanged);
            ultraToolbarsManager1.Tools["ComboBoxToolReports"].SharedProps.Enabled = true;

            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTools = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)ultraToolbarsManager1.Tools["ComboBoxToolReports"];
            comboBoxTools.ValueList.ValueListItems.Clear();
            comboBoxTools.ValueList.SortStyle = Infragistics.Win.ValueListSortStyle.None;
            foreach (crReport crReportz in crReportArray)
            {
                comboBoxTools.ValueList.ValueListItems.Add(crReportz.ReportName);
            }
            // m_crReportArray is still null here, so if setting Text raises ToolValueChanged the
            // handler returns at once; the first report is assigned directly below instead.
            comboBoxTools.Text = crReportArray[0].ReportName;

            m_reportIndexChanging = 0;
            m_crReportArray = crReportArray;
            m_internalReport = crReportArray[0].CrystalReport;
            crystalReportViewer.ReportSource = m_internalReport;

			// The options dialog gets the first report's name and the report count.
			m_printOptionsDlg = new PrintOptions(crReportArray[0].ReportName, crReportArray.Length);
			m_printOptionsDlg.DefaultPrinter = DefaultPrinter;

			m_numCopies = 1;
			m_collate = false;

            Pelnero.Common.Helpers.ToolStripPendoHelper.InitToolbarManager(this.ultraToolbarsManager1);

		}

        /// <summary>
        /// Replaces the report list. With ResetToolbar false, only the array changes: the index,
        /// the combo and the shown report stay as they were.
        /// </summary>
        public void ResetReports(crReport[] crReportArray, bool ResetToolbar)
        {
            m_crReportArray = crReportArray;
            if (ResetToolbar)
            {
                m_currentReportIndex = 0;
                ultraToolbarsManager1.Tools["ComboBoxToolReports"].SharedProps.Enabled = true;

                Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTools = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)ultraToolbarsManager1.Tools["ComboBoxToolReports"];
                comboBoxTools.ValueList.ValueListItems.Clear();
                // No sort here, so combo positions match array positions.
                comboBoxTools.ValueList.SortStyle = Infragistics.Win.ValueListSortStyle.None;
                foreach (crReport crReportz in crReportArray)
                {
                    comboBoxTools.ValueList.ValueListItems.Add(crReportz.ReportName);
                }
                // Setting Text can raise ToolValueChanged; the new array is already held, so
                // that handler runs against it.
                comboBoxTools.Text = crReportArray[0].ReportName;
            }

            // Forced back to 0 so that later user changes in the combo are handled again.
            m_reportIndexChanging = 0;
            m_crReportArray = crReportArray;
        }

        public void ShowReportsComboBox(bool showComboBox)
        {
            ultraToolbarsManager1.Tools["ComboBoxToolReports"].SharedProps.Visible = showComboBox;
        }

		/// <summary>
		/// Closes any pending preview abort dialog, detaches the viewer, lets each crReport free
		/// its memory and drops every reference. Dispose calls it, and afterwards the navigation
		/// code sees a null array and behaves as if there were no further reports.
		/// </summary>
		public void ClearMemory()
		{
			if (m_abortDialog != null)
			{
				NumAbortDialogs -= 1;
				m_abortDialog.CloseDialog();
				m_abortDialog = null;
			}

			if (crystalReportViewer != null)
			{
				crystalReportViewer.ReportSource = null;
			}

            if (m_crReportArray != null)
            {
                foreach (crReport crReportz in m_crReportArray)
                {
                    crReportz.ClearMemory();
                }
                m_crReportArray = null;
            }

            m_internalReport = null;
		}

		#region Public Get/Set

		/// <summary>
		/// Values below 1 are ignored, so setting 0 keeps the previous count.
		/// </summary>
		public int NumCopies
		{
			get{ return m_numCopies; }
			set{ 
				if (value >= 1) 
				{
					m_numCopies = value; 
				}
			}
		}

		public bool Collate
		{
			get{ return m_collate; }
			set{ m_collate = value; }
		}

		/// <summary>
		/// The setter also writes into m_printOptionsDlg, so the dialog must exist; the
		/// constructors create it before they use this setter.
		/// </summary>
		public EReportDefaultPrinter DefaultPrinter
		{
			get{ return m_eReportDefaultPrinter; }
			set
			{ 
				m_eReportDefaultPrinter = value;
				m_printOptionsDlg.DefaultPrinter = m_eReportDefaultPrinter;
			}
		}

		/// <summary>
		/// Rebinds the viewer but leaves m_currentReportIndex and the combo unchanged.
		/// </summary>
		public ReportClass InternalReport
		{
			get{ return m_internalReport; }
			set
			{ 
				m_internalReport = value;
				crystalReportViewer.ReportSource = m_internalReport;
			}
		} 
		#endregion
		
		/// <summary>
		/// Opens the abort dialog, then ShowDialog blocks until the form closes. Activated normally
		/// closes the dialog once the form gains focus, and the finally block closes it if it is
		/// still open. Any exception is shown with its full text.
		/// </summary>
		public void PreviewReport()
		{
			try
			{
                m_abortDialog = new AbortDialog();
                NumAbortDialogs++;
				m_abortDialog.RunAbortDialog(2, "Processing Report...");
                m_abortDialog.UpdateStatus("Processing Report...");

                this.ShowDialog();
			}
			catch(Exception e)
			{
                string messageBoxText = e.ToString();
                string caption = "Unable to preview report";

				System.Windows.Forms.MessageBox.Show(messageBoxText, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                
            }
			finally
			{
				if (m_abortDialog != null)
				{
					NumAbortDialogs -= 1;
					m_abortDialog.CloseDialog();
                    m_abortDialog = null;
				}
			}
		}

		/// <summary>
		/// The shorter overloads fill in defaults (abort dialog shown, not collated, empty printer
		/// name) and end in the PrintSelections overload.
		/// </summary>
		public void PrintToPrinter(int copies, int startPage, int endPage)
		{
			PrintToPrinter(copies, startPage, endPage, true);
		}

		public void PrintToPrinter(int copies, int startPage, int endPage, bool DisplayAbortDialog)
		{
			PrintToPrinter(copies, startPage, endPage, DisplayAbortDialog, false);
		}

		public void PrintToPrinter(int copies, int startPage, int endPage, bool DisplayAbortDialog, bool Collated)
		{
			PrintToPrinter(copies, startPage, endPage, DisplayAbortDialog, Collated, "");
		}

		public void PrintToPrinter(int copies, int startPage, int endPage, bool DisplayAbortDialog, bool Collated, string PrinterName)
		{
			PrintSelections printSelections = new PrintSelections();
			printSelections.NumCopies = copies;
			printSelections.StartPage = startPage;
			printSelections.EndPage = endPage;
            printSelections.DisplayAbortDialog = DisplayAbortDialog;
            printSelections.Collate = Collated;
            printSelections.PrinterName = PrinterName;
            PrintToPrinter(printSelections);
        }

        /// <summary>
        /// Prints m_internalReport with the given selections. An empty or null PrinterName makes it
        /// use the printer chosen in m_printOptionsDlg. Any failure is caught and reported with a
        /// fixed message box, so callers never see the exception.
        /// </summary>
        public void PrintToPrinter(PrintSelections selections)
        {
            AbortDialog abortDialog = null;
            try
            {
                if (selections.DisplayAbortDialog)
                {
                    abortDialog = new AbortDialog();
                }


                // Only portrait reports are touched: the orientation is set to the default and
                // then back to Portrait. Landscape reports keep their setting.
                if (m_internalReport.PrintOptions.PaperOrientation == PaperOrientation.Portrait)
                {
                    m_internalReport.PrintOptions.PaperOrientation = PaperOrientation.DefaultPaperOrientation;
                    m_internalReport.PrintOptions.PaperOrientation = PaperOrientation.Portrait;
                }

                if (selections.DisplayAbortDialog)
                {
                    abortDialog.RunAbortDialog(2, "Printing Report...");
                    abortDialog.UpdateStatus("Processing Report...");
                }

                if (selections.PrinterName != null && selections.PrinterName.Length > 0)
                {
                    m_internalReport.PrintOptions.PrinterName = selections.PrinterName;
                }
                else
                {
                    m_internalReport.PrintOptions.PrinterName = m_printOptionsDlg.PrinterName;
                }

                m_internalReport.PrintToPrinter(selections.NumCopies, selections.Collate, selections.StartPage, selections.EndPage);
            }
            catch (Exception e)
            {
                string messageBoxText = e.ToString(); ;
                string caption = "Pelnero Dental Systems";

                System.Windows.Forms.MessageBox.Show("PELNERO Patient Chart was unable to print to the selected printer.\nPlease verify that the printer is turned on and that you can print a test page from Windows.", caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                // The local abort dialog is closed on success and on failure alike.
                if (abortDialog != null)
                {
                    abortDialog.CloseDialog();
                }
            }
        }

		/// <summary>
		/// Exports only the report that is currently shown; errors appear as a message box with the
		/// exception message and are not rethrown.
		/// </summary>
		public void ExportDocumentToFile(string fileName, ExportFormatType formatType)
		{  
			try
			{
                m_internalReport.ExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                m_internalReport.ExportOptions.ExportFormatType = formatType;
			    
				DiskFileDestinationOptions diskFileDestinationOptions = new DiskFileDestinationOptions();
				diskFileDestinationOptions.DiskFileName = fileName;
                m_internalReport.ExportOptions.DestinationOptions = diskFileDestinationOptions;
                m_internalReport.Export();
			}
			// Catch Exception
			catch(Exception eX)
			{
                System.Windows.Forms.MessageBox.Show(eX.Message, "Export Document",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // Releases the reports and the viewer binding before the designer components are
                // disposed.
                ClearMemory();
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FirstPage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousPage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextPage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LastPage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NthPage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportReport");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupZoom");
            Infragistics.Win.UltraWinToolbars.TextBoxTool textBoxTool1 = new Infragistics.Win.UltraWinToolbars.TextBoxTool("FindTextBox");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TextSearch");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("ComboBoxToolReports");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FirstPage");

            #region Set ButtonTool Appearances
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousPage");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextPage");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LastPage");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NthPage");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportReport");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TreeView");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupZoom");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageWidth");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WholePage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom200");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom150");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom100");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom75");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom50");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom25");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageWidth");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WholePage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom25");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom50");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom100");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom150");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom200");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TextSearch");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom75");
            Infragistics.Win.UltraWinToolbars.TextBoxTool textBoxTool2 = new Infragistics.Win.UltraWinToolbars.TextBoxTool("FindTextBox");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("ComboBoxToolReports");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            #endregion //Set ButtonTool Appearances

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPreviewDlg));
            this.crystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this._PrintPreviewDlg_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._PrintPreviewDlg_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._PrintPreviewDlg_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TimeToLoadWorker = new System.ComponentModel.BackgroundWorker();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// crystalReportViewer
			// 
			this.crystalReportViewer.ActiveViewIndex = -1;
            this.crystalReportViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.crystalReportViewer.Cursor = System.Windows.Forms.Cursors.Default;
			this.crystalReportViewer.DisplayToolbar = false;
			this.crystalReportViewer.Dock = System.Windows.Forms.DockStyle.Top;
			this.crystalReportViewer.EnableDrillDown = false;
            this.crystalReportViewer.Location = new System.Drawing.Point(0, 29);
			this.crystalReportViewer.Name = "crystalReportViewer";
			this.crystalReportViewer.SelectionFormula = "";
			this.crystalReportViewer.ShowRefreshButton = false;
            this.crystalReportViewer.Size = new System.Drawing.Size(632, 423);
			this.crystalReportViewer.TabIndex = 0;
			this.crystalReportViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
			this.crystalReportViewer.ViewTimeSelectionFormula = "";
			this.crystalReportViewer.Visible = false;
			// 
			// _PrintPreviewDlg_Toolbars_Dock_Area_Left
			// 
			this._PrintPreviewDlg_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._PrintPreviewDlg_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 29);
			this._PrintPreviewDlg_Toolbars_Dock_Area_Left.Name = "_PrintPreviewDlg_Toolbars_Dock_Area_Left";
            this._PrintPreviewDlg_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 424);
			this._PrintPreviewDlg_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraToolbarsManager1
			// 
			appearance1.BackColor = System.Drawing.SystemColors.ButtonFace;
			appearance1.BackColor2 = System.Drawing.SystemColors.ControlLight;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.ultraToolbarsManager1.Appearance = appearance1;
			this.ultraToolbarsManager1.DesignerFlags = 0;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(22, 22);
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			textBoxTool1.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            popupMenuTool1,
            textBoxTool1,
            buttonTool8,
            comboBoxTool1});
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			ultraToolbar1.Text = "UltraToolbar1";
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			appearance2.Image = ((object)(resources.GetObject("appearance1.Image")));
            buttonTool9.SharedProps.AppearancesLarge.Appearance = appearance2;
			appearance3.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonTool9.SharedProps.AppearancesSmall.Appearance = appearance3;
            buttonTool9.SharedProps.Caption = "First Page";
			appearance4.Image = ((object)(resources.GetObject("appearance3.Image")));
            buttonTool10.SharedProps.AppearancesLarge.Appearance = appearance4;
			appearance5.Image = ((object)(resources.GetObject("appearance4.Image")));
            buttonTool10.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool10.SharedProps.Caption = "Previous Page";
			appearance6.Image = ((object)(resources.GetObject("appearance5.Image")));
            buttonTool11.SharedProps.AppearancesLarge.Appearance = appearance6;
			appearance7.Image = ((object)(resources.GetObject("appearance6.Image")));
            buttonTool11.SharedProps.AppearancesSmall.Appearance = appearance7;
            buttonTool11.SharedProps.Caption = "Next Page";
			appearance8.Image = ((object)(resources.GetObject("appearance7.Image")));
            buttonTool12.SharedProps.AppearancesLarge.Appearance = appearance8;
			appearance9.Image = ((object)(resources.GetObject("appearance8.Image")));
            buttonTool12.SharedProps.AppearancesSmall.Appearance = appearance9;
            buttonTool12.SharedProps.Caption = "Last Page";
			appearance10.Image = ((object)(resources.GetObject("appearance9.Image")));
            buttonTool13.SharedProps.AppearancesLarge.Appearance = appearance10;
			appearance11.Image = ((object)(resources.GetObject("appearance10.Image")));
            buttonTool13.SharedProps.AppearancesSmall.Appearance = appearance11;
            buttonTool13.SharedProps.Caption = "Go To Page";
            buttonTool13.SharedProps.ToolTipText = "Go To Page";
			appearance12.Image = ((object)(resources.GetObject("appearance11.Image")));
            buttonTool14.SharedProps.AppearancesLarge.Appearance = appearance12;
			appearance13.Image = ((object)(resources.GetObject("appearance12.Image")));
            buttonTool14.SharedProps.AppearancesSmall.Appearance = appearance13;
            buttonTool14.SharedProps.Caption = "Print";
            buttonTool14.SharedProps.ToolTipText = "Print";
			appearance14.Image = ((object)(resources.GetObject("appearance13.Image")));
            buttonTool15.SharedProps.AppearancesLarge.Appearance = appearance14;
			appearance15.Image = ((object)(resources.GetObject("appearance14.Image")));
            buttonTool15.SharedProps.AppearancesSmall.Appearance = appearance15;
            buttonTool15.SharedProps.Caption = "Export";
            buttonTool15.SharedProps.ToolTipText = "Export";
            buttonTool16.SharedProps.Caption = "Tree View";
			appearance17.Image = ((object)(resources.GetObject("appearance15.Image")));
            popupMenuTool2.SharedProps.AppearancesLarge.Appearance = appearance17;
			appearance18.Image = ((object)(resources.GetObject("appearance16.Image")));
            popupMenuTool2.SharedProps.AppearancesLarge.AppearanceOnToolbar = appearance18;
			appearance19.Image = ((object)(resources.GetObject("appearance17.Image")));
            popupMenuTool2.SharedProps.AppearancesSmall.Appearance = appearance19;
            popupMenuTool2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24});
            buttonTool25.SharedProps.Caption = "Page Width";
            buttonTool26.SharedProps.Caption = "Whole Page";
            buttonTool27.SharedProps.Caption = "Zoom 25";
            buttonTool28.SharedProps.Caption = "Zoom 50";
            buttonTool29.SharedProps.Caption = "Zoom 100";
            buttonTool30.SharedProps.Caption = "Zoom 150";
            buttonTool31.SharedProps.Caption = "Zoom 200";
			appearance20.Image = ((object)(resources.GetObject("appearance18.Image")));
            buttonTool32.SharedProps.AppearancesLarge.Appearance = appearance20;
			appearance21.Image = ((object)(resources.GetObject("appearance19.Image")));
            buttonTool32.SharedProps.AppearancesSmall.Appearance = appearance21;
            buttonTool32.SharedProps.Caption = "Search";
            buttonTool32.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F3;
            buttonTool32.SharedProps.ToolTipText = "Search (F3)";
            buttonTool33.SharedProps.Caption = "Zoom 75";
            textBoxTool2.SharedProps.Caption = "Find";
            textBoxTool2.SharedProps.ToolTipText = "Find";
            comboBoxTool2.SharedProps.Width = 250;
            comboBoxTool2.ValueList = valueList1;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            popupMenuTool2,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            textBoxTool2,
            comboBoxTool2});
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// _PrintPreviewDlg_Toolbars_Dock_Area_Right
			// 
			this._PrintPreviewDlg_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._PrintPreviewDlg_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(632, 29);
			this._PrintPreviewDlg_Toolbars_Dock_Area_Right.Name = "_PrintPreviewDlg_Toolbars_Dock_Area_Right";
            this._PrintPreviewDlg_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 424);
			this._PrintPreviewDlg_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _PrintPreviewDlg_Toolbars_Dock_Area_Top
			// 
			this._PrintPreviewDlg_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._PrintPreviewDlg_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._PrintPreviewDlg_Toolbars_Dock_Area_Top.Name = "_PrintPreviewDlg_Toolbars_Dock_Area_Top";
            this._PrintPreviewDlg_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(632, 29);
			this._PrintPreviewDlg_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _PrintPreviewDlg_Toolbars_Dock_Area_Bottom
			// 
			this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 453);
			this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom.Name = "_PrintPreviewDlg_Toolbars_Dock_Area_Bottom";
            this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(632, 0);
			this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _TimeToLoadWorker
            // 
            this._TimeToLoadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._TimeToLoadWorker_DoWork);
            this._TimeToLoadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._TimeToLoadWorker_RunWorkerCompleted);
            // 
            // PrintPreviewDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(632, 453);
            this.Controls.Add(this.crystalReportViewer);
            this.Controls.Add(this._PrintPreviewDlg_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._PrintPreviewDlg_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._PrintPreviewDlg_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._PrintPreviewDlg_Toolbars_Dock_Area_Bottom);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "PrintPreviewDlg";
			this.Text = "Print Preview";
			this.Activated += new System.EventHandler(this.PrintPreviewDlg_Activated);
			this.Closed += new System.EventHandler(this.PrintPreviewDlg_Closed);
			this.Load += new System.EventHandler(this.PrintPreviewDlg_Load);
            this.Shown += new System.EventHandler(this.PrintPreviewDlg_Shown);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Dispatches toolbar clicks by tool key. Every click, including keys that match no case,
        /// ends by recomputing which navigation buttons are enabled.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            string toolKey = e.Tool.Key;

            switch (toolKey)
            {
                case "FirstPage":
                    crystalReportViewer.ShowFirstPage();
                    break;
                case "PreviousPage":
                    // On page 1 of any report after the first, Previous moves to the last page of
                    // the report before it. Example: index 2, page 1 goes to index 1, and the
                    // viewer jumps to its last page.
                    int currentPageNumber = crystalReportViewer.GetCurrentPageNumber();
                    int totalPages = GetTotalPagesForReport();
                    if (currentPageNumber == 1 && m_currentReportIndex > 0)
                    {
                        //M_iCurrentReportIndex needs to be reduced by 1 and m_internalReport need to change to m_crReportArray[m_iCurrentReportIndex].CrystalReport
                        m_currentReportIndex -= 1;
                        m_internalReport = m_crReportArray[m_currentReportIndex].CrystalReport;
                        crystalReportViewer.ReportSource = m_internalReport;
                        // The new source is refreshed before ShowLastPage so the jump applies to
                        // the newly bound report.
                        crystalReportViewer.Refresh();
                        crystalReportViewer.ShowLastPage();

                        // Moves the combo under the guard, so its change handler does not load the
                        // report a second time.
                        SetReportComboBox(m_currentReportIndex);
                    }
                    else
                    {
                        crystalReportViewer.ShowPreviousPage();
                    }
                    break;
                case "NextPage":
                    int currentPageNumber1 = crystalReportViewer.GetCurrentPageNumber();
                    int totalPages1 = GetTotalPagesForReport();
                    // At or past the last page, with a later report in the array, Next moves to
                    // the following report. Example: 3 reports, index 1, page 5 of 5 goes to index
                    // 2. totalPages comes from the status-bar parse, so its fallback values (1, 2
                    // or 1000) decide when this jump happens.
                    if (currentPageNumber1 >= totalPages1
                        && m_crReportArray != null 
                        && m_currentReportIndex < m_crReportArray.Length - 1)
                    {
                        //M_iCurrentReportIndex needs to increment by 1 and m_internalReport need to change to m_crReportArray[m_iCurrentReportIndex].CrystalReport
                        m_currentReportIndex += 1;
                        m_internalReport = m_crReportArray[m_currentReportIndex].CrystalReport;
                        crystalReportViewer.ReportSource = m_internalReport;
                        crystalReportViewer.Refresh();

                        SetReportComboBox(m_currentReportIndex);
                    }
                    else
                    {
                        crystalReportViewer.ShowNextPage();
                    }
                    break;
                case "LastPage":
                    crystalReportViewer.ShowLastPage();
                    break;
                case "NthPage":
                    // The viewer is moved only when the Go To Page dialog closes with OK.
                    GotoPage gotoPage = new GotoPage();
					gotoPage.ShowDialog();
					if (gotoPage.DialogResult != DialogResult.OK) break;
					crystalReportViewer.ShowNthPage(gotoPage.PageNumber);
					break;
				case "Print":
					PrintReport();
					break;
				case "ExportReport":
					// Uses the viewer's built-in export, not ExportDocumentToFile.
					crystalReportViewer.ExportReport();
					break;
				case "PageWidth":
					// PageWidth and WholePage pass 1 and 2; the other zoom keys pass the number in
					// their key.
					crystalReportViewer.Zoom(1);
					break;
				case "WholePage":
					crystalReportViewer.Zoom(2);
					break;
				case "Zoom25":
					crystalReportViewer.Zoom(25);
					break;
				case "Zoom50":
					crystalReportViewer.Zoom(50);
					break;
				case "Zoom75":
					crystalReportViewer.Zoom(75);
					break;
				case "Zoom100":
					crystalReportViewer.Zoom(100);
					break;
				case "Zoom150":
					crystalReportViewer.Zoom(150);
					break;
				case "Zoom200":
					crystalReportViewer.Zoom(200);
					break;
				case "TextSearch":
					// Reads the find box from the first toolbar; an empty search string is
					// skipped.
					Infragistics.Win.UltraWinToolbars.TextBoxTool toolText = (Infragistics.Win.UltraWinToolbars.TextBoxTool)ultraToolbarsManager1.Toolbars[0].Tools["FindTextBox"];
					if (toolText.Text.Length > 0)
					{
						crystalReportViewer.SearchForText(toolText.Text);
					}
					break;
			}

            DisableToolbarButtons();

        }

		/// <summary>
		/// Recreates the options dialog on every print, seeds it with the stored copies and collate
		/// values, and prints when the user presses OK. The user's choices are read from the dialog
		/// below and are not written back to m_numCopies or m_collate.
		/// </summary>
		private void PrintReport()
		{
            try
			{
                Infragistics.Win.UltraWinToolbars.ComboBoxTool reportsTool = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)ultraToolbarsManager1.Tools["ComboBoxToolReports"];

                if (m_printOptionsDlg != null)
                {
                    m_printOptionsDlg.Dispose();
                    m_printOptionsDlg = null;
                }

                // Defaults to 1 when there is no report array, so the dialog still gets a count.
                int totalReports = 1;
                if (m_crReportArray != null)
                {
                    totalReports = m_crReportArray.Length;
                }
                m_printOptionsDlg = new PrintOptions(reportsTool.Text, totalReports);

                // A dialog that already reports CurrentConfigured or DocumentCenter keeps that
                // choice; any other value is replaced by this form's DefaultPrinter.
                if (m_printOptionsDlg.DefaultPrinter != EReportDefaultPrinter.CurrentConfigured
                    && m_printOptionsDlg.DefaultPrinter != EReportDefaultPrinter.DocumentCenter)
                {
                    m_printOptionsDlg.DefaultPrinter = DefaultPrinter;
                }

				m_printOptionsDlg.NumCopies = m_numCopies;
				m_printOptionsDlg.Collate = m_collate;
				m_printOptionsDlg.ShowDialog();

                // One selections object is reused for every report in the all-reports loop.
                PrintSelections selections = new PrintSelections();
				if (m_printOptionsDlg.DialogResult == DialogResult.OK)
				{
                    // Subscribers get the chosen printer name before any page is printed.
                    if (OnRebuildReport != null)
                    {
                        OnRebuildReport(m_printOptionsDlg.PrinterName);
                    }

                    // All-reports mode prints the array entries in order, each with the same page
                    // range, copies and collate setting.
                    if (m_printOptionsDlg.AllReports)
					{
                        //Get current printer name in case default printer changed since reports were built
                        PrinterSettings printerSettings = new PrinterSettings();
                        // Read once before the loop, so every report without an explicit printer
                        // gets the same default name.
                        string currentDefaultPrinterName = printerSettings.PrinterName;

                        ReportClass shownReport = m_internalReport;
                        foreach (crReport report in m_crReportArray)
                        {
                            // m_internalReport points at each report in turn and is set back to
                            // the shown report after the loop.
                            m_internalReport = report.CrystalReport;
                            if (m_printOptionsDlg.PrinterName.Length > 0)
                            {
                                m_internalReport.PrintOptions.PrinterName = m_printOptionsDlg.PrinterName;
                            }
                            else
                            {
                                m_internalReport.PrintOptions.PrinterName = currentDefaultPrinterName;
                            }

                            selections.NumCopies = m_printOptionsDlg.NumCopies;
                            selections.StartPage = m_printOptionsDlg.StartPage;
                            selections.EndPage = m_printOptionsDlg.EndPage;
                            selections.Collate = m_printOptionsDlg.Collate;
                            // PrintToPrinter catches and shows its own errors, so one failing
                            // report does not stop the rest of the loop.
                            this.PrintToPrinter(selections);
                        }
                        m_internalReport = shownReport;
					}
					else 
					{
						// Single mode prints only the report currently in the viewer.
						selections.NumCopies = m_printOptionsDlg.NumCopies;
						selections.StartPage = m_printOptionsDlg.StartPage;
						selections.EndPage = m_printOptionsDlg.EndPage;
						selections.Collate = m_printOptionsDlg.Collate;
						this.PrintToPrinter(selections);
					}
				}
            }
            // Catch Exception
            catch (Exception eX)
			{
                // Only the exception message is shown here, unlike PreviewReport, which shows the
                // full text.
                System.Windows.Forms.MessageBox.Show(eX.Message, "Print Report",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Write-only; the name goes into the current dialog instance, which PrintReport disposes
		/// and recreates on the next print. It is ignored while no dialog exists.
		/// </summary>
		public string PrinterName
		{
            set
            {
                if (m_printOptionsDlg != null)
                {
                    m_printOptionsDlg.PrinterName = value;
                }
            }
		}

        public event RebuildReport OnRebuildReport;

		public SettingsArray GetSaveSettings()
		{
			SettingsArray settings = new SettingsArray();
            settings.AddFormInfo(this, true, true);  // Actually, only the top is saved
			
			return settings;
		}

		/// <summary>
		/// The SettingInfo argument is not used; the form layout comes from the settings array
		/// alone.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
            settings.ApplyFormInfo(this);
		}

        /// <summary>
        /// Saved settings are applied before the button states are computed; Closed writes the same
        /// setting file back.
        /// </summary>
        private void PrintPreviewDlg_Load(object sender, EventArgs e)
        {
			SettingsEngine.SettingsEngine.ApplySettingFile(this, "PrintPreviewSettings", ESettingFileType.User, "");
            DisableToolbarButtons();
        }



        /// <summary>
        /// Both enables and disables buttons. First is on only past page 1 of the current report.
        /// Previous is also on at page 1 when an earlier report exists. Next is off only on the
        /// last page of the last report. Last is on while the current report has pages left.
        /// Example: 2 reports, index 0, page 3 of 3 leaves Next on and Last off.
        /// </summary>
        private void DisableToolbarButtons()
        {
            int totalPages = GetTotalPagesForReport();
            int iCurrentReportPageNumber = crystalReportViewer.GetCurrentPageNumber();

            if (iCurrentReportPageNumber > 1 || m_currentReportIndex > 0)
            {
                ultraToolbarsManager1.Tools["FirstPage"].SharedProps.Enabled = iCurrentReportPageNumber > 1;
                ultraToolbarsManager1.Tools["PreviousPage"].SharedProps.Enabled = true;
            }
            else
            {
                ultraToolbarsManager1.Tools["FirstPage"].SharedProps.Enabled = false;
                ultraToolbarsManager1.Tools["PreviousPage"].SharedProps.Enabled = false;
            }

            // With no array the count is 0, so the index test (0 >= -1) always holds and Next
            // depends only on the page numbers.
            int totalReports = 0;
            if (m_crReportArray != null)
            {
                totalReports = m_crReportArray.Length;
            }

            if (iCurrentReportPageNumber >= totalPages && m_currentReportIndex >= (totalReports - 1))
            {
                ultraToolbarsManager1.Tools["NextPage"].SharedProps.Enabled = false;
                ultraToolbarsManager1.Tools["LastPage"].SharedProps.Enabled = false;
            }
            else
            {
                ultraToolbarsManager1.Tools["NextPage"].SharedProps.Enabled = true;
                ultraToolbarsManager1.Tools["LastPage"].SharedProps.Enabled = (iCurrentReportPageNumber < totalPages);
            }

        }

		/// <summary>
		/// Gets the page count by reading the viewer's ViewerStatusBar property through reflection
		/// (non-public members included) and taking the text of panel 1 from character 16 on. A
		/// last character that is a digit is parsed as the count, '+' gives 1000, and anything else
		/// gives 2. Short text, a missing panel or a failed parse leave the starting value of 1,
		/// and a reflection error is shown and also returns 1.
		/// </summary>
		private int GetTotalPagesForReport()
		{
			int iTotalPages = 1;
			try
			{
                System.Windows.Forms.StatusBar viewerStatusBar = (System.Windows.Forms.StatusBar)this.crystalReportViewer.GetType().InvokeMember("ViewerStatusBar", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty, null, this.crystalReportViewer, new object[] { });
                if (viewerStatusBar != null && viewerStatusBar.Panels != null && viewerStatusBar.Panels.Count > 1)
                {
                    string sPageText = viewerStatusBar.Panels[1].Text;
                    if (sPageText.Length > 16)
                    {
                        string sTotalPages = sPageText.Substring(16);
                        if (sTotalPages[sTotalPages.Length - 1] >= '0' && sTotalPages[sTotalPages.Length - 1] <= '9')
                        {
                            try
                            {
                                iTotalPages = int.Parse(sTotalPages);
                            }
                            catch
                            {
                                System.Console.WriteLine("");
                            }
                        }
                        else if (sTotalPages[sTotalPages.Length - 1] == '+')
                        {
                            iTotalPages = 1000;
                        }
                        else
                        {
                            iTotalPages = 2;
                        }
                    }
                }
			}
            // Catch Exception
            catch (Exception eX)
			{
                System.Windows.Forms.MessageBox.Show(eX.Message, "Get Total Pages",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}

			return iTotalPages;
		}

        private void PrintPreviewDlg_Closed(object sender, EventArgs e)
        {
            SettingsEngine.SettingsEngine.GenerateSettingFile(this, "PrintPreviewSettings", ESettingFileType.User, "");
        }

        /// <summary>
        /// The first activation after ShowDialog closes the abort dialog that PreviewReport opened.
        /// </summary>
        private void PrintPreviewDlg_Activated(object sender, EventArgs e)
        {
            if (m_abortDialog != null && NumAbortDialogs > 0)
            {
                NumAbortDialogs--;
                m_abortDialog.CloseDialog();
                m_abortDialog = null;
            }
        }

        /// <summary>
        /// Loads the report picked in the combo. It does nothing while the guard is set or the
        /// array is null, and an index outside the array is ignored.
        /// </summary>
        private void ComboBoxToolReports_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
        {
            if (m_crReportArray != null && m_reportIndexChanging == 0)
            {
                m_reportIndexChanging++;
                Infragistics.Win.UltraWinToolbars.ComboBoxTool reportsTool = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)ultraToolbarsManager1.Tools["ComboBoxToolReports"];
                int selectedIndex = reportsTool.SelectedIndex;
                if (selectedIndex > -1 && selectedIndex < m_crReportArray.Length)
                {
                    m_currentReportIndex = selectedIndex;
                    m_internalReport = m_crReportArray[m_currentReportIndex].CrystalReport;
                    crystalReportViewer.ReportSource = m_internalReport;
                    crystalReportViewer.Refresh();
                    DisableToolbarButtons();
                }
                m_reportIndexChanging--;
            }
        }

        /// <summary>
        /// Moves the combo selection from code, with the guard raised so ToolValueChanged does not
        /// reload the report; indexes outside the array are ignored.
        /// </summary>
        private void SetReportComboBox(int newReportIndex)
        {
            try
            {
                if (m_crReportArray != null)
                {
                    if (newReportIndex > -1 && newReportIndex < m_crReportArray.Length)
                    {
                        m_reportIndexChanging++;
                        Infragistics.Win.UltraWinToolbars.ComboBoxTool reportsTool = (Infragistics.Win.UltraWinToolbars.ComboBoxTool)ultraToolbarsManager1.Tools["ComboBoxToolReports"];
                        reportsTool.SelectedIndex = newReportIndex;
                        m_reportIndexChanging--;
                    }
                }
            }
            // Catch Exception
            catch (Exception eX)
            {
                System.Windows.Forms.MessageBox.Show(eX.Message, "Set Combo box",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void PrintPreviewDlg_Shown(object sender, EventArgs e)
        {           
            //Since we are showing the dialog in the central thread a lot of time
            //will pass between going into the Load and before the dlg finish the
            //initial rendering, hiding the CrystalReport in that time and resulting
            //in a blinking when switching to a report in MRP.
            //Thats why we are waiting for a bit in a background worker to asure that
            //the initial processing are done before showing the crystal report again 
            //and waiting for a cursor change
            _TimeToLoadWorker.RunWorkerAsync();
        }

        private void _TimeToLoadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The 200 ms wait runs on the worker thread, so the form keeps painting; the completed
            // handler then runs on the thread that started the worker.
            System.Threading.Thread.Sleep(200);
        }

        private void _TimeToLoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor preLoadingCursor = Cursors.WaitCursor;
            // While the viewer still shows the wait cursor and fewer than 20 reruns have happened,
            // the worker runs again. Otherwise the hidden, top-docked viewer is made visible and
            // set to fill the form.
            if (this.crystalReportViewer.Cursor.Handle == preLoadingCursor.Handle && m_backgroundWokerTimesRan < 20)
            {
                //wait a bit more to see if there would be a cursor change               
                m_backgroundWokerTimesRan++;
                _TimeToLoadWorker.RunWorkerAsync();
            }
            else
            {
                this.crystalReportViewer.Visible = true;
                this.crystalReportViewer.Dock = DockStyle.Fill;
            }
        }        
    }
}
