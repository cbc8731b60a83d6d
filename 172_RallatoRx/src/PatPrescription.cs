/*
 * Edits, views and prints prescriptions in a modal dialog, either reusable template prescriptions
 * or prescriptions for one patient. A caller opens it through Launch with a record, a patient id
 * and a mode. The Load handler fills the two combo boxes first, then copies a record into the
 * controls and enables or hides controls for the mode. OK and Print both go through SaveRx, which
 * writes a template row or inserts a new patient row; Print then reads the configured form name,
 * loads a layout file, picks print data for the business region and sends it to a chosen printer.
 * SaveRx sets the dialog result to OK before saving and records failures in _hasError, so the
 * FormClosing handler can keep the dialog open after a failed save.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Rallato.Common.Security;
using Rallato.Controls.Core.Text;
using Rallato.POAssist;
using Rallato.PORep.Rx;
using Rallato.Persist.Core;
using Rallato.Rx.Forms;
using Rallato.Rx.PrintData;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;

namespace Rallato.Rx
{
    /// <summary>
    /// Dialog whose behaviour is driven by _dlgType. Instances are only built through Launch
    /// because the constructor is private. The static helpers GetAlternativeName, GetPrintData and
    /// GetFormFromName are public and are used here by PrintRx to turn a stored form name into a
    /// printable layout.
    /// </summary>
    public class PatPrescription : Form
    {
        /// <summary>
        /// Settings section that HandlePrintClick and PrintRx read for the printer name and the
        /// current form name.
        /// </summary>
        private const string RX_SUB_KEY = "Prescriptions";
        private const string PELNERO_DENTAL_SYSTEMS = "Pelnero Dental Systems";
        /// <summary>
        /// Key in the settings section that holds the preferred printer; an empty value makes
        /// HandlePrintClick use the system default printer.
        /// </summary>
        private const string PRINTER_APP_SETTINGS_STRING = "Printer";
        /// <summary>
        /// Record the dialog was opened with. SaveRecordIfValidForSaveAndReturnResult replaces it
        /// with the newly inserted patient record, so a print that follows uses the saved data.
        /// </summary>
        private RxRecord _rec;
        /// <summary>
        /// Current mode. RefillBtn_Click changes it from ViewPatRx to EditPatRx while the dialog is
        /// open, and DisableFields, SaveRx and OkBtn_Click read it on every call.
        /// </summary>
        private DlgType _dlgType;
        /// <summary>
        /// Patient the prescription belongs to; 0 means no patient, in which case LoadPrescribers
        /// doesn't preselect a patient's primary provider.
        /// </summary>
        private int _patId;
        /// <summary>
        /// True while PopulateFields copies a stored record into the controls, so
        /// DescriptionCB_SelectedIndexChanged doesn't overwrite them from a template.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Set when validation or a save fails; PatPrescription_FormClosing cancels closing while
        /// it is true and the dialog result is OK.
        /// </summary>
        private bool _hasError;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label DateLbl;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.ComboBox DescriptionCB;
        private System.Windows.Forms.RadioButton DAWRB;
        private System.Windows.Forms.TextBox DrugNameTB;
        private System.Windows.Forms.Label DecriptionLbl;
        private System.Windows.Forms.Label DrugNameLbl;
        private System.Windows.Forms.Label DispLbl;
        private System.Windows.Forms.Label RefillsLbl;
        private System.Windows.Forms.TextBox DispTB;
        private System.Windows.Forms.TextBox RefillsTB;
        private System.Windows.Forms.RadioButton GenericRB;
        private System.Windows.Forms.Label PrescriberLbl;
        private System.Windows.Forms.ComboBox PrescriberCB;
        private System.Windows.Forms.Button PrintBtn;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button RefillBtn;
        private RichTextEditor SigTB;
        private RichTextEditor NotesTB;
        private System.Windows.Forms.ToolTip PrescriberToolTip;

        /// <summary>
        /// NewRx and EditRx work on template prescriptions and have no date, prescriber or
        /// printing. NewPatRx, EditPatRx and ViewPatRx work on a prescription for the patient in
        /// _patId.
        /// </summary>
        public enum DlgType { NewPatRx, EditPatRx, ViewPatRx, NewRx, EditRx }

        /// <summary>
        /// Creates the dialog, shows it modally and returns its result. Any exception thrown while
        /// constructing or showing it is written to the console with its stack trace and turned
        /// into DialogResult.Abort, so callers must treat Abort as a failure to open rather than as
        /// a user choice.
        /// </summary>
        public static DialogResult Launch(
            RxRecord rec,
            int patId,
            DlgType dlgType = DlgType.NewPatRx)
        {
            try
            {
                var frm = new PatPrescription(rec, patId, dlgType);
                return frm.ShowDialog();
            }
            catch (Exception e)
            {
                Console.WriteLine("There was an error starting the patient prescription dialog.  : " + e.Message);
                Console.WriteLine("--Call stack = " + e.StackTrace);
                return DialogResult.Abort;
            }
        }

        /// <summary>
        /// Only stores the inputs and builds the controls; nothing is filled until the Load event
        /// runs.
        /// </summary>
        private PatPrescription(RxRecord rec, int patId, DlgType dlgType = DlgType.NewPatRx)
        {
            _rec = rec;
            _patId = patId;
            _dlgType = dlgType;
            InitializeComponent();
        }

        /// <summary>
        /// Fills the controls from the stored copy of _rec. Load uses it for an existing record
        /// (nonzero RxId) in any mode except EditRx.
        /// </summary>
        private void PopulateFields()
        {
            _loading = true;

            // The prescriber is looked up among all users, not just the primary list
            // LoadPrescribers put in the combo box. A primary provider with the record's id is
            // only selected, since it should already be listed. Any other provider with that id,
            // such as a secondary one, is first added to the list so it can be shown. The loop
            // stops at the first user whose id matches.
            var multipleProvs = new List<Provider>();
            multipleProvs.AddRange(RallatoSysCache.Users.All.ToArray());

            foreach (var prov in multipleProvs)
                if (prov.ProviderId == _rec.ProviderId && prov.Type == EProviderType.PrimaryProvider)
                {
                    PrescriberCB.SelectedItem = prov;
                    break;
                }
                else
                {
                    if (prov.ProviderId == _rec.ProviderId)
                    {
                        PrescriberCB.Items.Add(prov);
                        PrescriberCB.SelectedItem = prov;
                        break;
                    }
                }

            // Reloads the record by id rather than using the fields of _rec, so the controls show
            // the stored values.
            var rx = new RxRecord(_rec.RxId);
            NotesTB.Text = rx.Note;
            DAWRB.Checked = rx.DispenseAsWritten;
            GenericRB.Checked = !rx.DispenseAsWritten;
            RefillsTB.Text = rx.Refills.ToString();
            DispTB.Text = rx.Dispense;
            SigTB.Text = rx.Sig;
            DrugNameTB.Text = rx.DrugName;
            // Setting the text can change the combo selection; _loading is still true here, so the
            // selection handler doesn't refill the fields from a template.
            DescriptionCB.Text = rx.Description;
            if (_dlgType == DlgType.ViewPatRx && _rec != null)
                //Set the date from the record and not 
                //todays date
                dateTimePicker1.Text = _rec.RxDate.ToShortDateString();
            else
                //set defaults for new prescriptions
                dateTimePicker1.Text = ServerTime.Now.ToShortDateString();
            // Cleared before DisableFields so that later user picks in DescriptionCB fill the
            // fields again.
            _loading = false;
            DisableFields();
        }
        /// <summary>
        /// Fills the controls straight from rec without reloading it. Load uses it for EditRx, and
        /// the selection handler uses it for each template the user picks. Date and prescriber are
        /// left untouched.
        /// </summary>
        private void PopulateFields(RxRecord rec)
        {
            // Selects the list entry with the same RxId. Changing the selection raises
            // DescriptionCB_SelectedIndexChanged, which can fill the fields from that entry first;
            // the assignments below then set them from rec.
            foreach (RxRecord rx in DescriptionCB.Items)
            {
                if (rx.RxId == rec.RxId)
                {
                    DescriptionCB.SelectedItem = rx;
                    break;
                }
            }

            // Only Sig and Notes go through the newline conversion; the plain text boxes take the
            // values as they are.
            PopulateRTFWithOldTextCompadibleText(NotesTB,rec.Note);
            DAWRB.Checked = rec.DispenseAsWritten;
            GenericRB.Checked = !rec.DispenseAsWritten;
            RefillsTB.Text = rec.Refills.ToString();
            DispTB.Text = rec.Dispense;
            PopulateRTFWithOldTextCompadibleText(SigTB, rec.Sig);
            DrugNameTB.Text = rec.DrugName;
            DisableFields();
        }

        /// <summary>
        /// Collapses each "\r\r\n" in orgString into one Environment.NewLine before showing it, so
        /// "Take 1\r\r\nDaily" is shown as "Take 1" and "Daily" split by a single newline.
        /// orgString must not be null, since Replace is called on it.
        /// </summary>
        private void PopulateRTFWithOldTextCompadibleText(RichTextEditor tb, String orgString)
        {
            string newString = orgString.Replace("\r\r\n", Environment.NewLine);
            tb.Text = newString;                
        }

        /// <summary>
        /// Must run before either PopulateFields overload, because both of them select items that
        /// these lists already hold.
        /// </summary>
        private void LoadCombos()
        {
            LoadRxs();
            LoadPrescribers();
        }

        /// <summary>
        /// Adds every template prescription to DescriptionCB, shown by its Description. The items
        /// are RxRecord objects, which the selection handler and the save code cast back.
        /// </summary>
        private void LoadRxs()
        {
            var rxs = RxRecord.LoadAllTemplates();
            DescriptionCB.DisplayMember = "Description";
            DescriptionCB.Items.AddRange(rxs.ToArray());
        }

        /// <summary>
        /// Adds only primary providers to PrescriberCB. It preselects the patient's primary
        /// provider when a patient is given and that provider is in the list. Otherwise it selects
        /// index 0, which in this sorted combo is the first entry by display text.
        /// </summary>
        private void LoadPrescribers()
        {
            Patient pat = null;
            if (_patId != 0)
                pat = new Patient(_patId);
            PrescriberCB.DisplayMember = "Name_IdLFMTStatus";
            PrescriberCB.Items.AddRange(RallatoSysCache.Users.AllPrimary.ToArray());
            // A match is found by comparing each list entry with pat.PrimaryProvider using ==.
            foreach (Provider prov in PrescriberCB.Items)
                if (pat != null && prov == pat.PrimaryProvider)
                {
                    PrescriberCB.SelectedItem = prov;
                    break;
                }
            if (PrescriberCB.SelectedIndex < 0)
                PrescriberCB.SelectedIndex = 0;
        }

        /// <summary>
        /// Enables, disables, shows or hides controls for _dlgType. NewPatRx gets no change here,
        /// so its controls keep the designer settings: everything enabled, Print shown, Refill
        /// hidden.
        /// </summary>
        private void DisableFields()
        {
            //If this is a new standard form then disable patient specific controls
            if (_dlgType == DlgType.NewRx || _dlgType == DlgType.EditRx)
            {
                // Template modes have no date, prescriber or printing, so those controls and their
                // labels are hidden.
                dateTimePicker1.Enabled = false;
                dateTimePicker1.Visible = false;
                DateLbl.Visible = false;
                PrescriberCB.Enabled = false;
                PrescriberCB.Visible = false;
                PrescriberLbl.Visible = false;
                PrintBtn.Enabled = false;
                PrintBtn.Visible = false;
                RefillBtn.Visible = false;
                RefillBtn.Enabled = false;
                // Ensures a secondary provider added by PopulateFields isn't left selected.
                RemoveSecondaryProviderSelectionFromComboBox();
            }
            else if (_dlgType == DlgType.ViewPatRx)
            {
                //disable all controls except notes
                PrescriberCB.Enabled = false;
                // Everything is read-only when viewing: OK is hidden, and the only actions left
                // are Refill, Print and Cancel.
                NotesTB.Enabled = false;
                GenericRB.Enabled = false;
                RefillsTB.Enabled = false;
                DispTB.Enabled = false;
                SigTB.Enabled = false;
                DrugNameTB.Enabled = false;
                DAWRB.Enabled = false;
                DescriptionCB.Enabled = false;
                dateTimePicker1.Enabled = false;
                OkBtn.Visible = false;
                OkBtn.Enabled = false;
                RefillBtn.Visible = true;
                RefillBtn.Enabled = true;
            }
            else if (_dlgType == DlgType.EditPatRx)
            {
                // Reached from RefillBtn_Click after viewing; it re-enables every control that
                // ViewPatRx disabled.
                PrescriberCB.Enabled = true;
                NotesTB.Enabled = true;
                GenericRB.Enabled = true;
                RefillsTB.Enabled = true;
                DispTB.Enabled = true;
                SigTB.Enabled = true;
                DrugNameTB.Enabled = true;
                DAWRB.Enabled = true;
                DescriptionCB.Enabled = true;
                dateTimePicker1.Enabled = true;
                // A refill gets today's server date, not the date of the viewed record.
                dateTimePicker1.Value = ServerTime.Now;
                OkBtn.Visible = true;
                OkBtn.Enabled = true;
                RefillBtn.Visible = false;
                RefillBtn.Enabled = false;
                RemoveSecondaryProviderSelectionFromComboBox();
            }
        }

        /// <summary>
        /// If the selected prescriber is a secondary provider, the list is cleared and rebuilt with
        /// primary providers only. Rebuilding also moves the selection to the patient's primary
        /// provider or the first entry. Expects an item to be selected, since SelectedItem is cast
        /// and read directly.
        /// </summary>
        private void RemoveSecondaryProviderSelectionFromComboBox()
        {
            if ((((Provider)PrescriberCB.SelectedItem).Type == EProviderType.SecondaryProvider))
            {
                PrescriberCB.Items.Clear();
                LoadPrescribers();
            }
        }

        /// <summary>
        /// Asks the user for a printer and prints rx when the user confirms. Returns the print
        /// dialog's result, or None when rx is null or an exception occurs. Exceptions are logged
        /// and reported in a message box, not rethrown.
        /// </summary>
        private DialogResult HandlePrintClick(RxForm rx)
        {
            DialogResult result = DialogResult.None;

            try
            {
                // The preferred printer comes from settings; an empty string falls back to the
                // default printer name that a new PrinterSettings reports.
                string printer = RegFuncs.GetAppSettingsString(RX_SUB_KEY, PRINTER_APP_SETTINGS_STRING, String.Empty);

                if (printer == String.Empty)
                {
                    PrinterSettings ps = new PrinterSettings();
                    printer = ps.PrinterName;
                }

                if (rx != null)
                {
                    PrintDialog pd = new PrintDialog();

                    // Preselects that printer in the dialog. The user may still pick another, and
                    // pd.PrinterSettings carries that choice to the print document.
                    pd.PrinterSettings.PrinterName = printer;
                    result = pd.ShowDialog();

                    // The form gets the patient record even if printing is then cancelled.
                    rx.RxPatRecord = _rec;

                    if (result == DialogResult.OK)
                    {
                        PrintDocument pdoc = new PrintDocument();
                        pdoc.PrinterSettings = pd.PrinterSettings;
                        // The form's PrintPage handler draws the page content.
                        pdoc.PrintPage += rx.PrintPage;
                        pdoc.Print();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable To Print : " + e.Message);
                MessageBox.Show("Error Printing Prescription.");
            }

            return result;
        }

        /// <summary>
        /// Maps a stored form code to the display name that GetPrintData switches on. Matching
        /// ignores case because formName is uppercased. Unknown names, including names that are
        /// already display names, come back unchanged with their original casing, and null comes
        /// back as null. The same code can map differently by region: "AZ01" gives "DAW SIGNATURE,
        /// LEFT" in Canada and "DAW SIGNATURE, LEFT (MULTI STATE)" elsewhere.
        /// </summary>
        public static string GetAlternativeName(string formName)
        {
            //used for mapping deprecated/display names used for prescription forms to names on disk
            if (formName == null)
                return formName;
            // Canada has a shorter code list whose names carry no state suffix; each name must
            // match a label in the Canada switch of GetPrintData.
            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
            {
                switch (formName.ToUpper())
                {
                    case "AZ01":
                        return "DAW SIGNATURE, LEFT";
                    case "MA01":
                        return "INTERCHANGE IS MANDATED";
                    case "MU01":
                        return "DAW SIGNATURE, RIGHT";
                    case "NY01":
                        return "DAW BOX";
                    case "ON01":
                        return "ONTARIO STANDARD";
                    case "QC01":
                        return "QUANTITY CHECKBOXES";
                    case "RX01":
                        return "STANDARD";
                    case "TX01":
                        return "DAW SIGNATURE, RIGHT";
                    default:
                        return formName;
                }
            }
            else
            {
                // Each name returned here must match a case label in the non-Canada switch of
                // GetPrintData, or printing falls back to the base layout.
                switch (formName.ToUpper())
                {
                    case "AL01":
                        return "ALABAMA STATE FORM";
                    case "AZ01":
                        return "DAW SIGNATURE, LEFT (MULTI STATE)";
                    case "BN01":
                        return "STANDARD (BRAND NECESSARY)";
                    case "CA01":
                        return "CALIFORNIA STATE FORM";
                    case "CA02":
                        return "CA FULL SHEET";
                    case "CA03":
                        return "CA HALF SHEET";
                    case "CA04":
                        return "CA STANDARD";
                    case "CALIFORNIA PC":
                        return "CALIFORNIA PC";
                    case "DC01":
                        return "DC STANDARD";
                    case "DE01":
                        return "DELAWARE STATE FORM";
                    case "FL01":
                        return "FL STANDARD";
                    case "GA01":
                        return "GEORGIA STANDARD";
                    case "IN01":
                        return "QUANTITY CHECKBOXES (INDIANA)";
                    case "IN02":
                        return "INDIANA STATE FORM";
                    case "KY01":
                        return "KENTUCKY STANDARD";
                    case "MA01":
                        return "INTERCHANGE IS MANDATED (MASS.)";
                    case "MO01":
                        return "STANDARD (TWO SIGNATURE)";
                    case "MU01":
                        return "DAW SIGNATURE, RIGHT (MULTI STATE)";
                    case "NJ01":
                        return "NEW JERSEY STATE FORM";
                    case "NJ02":
                        return "NJ STATE FORM 2010";
                    case "NJ03":
                        return "NJ STATE FORM 2014";
                    case "NY01":
                        return "DAW BOX (NEW YORK)";
                    case "NY02":
                        return "DAW BOX (NY SHORT)";
                    case "NY03":
                        return "NY STATE FORM (INDIVIDUAL)";
                    case "NY04":
                        return "NY STATE FORM (FULL SHEET)";
                    case "QC01":
                        return "QUANTITY CHECKBOXES (MULTI STATE)";
                    case "RX01":
                        return "STANDARD";
                    case "RX02":
                        return "STANDARD (LONG DATE)";
                    case "SC01":
                        return "DAW SIGNATURE, LEFT (SOUTH CAROLINA)";
                    case "TX01":
                        return "DAW SIGNATURE, RIGHT (TEXAS)";
                    case "TX02":
                        return "TEXAS STATE FORM (NO CHECKBOXES)";
                    case "TX03":
                        return "TEXAS STATE FORM (DPS)";
                    case "VA01":
                        return "VOLUNTARY FORMULARY TEXT (VIRGINIA)";
                    case "VA02":
                        return "BRAND MEDICALLY NECESSARY (VIRGINIA)";
                    case "WA01":
                        return "WA STATE STANDARD";
                    case "WA02":
                        return "WA STATE HALF SHEET";
                    case "WA03":
                        return "WA STATE FULL SHEET";
                    case "WA04":
                        return "WASHINGTON PC";
                    case "WY01":
                        return "WYOMING STATE FORM";
                    default:
                        return formName;
                }
            }
        }

        /// <summary>
        /// Chooses the print-data object for a form from the business region and the form's display
        /// name. formName is trimmed, uppercased and then mapped. For example, " tx01 " becomes
        /// "TX01", which maps to "DAW SIGNATURE, RIGHT (TEXAS)" outside Canada and selects
        /// RxBasePrintData. formName must not be null because Trim is called on it. Several layouts
        /// share a class, and some classes take only the record and not the form.
        /// </summary>
        public static IRxPrintData GetPrintData(string formName, RxRecord rec, RxForm form)
        {
            IRxPrintData pd;
            string name = GetAlternativeName(formName.Trim().ToUpper());

            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
            {
                switch (name)
                {
                    case "DAW SIGNATURE, LEFT":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    case "INTERCHANGE IS MANDATED":
                        pd = new InterchangeIsMandatatedMassPrintData(rec, form);
                        break;
                    case "DAW SIGNATURE, RIGHT":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    case "ONTARIO STANDARD":
                        pd = new OntarioStandard(rec, form);
                        break;
                    case "DAW BOX":
                        pd = new DAWBoxNewYorkPrintData(rec, form);
                        break;
                    case "QUANTITY CHECKBOXES":
                        pd = new QuantityCheckboxesMultiStatePrintData(rec, form);
                        break;
                    case "STANDARD":
                        pd = new RxPrintData(rec);
                        break;
                    case "DAW SIGNATURE":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    // Unknown names fall back to RxBasePrintData and are logged with the name as
                    // it was passed in, so a misspelt setting prints with the base layout instead
                    // of failing.
                    default:
                        pd = new RxBasePrintData(rec, form);
                        Console.WriteLine("Unexpected prescription form name encountered defaulting to standard : " + formName);
                        break;
                }
            }
            else
            {
                switch (name)
                {
                    case "ALABAMA STATE FORM":
                        pd = new AlabamaStateFormPrintData(rec, form);
                        break;
                    case "DAW SIGNATURE, LEFT (MULTI STATE)":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    case "STANDARD (BRAND NECESSARY)":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    case "CALIFORNIA STATE FORM":
                        pd = new CAStatePrintData(rec, form);
                        break;
                    // The full-sheet and half-sheet layouts share one print-data class.
                    case "CA FULL SHEET":
                    case "CA HALF SHEET":
                        pd = new CAFullSheetPrintData(rec, form);
                        break;
                    case "CA STANDARD":
                        pd = new CAStandardPrintData(rec, form);
                        break;
                    case "CALIFORNIA PC":
                        pd = new CAPCPrintData(rec, form);
                        break;
                    case "DC STANDARD":
                        pd = new DC_Standard(rec, form);
                        break;
                    case "DELAWARE STATE FORM":
                        pd = new DelawareStateFormPrintData(rec, form);
                        break;
                    case "FL STANDARD":
                        pd = new FL01PrintData(rec, form);
                        break;
                    case "GEORGIA STANDARD":
                        pd = new GeorgiaStateFormPrintData(rec, form);
                        break;
                    case "QUANTITY CHECKBOXES (INDIANA)":
                        pd = new QuantityCheckboxesIndianaPrintData(rec, form);
                        break;
                    case "INDIANA STATE FORM":
                        pd = new IN02PrintData(rec, form);
                        break;
                    // Both the mapped name and the "KY STANDARD" spelling select the Kentucky
                    // class.
                    case "KENTUCKY STANDARD":
                    case "KY STANDARD":
                        pd = new KentuckyStandardPrintData(rec, form);
                        break;
                    case "INTERCHANGE IS MANDATED (MASS.)":
                        pd = new InterchangeIsMandatatedMassPrintData(rec, form);
                        break;
                    case "STANDARD (TWO SIGNATURE)":
                        pd = new StandardTwoSignature(rec);
                        break;
                    case "DAW SIGNATURE, RIGHT (MULTI STATE)":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    case "NEW JERSEY STATE FORM":
                        pd = new NewJerseyStateFormPrintData(rec);
                        break;
                    case "NJ STATE FORM 2010":
                        pd = new NewJerseyStateForm2010PrintData(rec);
                        break;
                    case "NJ STATE FORM 2014":
                        pd = new NewJerseyStateForm2014PrintData(rec);
                        break;
                    // The non-Canada mapping doesn't produce this name, but it is still reached
                    // when the stored form name already equals it.
                    case "ONTARIO STANDARD":
                        pd = new OntarioStandard(rec, form);
                        break;
                    case "DAW BOX (NEW YORK)":
                        pd = new DAWBoxNewYorkPrintData(rec, form);
                        break;
                    case "DAW BOX (NY SHORT)":
                        pd = new DAWBoxNYShortPrintData(rec, form);
                        break;
                    case "NY STATE FORM (INDIVIDUAL)":
                        pd = new NYStateFormIndividualPrintData(rec, form);
                        break;
                    case "NY STATE FORM (FULL SHEET)":
                        pd = new NYStateFormFullSheetPrintData(rec, form);
                        break;
                    case "QUANTITY CHECKBOXES (MULTI STATE)":
                        pd = new QuantityCheckboxesMultiStatePrintData(rec, form);
                        break;
                    case "STANDARD":
                        pd = new RxPrintData(rec);
                        break;
                    case "STANDARD (LONG DATE)":
                        pd = new StandardLongDate(rec);
                        break;
                    case "DAW SIGNATURE, LEFT (SOUTH CAROLINA)":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    case "DAW SIGNATURE, RIGHT (TEXAS)":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    case "TEXAS STATE FORM (NO CHECKBOXES)":
                        pd = new RxBasePrintData(rec, form);
                        break;
                    case "TEXAS STATE FORM (DPS)":
                        pd = new TXStateFormDPSPrintData(rec, form);
                        break;

                    case "VOLUNTARY FORMULARY TEXT (VIRGINIA)":
                        pd = new VoluntaryFormularyTextPrintData(rec);
                        break;
                    case "BRAND MEDICALLY NECESSARY (VIRGINIA)":
                        pd = new BrandNecessaryVirginiaPrintData(rec);
                        break;
                    case "WA STATE STANDARD":
                        pd = new WAStateStandardPrintData(rec);
                        break;
                    case "WA STATE HALF SHEET":
                        pd = new WAStateHalfSheetPrintData(rec);
                        break;
                    case "WA STATE FULL SHEET":
                        pd = new WAStateFullSheetPrintData(rec);
                        break;
                    case "WASHINGTON PC":
                        pd = new WashingtonStateGenderPrintData(rec, form);
                        break;
                    case "WYOMING STATE FORM":
                        pd = new WyomingStateFormPrintData(rec, form);
                        break;
                    // Same fallback as in the Canada branch.
                    default:
                        pd = new RxBasePrintData(rec, form);
                        Console.WriteLine("Unexpected prescription form name encountered defaulting to standard : " + formName);
                        break;
                }
            }
            return pd;
        }

        /// <summary>
        /// Loads a layout by deserializing "&lt;common path&gt;Templates\Prescriptions\&lt;Canada
        /// or US&gt;\&lt;name&gt;.rx" as an RxForm. Returns null after showing a message when the
        /// file is missing, unreadable or not in the expected format. name is used as given,
        /// without the code-to-name mapping, so it must match the file's name.
        /// </summary>
        public static RxForm GetFormFromName(string name)
        {
            RxForm frm = null;
            string path;
            string commonPath = RegFuncs.GetCommonPath();

            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
            {
                path = commonPath + "Templates\\Prescriptions\\Canada\\";
            }
            else
            {
                path = commonPath + "Templates\\Prescriptions\\US\\";
            }

            try
            {
                using (FileStream fileStream = File.Open(path + name + ".rx", FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(RxForm));
                    using (TextReader txRd = new StreamReader(fileStream))
                    {

                        // Deserialization errors are caught here so a malformed file gets its own
                        // message, and frm stays null.
                        try
                        {
                            frm = (RxForm)xs.Deserialize(txRd);
                            // A default print-data object is attached at once; PrintRx replaces it
                            // with the one chosen by GetPrintData before printing.
                            frm.StrData = new RxGeneratorPrintData();
                            // The tracking event is recorded only after a successful
                            // deserialization.
                            Common.Tracker.Tracker.TrackEvent("Rx.Print.Form", name);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("File was not in Prescription format.", PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.OK);
                        }
                    }
                }
            }
            catch (FileNotFoundException fnfe)
            {
                // FileNotFoundException is handled before the general handler so the message can
                // show the full path that was tried.
                MessageBox.Show("Could not find file: " + path + name + ".rx", PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.OK);
                Console.WriteLine(fnfe.Message);
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not read file.", PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.OK);
                Console.WriteLine(e.Message);
            }

            return frm;
        }

        /// <summary>
        /// Saving comes first, so a print always uses the saved record, and a failed save skips
        /// printing.
        /// </summary>
        private void PrintBtn_Click(object sender, EventArgs e)
        {
            if (SaveRx())
            {
                PrintRx();
            }
        }

        /// <summary>
        /// Requires the patient-print permission; without it the dialog result is set back to None
        /// so the dialog stays open. The form-name setting defaults to "Standard". GetFormFromName
        /// uses that value as the file name, and GetPrintData maps it to "STANDARD" and
        /// RxPrintData.
        /// </summary>
        private void PrintRx()
        {
            if (Password.CheckRights(EPermission.PatientRxPrint, 0))
            {
                string formName = RegFuncs.GetAppSettingsString(RX_SUB_KEY, "CurrentForm", "Standard");
                var form = GetFormFromName(formName);
                if (form != null)
                {
                    var data = GetPrintData(formName, _rec, form);
                    if (data != null)
                    {
                        form.StrData = data;
                        // The print dialog's result becomes the dialog's result, so confirming the
                        // printer yields OK for the caller.
                        DialogResult = HandlePrintClick(form);
                    }
                    else
                    {
                        MessageBox.Show("Error reading the PrintData for " + formName,
                            PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Console.WriteLine("Error reading the PrintData for " + formName);
                        return;
                    }

                }

                // Any result other than OK from the print step, such as Cancel, or None after an
                // error, clears the OK that SaveRx set before Close.
                if (this.DialogResult != DialogResult.OK)
                {
                    this.DialogResult = DialogResult.None;
                }

                Close();
            }
            else
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Returns the refill count typed by the user: "" gives 0 and "3" gives 3. Text that
        /// int.Parse rejects, such as a value above int.MaxValue, is logged and also gives 0.
        /// </summary>
        private int GetRefillsInt()
        {
            var refills = 0;
            try
            {
                if (RefillsTB.Text.Length > 0)
                    refills = int.Parse(RefillsTB.Text);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return refills;
        }

        /// <summary>
        /// Checks, in this order, that a provider is chosen, that it is active and that the patient
        /// isn't archived; only the first failure is shown. The result is also stored inverted in
        /// _hasError so FormClosing can keep the dialog open.
        /// </summary>
        private bool IsValidForSave(int patientId, Provider provider)
        {
            // The patient is loaded before any check runs, even when the provider check fails
            // first.
            Patient patient = new Patient(patientId);

            bool result = true;

            //Validate that the provider is not null
            if (provider == null)
            {
                MessageBox.Show("A valid provider must be chosen", "Pelnero Dental Solutions", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }
            //Validate that the provider is not inactive
            else if (provider.Inactive)
            {
                MessageBox.Show("A prescription cannot be created for an inactive provider", "Pelnero Dental Solutions", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }
            //Validate that the patient isn't archived
            else if (patient.Status == EPatientStatus.Archived)
            {
                MessageBox.Show("A prescription cannot be created for an archived patient", "Pelnero Dental Solutions", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }

            _hasError = !result;
            return result;
        }

        /// <summary>
        /// Saves according to _dlgType and returns false, after showing a message, when saving
        /// fails or throws. The dialog result is set to OK first. On a modal form that ends the
        /// dialog after the click handler returns, and FormClosing cancels the close when _hasError
        /// is set.
        /// </summary>
        private bool SaveRx()
        {
            bool result = true;
            _hasError = false;
            this.DialogResult = DialogResult.OK;

            try
            {
                bool success = false;
                //Add new standard prescription
                if (_dlgType == DlgType.EditRx || _dlgType == DlgType.NewRx)
                {
                    // EditRx updates the record passed in, while NewRx inserts a new one; both are
                    // stored as templates.
                    RxRecord rx = _dlgType == DlgType.EditRx ? _rec : new RxRecord();
                    rx.DrugName = DrugNameTB.Text;
                    rx.Description = DescriptionCB.Text;
                    rx.Dispense = DispTB.Text;
                    rx.Refills = GetRefillsInt();
                    rx.Sig = SigTB.Text;
                    rx.DispenseAsWritten = DAWRB.Checked;
                    rx.Note = NotesTB.Text;
                    rx.IsStandard = true;
                    // CreatedDate is reset to the current server time on edits as well as inserts.
                    // RxDate takes the value of the date picker, which is hidden in these modes.
                    rx.CreatedDate = ServerTime.Now;
                    rx.IsTemplate = true;
                    rx.RxDate = dateTimePicker1.Value;
                    success = _dlgType == DlgType.EditRx ? rx.Update() : rx.Insert();
                }
                //Add new patient prescription from standard Rx
                else if (_dlgType == DlgType.NewPatRx || _dlgType == DlgType.EditPatRx)
                {
                    // Patient prescriptions are validated and always inserted as a new row, in
                    // EditPatRx (a refill) as well as NewPatRx.
                    success = SaveRecordIfValidForSaveAndReturnResult();
                }
                else if (_dlgType == DlgType.ViewPatRx)
                {
                    // Viewing saves nothing and counts as success, so Print in this mode goes
                    // straight to printing.
                    success = true;
                }
                // This branch reports a false result from the insert or update; exceptions are
                // reported by the catch below.
                if (!success)
                {
                    MessageBox.Show("There was a problem saving this prescription.",
                        PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    result = false;
                    _hasError = true;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the record or provider code are shown with their message and
                // treated like a failed save.
                MessageBox.Show("Exception: " + e.Message, PELNERO_DENTAL_SYSTEMS,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                result = false;
                _hasError = true;
            }

            return result;
        }

        /// <summary>
        /// Makes sure the prescriber is a primary provider, validates, builds a new patient record
        /// from the controls and inserts it. When the description selection is a template RxRecord,
        /// its RxGUID is passed to Insert; otherwise an empty string is passed.
        /// </summary>
        private bool SaveRecordIfValidForSaveAndReturnResult()
        {
            var result = false;
            RemoveSecondaryProviderSelectionFromComboBox();
            Provider prov = (Provider)PrescriberCB.SelectedItem;
            if (IsValidForSave(_patId, prov))
            {
                RxRecord rx = new RxRecord
                {
                    RxDate = dateTimePicker1.Value,
                    DrugName = DrugNameTB.Text,
                    Description = DescriptionCB.Text,
                    Dispense = DispTB.Text,
                    Refills = GetRefillsInt(),
                    Sig = SigTB.Text,
                    DispenseAsWritten = DAWRB.Checked,
                    Note = NotesTB.Text,
                    IsStandard = true,
                    IsTemplate = false,
                    ProviderId = prov.ProviderId,
                    PatientId = _patId
                };
                result = rx.Insert(DescriptionCB.SelectedItem is RxRecord ? ((RxRecord)DescriptionCB.SelectedItem).RxGUID : string.Empty);
                // _rec now refers to the new record, which PrintRx passes to GetPrintData and
                // HandlePrintClick.
                _rec = rx;
            }
            return result;
        }

        /// <summary>
        /// Requires a description and a drug name before saving. After a successful save the dialog
        /// closes with the OK result that SaveRx set.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            if (!IsDialogDataValid())
                return;

            if (SaveRx())
            {
                this.Close();
            }
            else if (this._dlgType == DlgType.ViewPatRx)
            {
                // In view mode a failed save, which can only come from an exception, still sets
                // the result to OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Whitespace-only text counts as empty. When a field is empty, FocusEmptyField moves focus
        /// to the description if it is empty, otherwise to the drug name.
        /// </summary>
        private Boolean IsDialogDataValid()
        {
            var result = true;
            if (string.IsNullOrWhiteSpace(DescriptionCB.Text) || string.IsNullOrWhiteSpace(DrugNameTB.Text))
            {
                MessageBox.Show("Drug Name and Description fields must be populated.");
                result = false;
                FocusEmptyField();
            }

            return result;
        }

        private void FocusEmptyField()
        {
            if (string.IsNullOrWhiteSpace(DescriptionCB.Text))
                DescriptionCB.Focus();
            else
                DrugNameTB.Focus();
        }

        /// <summary>
        /// Lets control characters such as Backspace through and blocks every other non-digit key;
        /// the designer wires it to RefillsTB.
        /// </summary>
        private void KeyPressNumericCheck(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                //only allow numeric
                e.Handled = true;
            }
        }

        /// <summary>
        /// Turns a viewed prescription into an editable copy when the user has the add permission.
        /// Saving afterwards inserts a new patient record and leaves the viewed one unchanged,
        /// because the mode is now EditPatRx.
        /// </summary>
        private void RefillBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(EPermission.PatientRxAdd, 0))
            {
                _dlgType = DlgType.EditPatRx;
                this.Text = "New Patient Prescription";
                DisableFields();
            }
        }

        /// <summary>
        /// Fills the fields from the template the user picked, except while PopulateFields() is
        /// loading a stored record.
        /// </summary>
        private void DescriptionCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._loading)
                PopulateFields((RxRecord)this.DescriptionCB.SelectedItem);
        }

        /// <summary>
        /// PrescriberCB becomes a DropDownList, so the prescriber can only be picked from the list.
        /// The combos are loaded before any populate call so the selection matching there works.
        /// NewPatRx and EditPatRx keep the designer title, and their controls are set by the
        /// designer or by DisableFields from PopulateFields.
        /// </summary>
        private void PatPrescription_Load(object sender, EventArgs e)
        {
            PrescriberCB.DropDownStyle = ComboBoxStyle.DropDownList;
            LoadCombos();
            switch (_dlgType)
            {
                case DlgType.EditRx:
                    this.Text = "Edit Standard Prescription";
                    DisableFields();
                    break;
                case DlgType.NewRx:
                    this.Text = "New Standard Prescription";
                    DisableFields();
                    break;
                case DlgType.ViewPatRx:
                    this.Text = "View Patient Prescription";
                    DisableFields();
                    break;
                default:
                    break;
            }
            // EditRx fills the controls from the passed record directly. Other modes reload from
            // storage only when _rec is an existing record with a nonzero RxId, so a new
            // prescription starts with empty fields.
            if (_dlgType == DlgType.EditRx)
                PopulateFields(_rec);
            else
            if (_rec != null && _rec.RxId != 0)
                PopulateFields();
        }

        /// <summary>
        /// Cancel closes the dialog because CancelBtn sets the result to Cancel; only an OK close
        /// after a failed save is blocked.
        /// </summary>
        private void PatPrescription_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Only allow them to exit if there isn't an error.
            if (_hasError && this.DialogResult == DialogResult.OK)
                e.Cancel = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when disposing is true, then lets the base
            // form release its own resources.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DateLbl = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.DescriptionCB = new System.Windows.Forms.ComboBox();
            this.DAWRB = new System.Windows.Forms.RadioButton();
            this.DrugNameTB = new System.Windows.Forms.TextBox();
            this.DecriptionLbl = new System.Windows.Forms.Label();
            this.DrugNameLbl = new System.Windows.Forms.Label();
            this.DispLbl = new System.Windows.Forms.Label();
            this.RefillsLbl = new System.Windows.Forms.Label();
            this.DispTB = new System.Windows.Forms.TextBox();
            this.RefillsTB = new System.Windows.Forms.TextBox();
            this.GenericRB = new System.Windows.Forms.RadioButton();
            this.PrescriberLbl = new System.Windows.Forms.Label();
            this.PrescriberCB = new System.Windows.Forms.ComboBox();
            this.PrintBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.RefillBtn = new System.Windows.Forms.Button();
            this.NotesTB = new Controls.Core.Text.RichTextEditor();
            this.SigTB = new Controls.Core.Text.RichTextEditor();
            this.PrescriberToolTip = new System.Windows.Forms.ToolTip();
            this.SuspendLayout();
            // 
            // DateLbl
            // 
            this.DateLbl.AutoSize = true;
            this.DateLbl.Location = new System.Drawing.Point(12, 9);
            this.DateLbl.Name = "DateLbl";
            this.DateLbl.Size = new System.Drawing.Size(33, 13);
            this.DateLbl.TabIndex = 0;
            this.DateLbl.Text = "D&ate:";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(51, 3);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(104, 20);
            this.dateTimePicker1.TabIndex = 1;
            // 
            // DescriptionCB
            // 
            this.DescriptionCB.FormattingEnabled = true;
            this.DescriptionCB.Location = new System.Drawing.Point(15, 49);
            this.DescriptionCB.MaxLength = 50;
            this.DescriptionCB.Name = "DescriptionCB";
            this.DescriptionCB.Size = new System.Drawing.Size(315, 21);
            this.DescriptionCB.Sorted = true;
            this.DescriptionCB.TabIndex = 3;
            this.DescriptionCB.SelectedIndexChanged += new System.EventHandler(this.DescriptionCB_SelectedIndexChanged);
            // 
            // DAWRB
            // 
            this.DAWRB.AutoSize = true;
            this.DAWRB.Location = new System.Drawing.Point(142, 209);
            this.DAWRB.Name = "DAWRB";
            this.DAWRB.Size = new System.Drawing.Size(121, 17);
            this.DAWRB.TabIndex = 13;
            this.DAWRB.Text = "Dispense As &Written";
            this.DAWRB.UseVisualStyleBackColor = true;
            // 
            // DrugNameTB
            // 
            this.DrugNameTB.Location = new System.Drawing.Point(15, 97);
            this.DrugNameTB.MaxLength = 50;
            this.DrugNameTB.Name = "DrugNameTB";
            this.DrugNameTB.Size = new System.Drawing.Size(315, 20);
            this.DrugNameTB.TabIndex = 5;
            // 
            // DecriptionLbl
            // 
            this.DecriptionLbl.AutoSize = true;
            this.DecriptionLbl.Location = new System.Drawing.Point(12, 32);
            this.DecriptionLbl.Name = "DecriptionLbl";
            this.DecriptionLbl.Size = new System.Drawing.Size(60, 13);
            this.DecriptionLbl.TabIndex = 2;
            this.DecriptionLbl.Text = "D&escription";
            // 
            // DrugNameLbl
            // 
            this.DrugNameLbl.AutoSize = true;
            this.DrugNameLbl.Location = new System.Drawing.Point(12, 80);
            this.DrugNameLbl.Name = "DrugNameLbl";
            this.DrugNameLbl.Size = new System.Drawing.Size(61, 13);
            this.DrugNameLbl.TabIndex = 4;
            this.DrugNameLbl.Text = "Drug &Name";
            // 
            // DispLbl
            // 
            this.DispLbl.AutoSize = true;
            this.DispLbl.Location = new System.Drawing.Point(33, 209);
            this.DispLbl.Name = "DispLbl";
            this.DispLbl.Size = new System.Drawing.Size(31, 13);
            this.DispLbl.TabIndex = 9;
            this.DispLbl.Text = "&Disp:";
            this.DispLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RefillsLbl
            // 
            this.RefillsLbl.AutoSize = true;
            this.RefillsLbl.Location = new System.Drawing.Point(26, 233);
            this.RefillsLbl.Name = "RefillsLbl";
            this.RefillsLbl.Size = new System.Drawing.Size(38, 13);
            this.RefillsLbl.TabIndex = 11;
            this.RefillsLbl.Text = "&Refills:";
            this.RefillsLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DispTB
            // 
            this.DispTB.Location = new System.Drawing.Point(61, 206);
            this.DispTB.MaxLength = 49;
            this.DispTB.Name = "DispTB";
            this.DispTB.Size = new System.Drawing.Size(45, 20);
            this.DispTB.TabIndex = 10;
            // 
            // RefillsTB
            // 
            this.RefillsTB.Location = new System.Drawing.Point(61, 230);
            this.RefillsTB.Name = "RefillsTB";
            this.RefillsTB.Size = new System.Drawing.Size(45, 20);
            this.RefillsTB.TabIndex = 12;
            this.RefillsTB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressNumericCheck);
            // 
            // GenericRB
            // 
            this.GenericRB.AutoSize = true;
            this.GenericRB.Checked = true;
            this.GenericRB.Location = new System.Drawing.Point(142, 229);
            this.GenericRB.Name = "GenericRB";
            this.GenericRB.Size = new System.Drawing.Size(167, 17);
            this.GenericRB.TabIndex = 14;
            this.GenericRB.TabStop = true;
            this.GenericRB.Text = "&Generic Substitution Permitted";
            this.GenericRB.UseVisualStyleBackColor = true;
            // 
            // PrescriberLbl
            // 
            this.PrescriberLbl.AutoSize = true;
            this.PrescriberLbl.Location = new System.Drawing.Point(12, 346);
            this.PrescriberLbl.Name = "PrescriberLbl";
            this.PrescriberLbl.Size = new System.Drawing.Size(57, 13);
            this.PrescriberLbl.TabIndex = 18;
            this.PrescriberLbl.Text = "Prescri&ber:";
            this.PrescriberToolTip.SetToolTip(this.PrescriberLbl, "Must be Primary provider");
            // 
            // PrescriberCB
            // 
            this.PrescriberCB.FormattingEnabled = true;
            this.PrescriberCB.Location = new System.Drawing.Point(15, 364);
            this.PrescriberCB.Name = "PrescriberCB";
            this.PrescriberCB.Size = new System.Drawing.Size(315, 21);
            this.PrescriberCB.Sorted = true;
            this.PrescriberCB.TabIndex = 19;
            // 
            // PrintBtn
            // 
            this.PrintBtn.Location = new System.Drawing.Point(15, 391);
            this.PrintBtn.Name = "PrintBtn";
            this.PrintBtn.Size = new System.Drawing.Size(75, 23);
            this.PrintBtn.TabIndex = 20;
            this.PrintBtn.Text = "&Print";
            this.PrintBtn.UseVisualStyleBackColor = true;
            this.PrintBtn.Click += new System.EventHandler(this.PrintBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(174, 391);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 21;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(255, 391);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 22;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // RefillBtn
            // 
            this.RefillBtn.Enabled = false;
            this.RefillBtn.Location = new System.Drawing.Point(93, 391);
            this.RefillBtn.Name = "RefillBtn";
            this.RefillBtn.Size = new System.Drawing.Size(75, 23);
            this.RefillBtn.TabIndex = 23;
            this.RefillBtn.Text = "Re&fill";
            this.RefillBtn.UseVisualStyleBackColor = true;
            this.RefillBtn.Visible = false;
            this.RefillBtn.Click += new System.EventHandler(this.RefillBtn_Click);
            // 
            // NotesTB
            // 
            this.NotesTB.LabelText = "N&otes:";
            this.NotesTB.Location = new System.Drawing.Point(12, 252);
            this.NotesTB.MaxLength = 499;
            this.NotesTB.Name = "NotesTB";
            this.NotesTB.Size = new System.Drawing.Size(318, 94);
            this.NotesTB.TabIndex = 25;
            // 
            // SigTB
            // 
            this.SigTB.LabelText = "&Sig:";
            this.SigTB.Location = new System.Drawing.Point(12, 123);
            this.SigTB.MaxLength = 149;
            this.SigTB.Name = "SigTB";
            this.SigTB.Size = new System.Drawing.Size(318, 80);
            this.SigTB.SpellCheckingEnabled = false;
            this.SigTB.TabIndex = 24;
            // 
            // PatPrescription
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(339, 422);
            this.Controls.Add(this.NotesTB);
            this.Controls.Add(this.SigTB);
            this.Controls.Add(this.RefillBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.PrintBtn);
            this.Controls.Add(this.PrescriberLbl);
            this.Controls.Add(this.PrescriberCB);
            this.Controls.Add(this.GenericRB);
            this.Controls.Add(this.RefillsTB);
            this.Controls.Add(this.DispTB);
            this.Controls.Add(this.RefillsLbl);
            this.Controls.Add(this.DispLbl);
            this.Controls.Add(this.DrugNameLbl);
            this.Controls.Add(this.DecriptionLbl);
            this.Controls.Add(this.DrugNameTB);
            this.Controls.Add(this.DAWRB);
            this.Controls.Add(this.DescriptionCB);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.DateLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatPrescription";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "New Patient Prescription";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PatPrescription_FormClosing);
            this.Load += new System.EventHandler(this.PatPrescription_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
