/*
 * Runs a six-page registration wizard. It reads the install path and any stored eClaims and
 * QuickBill user IDs, collects customer and practice details, and asks a registration web service
 * whether the practice already exists. It then gathers providers and payment details, submits
 * them, and writes the returned logins into INI files. UpdatePanel is the only page switcher:
 * btnNext_Click and btnBack_Click move by adding to or subtracting from the numeric PageNum in
 * currentPage, and UpdatePanel can jump ahead on its own from Verification. The practice object is
 * built by PopulatePracticeInfo, replaced by the service's answer at Verification, and completed
 * by PopulateDataToSend before Finish submits it. Load must run first, because it sets
 * PelneroInstall and dPath, which the ID suffix and every INI path depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;

using Rallato.Persist;
using Rallato.PORep.Practice;
using IWshRuntimeLibrary;

using eServicesRegistrationWizard.AutoReg;
using System.Configuration;

namespace eServicesRegistrationWizard {
    public partial class RegistrationWizard : Form {
        /// <summary>
        /// Navigation does arithmetic on these values, so their order is part of the page flow:
        /// Verification is 3, Providers 4, PaymentMethod 5 and Finish 6. The digits in the panel
        /// names do not match these values; for example, panel5Verification is shown for
        /// PageNum.Verification, which is 3.
        /// </summary>
        public enum PageNum { WelcomeScreen = 1, PracticeInfo, Verification, Providers, PaymentMethod, Finish };
        /// <summary>
        /// PopulateDataToSend and the card handlers cast cbCCType.SelectedIndex to this enum, so
        /// the member order must match the combo box item order (Visa, MasterCard, American
        /// Express, Discover). ToString gives the member name, so the service receives
        /// "AmericanExpress" without a space.
        /// </summary>
        public enum CCType { Visa, MasterCard, AmericanExpress, Discover }

        private const int MAXPANEL = 6;
        private const int MINPANEL = 1;

        /// <summary>
        /// This is the amount EncryptPass adds to or subtracts from each character code before a
        /// password is written to an INI file.
        /// </summary>
        private const int ENCRYPTSHIFT = 73;

        /// <summary>
        /// This flag picks the 'D' or 'E' suffix on the full customer ID and which page the
        /// additional-info link opens. It starts true and is only cleared when Load finds the
        /// second registry product key instead.
        /// </summary>
        private bool PelneroInstall = true;

        /// <summary>
        /// This holds the last value built by SetFullCustomerID: the padded customer number, the
        /// state code and the install suffix.
        /// </summary>
        private string fullCustomerID = "";
        /// <summary>
        /// This holds the EXEPATH registry value read in Load. The "EClaims" and "QuickBill" folder
        /// names are appended directly with no separator. If no key was found it stays empty or
        /// becomes null, and C# concatenation treats null as empty, so the folders then resolve
        /// relative to the working directory.
        /// </summary>
        private string dPath = "";

        /// <summary>
        /// This is the page UpdatePanel last showed. The Back and Next handlers offset it to choose
        /// the next page.
        /// </summary>
        private PageNum currentPage;
        private Dialup Dialer;
        /// <summary>
        /// This holds the provider records loaded for the grid, and PopulateDataToSend matches
        /// checked grid rows back to them. The separate providers array below is what gets sent to
        /// the service.
        /// </summary>
        private EntityCollection<ProviderRecord> Providers;

        /// <summary>
        /// The web service proxy, the practice being registered and a result holder.
        /// WebServiceInitalize creates all three fresh each time Verification is reached.
        /// </summary>
        private AutoRegControllerService myReg;
        private Practice practice;
        private Provider[] providers;
        private Registered register;

        /// <summary>
        /// The dial-up helper is created up front, so the HangUp calls on close and at Finish
        /// always have an instance to call.
        /// </summary>
        public RegistrationWizard() {
            InitializeComponent();
            this.Dialer = new Dialup();
        }

        /// <summary>
        /// Next on the welcome page needs a non-empty name, a customer ID of at least 4 characters,
        /// and at least one product box that is both checked and enabled. A box disabled because an
        /// ID already exists does not count.
        /// </summary>
        private bool IsWelcomeFormComplete() {
            try {
                if (this.txtName.Text != "" &&
                    this.txtCustomerID.Text.Length >= 4) {
                    // For example, if a stored eClaims ID disabled cbeClaims and the user unchecks
                    // QuickBill, neither side is true and Next stays disabled.
                    if ((this.cbeClaims.Checked && this.cbeClaims.Enabled) || (this.cbQuickBill.Checked && this.cbQuickBill.Enabled)) {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception) { throw; }
        }


        /// <summary>
        /// Fills the practice text boxes from the local practice record. It runs every time the
        /// PracticeInfo page is shown, including after Back, so any edits typed earlier on that
        /// page are overwritten.
        /// </summary>
        private void GetPelneroPracticeData() {
            try {
                Rallato.Shared.Legacy.LegacyFuncs.InitRallato32ForAutoLaunch();
                PracticeRecord practiceRecord = new PracticeRecord();

                this.txtPracticeName.Text = practiceRecord.Title;
                this.txtAddress1.Text = practiceRecord.Street;
                this.txtAddress2.Text = practiceRecord.Street2;
                this.txtCity.Text = practiceRecord.City;
                this.txtState.Text = practiceRecord.State;
                this.txtZipCode.Text = practiceRecord.Zip;
                this.txtPhone.Text = practiceRecord.Phone;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Copies the welcome and practice fields into the practice object. The product flags are
        /// also stored in m_registerEtrans and m_registerQB, because the Verification step replaces
        /// practice with the service's object and PopulateDataToSend needs to restore them.
        /// </summary>
        private void PopulatePracticeInfo() {
            try {
                // The full ID is the padded customer number, then the state text, then the install
                // suffix. See SetFullCustomerID.
                this.practice.user_Id_Nbr = this.SetFullCustomerID();
                this.practice.QB_Customer_Nbr = this.txtCustomerID.Text;
                this.practice.practice_Name = this.txtPracticeName.Text;
                this.practice.address_1 = this.txtAddress1.Text;
                this.practice.address_2 = this.txtAddress2.Text;
                this.practice.city_Name = this.txtCity.Text;
                this.practice.state_CD = this.txtState.Text;
                this.practice.postal_CD = this.txtZipCode.Text;
                this.practice.telephone_nbr = this.txtPhone.Text;
                this.practice.customerEmailAddress = this.txtEmail.Text;
                // A product is registered only when its box is both checked and enabled. A stored
                // ID that disabled the box therefore excludes that product even while it shows
                // checked.
                this.practice.registerEtrans = this.cbeClaims.Checked && this.cbeClaims.Enabled;
                this.practice.registerQB = this.cbQuickBill.Checked && this.cbQuickBill.Enabled;
                this.m_registerEtrans = this.cbeClaims.Checked && this.cbeClaims.Enabled;
                this.m_registerQB = this.cbQuickBill.Checked && this.cbQuickBill.Enabled;
            }
            catch (Exception) { throw; }
        }

        private bool IsPracticeInfoComplete() {
            try {
                if (this.txtPracticeName.Text != "" && this.txtAddress1.Text != "" && this.txtCity.Text != "" &&
                    this.txtState.Text != "" && this.txtZipCode.Text != "" && this.txtPhone.Text != "") {
                    return true;
                }
                return false;
            }
            catch (Exception) { throw; }

        }

        /// <summary>
        /// Creates a new proxy and an empty practice each time, so a second pass through
        /// Verification starts from scratch. The Registered created here is not the one the Finish
        /// step reads; that step declares its own local variable.
        /// </summary>
        private void WebServiceInitalize() {
            this.register = new Registered();
            this.myReg = new AutoRegControllerService();
            this.practice = new Practice();
        }

        /// <summary>
        /// Shows the identity fields from the service's practice object, so the user confirms the
        /// server's data rather than what they typed. A null field shows as blank.
        /// </summary>
        private void SetVerificationPanelData() {
            this.lblServerPracticeName.Text = (practice.practice_Name != null) ? practice.practice_Name.Trim() : "";
            // Substring(0, 6) keeps only the zero-padded customer number part of the returned ID.
            // An ID shorter than 6 characters throws here, and UpdatePanel's catch reports it.
            this.lblServerCustomerID.Text = (practice.user_Id_Nbr != null) ? practice.user_Id_Nbr.Trim().Substring(0, 6) : "";
            this.lblServerPhone.Text = (practice.telephone_nbr != null) ? practice.telephone_nbr.Trim() : "";
            this.lblServerZip.Text = (practice.postal_CD != null) ? practice.postal_CD.Trim() : "";
        }

        /// <summary>
        /// Rebuilds the provider grid each time the Providers page is shown. Columns are cleared,
        /// the data table is bound, and then a checkbox column is inserted at index 0, so Cells[0]
        /// is always the selection box and the data columns follow it.
        /// </summary>
        private void PopulateProviders() {
            try {
                Providers = EntityCollection<ProviderRecord>.LoadAll();
                dgProviders.Columns.Clear();

                // The true value is set to 1 here and to true after binding. The rows are started
                // at 1, and Convert.ToBoolean reads both 1 and true as checked.
                DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
                checkBoxColumn.HeaderText = "";
                checkBoxColumn.FalseValue = 0;
                checkBoxColumn.TrueValue = 1;

                DataTable table = new DataTable("Providers");
                DataColumn column = new DataColumn();
                table.Columns.Add(new DataColumn("ProviderName", System.Type.GetType("System.String")));
                table.Columns.Add(new DataColumn("TINSSN", System.Type.GetType("System.String")));
                table.Columns.Add(new DataColumn("Prov_ID", System.Type.GetType("System.String")));
                table.Columns.Add(new DataColumn("NPI_Number", System.Type.GetType("System.String")));
                table.Columns.Add(new DataColumn("Address", System.Type.GetType("System.String")));
                table.Columns.Add(new DataColumn("City", System.Type.GetType("System.String")));
                table.Columns.Add(new DataColumn("State", System.Type.GetType("System.String")));
                table.Columns.Add(new DataColumn("Zip", System.Type.GetType("System.String")));

                // Only active providers with Class 0 and at least one non-empty tax ID (AdaId or
                // SSN) get a row. The page's note about providers without TIN or SSN reflects this
                // filter.
                foreach (ProviderRecord pr in Providers) {
                    if (pr.Inactive == false && pr.Class == 0) {
                        if (pr.AdaId != "" || pr.SSN != "") {
                            DataRow row = table.NewRow();
                            row["ProviderName"] = pr.Last + ", " + pr.First + " " + pr.Initial;
                            // AdaId wins when both are set. For example, with AdaId "" and SSN
                            // "123", the TINSSN column shows "123". PopulateDataToSend matches
                            // against either value.
                            row["TINSSN"] = pr.AdaId == "" ? pr.SSN : pr.AdaId;
                            row["Prov_ID"] = pr.ProviderNumber;
                            row["NPI_Number"] = pr.NationalInsurancePlanId;
                            row["Address"] = pr.Street + " " + pr.Street2;
                            row["City"] = pr.City;
                            row["State"] = pr.State;
                            row["Zip"] = pr.Zip;
                            table.Rows.Add(row);
                        }
                    }
                }
                // Binding creates one grid column per table column. Programmatic sort mode turns
                // off the built-in click sorting, which keeps header clicks free for the
                // select-all toggle.
                dgProviders.DataSource = table;
                foreach (DataGridViewColumn col in dgProviders.Columns) {
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    col.SortMode = DataGridViewColumnSortMode.Programmatic;
                }

                checkBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                checkBoxColumn.TrueValue = true;
                // Insert the check box column.
                dgProviders.Columns.Insert(0, checkBoxColumn);

                // Every listed provider starts selected. The header toggle and the cell-click
                // handler change this later.
                foreach (DataGridViewRow row in dgProviders.Rows) {
                    row.Cells[0].Value = 1;
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Completes the practice object and builds the providers array right before submission.
        /// The product flags come from the m_ copies, because practice may now be the object
        /// returned by the service.
        /// </summary>
        private void PopulateDataToSend() {
            this.practice.registerEtrans = this.m_registerEtrans;
            this.practice.registerQB = this.m_registerQB;

            // This replaces the 9th character of the ID with the install suffix and keeps the
            // first 8 characters. For a 6-digit number plus a 2-letter state, that is exactly the
            // suffix position. The ID must be at least 8 characters long or Substring throws.
            if (PelneroInstall) {
                practice.user_Id_Nbr = practice.user_Id_Nbr.Substring(0, 8) + 'D';
            }
            else {
                practice.user_Id_Nbr = practice.user_Id_Nbr.Substring(0, 8) + 'E';
            }

            try {
                if (this.rbtnChecking.Checked) {
                    this.practice.bank_Account_Nbr = this.txtCheckingAccount.Text;
                    this.practice.bank_Routing_Nbr = this.txtCheckingRoute.Text;
                    this.practice.checking_Account_Name = this.txtCheckingName.Text;
                    this.practice.method_Payment_CM = "CHECK";
                    this.practice.existingBilling = false;
                }
                else if (this.rbtnCreditCard.Checked) {
                    // The cast depends on the combo order matching CCType. A SelectedIndex of -1
                    // would give the text "-1" here, but IsCCFormComplete keeps Next disabled in
                    // that case.
                    this.practice.credit_Card_Type = ((CCType)this.cbCCType.SelectedIndex).ToString();
                    this.practice.credit_Card_Nbr = this.txtCCNumber.Text;
                    this.practice.card_Exp_Date = this.txtCCExp.Text;
                    this.practice.card_Holder_Name = this.txtCCHolderName.Text;
                    this.practice.method_Payment_CM = "CRDCARD";
                    this.practice.existingBilling = false;
                }
                else {
                    // When neither new-payment radio button is checked, the existing eServices
                    // billing radio is the one selected. No card or bank fields are sent in that
                    // case.
                    this.practice.existingBilling = true;
                }
                // A provider is added when its row is checked, its Prov_ID text equals the
                // record's ProviderNumber, and its TINSSN equals the record's AdaId or SSN. The
                // Contains check stops a record from being added twice when several rows match it.
                // If the Providers page was never shown the grid has no rows and an empty array is
                // sent.
                List<ProviderRecord> pTemp = new List<ProviderRecord>();
                foreach (DataGridViewRow row in dgProviders.Rows) {
                    foreach (ProviderRecord p in Providers) {
                        // ProviderNumber is turned into a string with "" + so it compares as text
                        // with the grid cell.
                        if (Convert.ToBoolean(row.Cells[0].Value) && !pTemp.Contains(p) && row.Cells["Prov_ID"].Value.ToString() == ("" + p.ProviderNumber)) {
                            if (row.Cells["TINSSN"].Value.ToString() == p.AdaId || row.Cells["TINSSN"].Value.ToString() == p.SSN) {
                                pTemp.Add(p);
                            }
                        }
                    }
                }
                // The array is sized from the matched list and filled in the same order, so index
                // i always lines up with the i-th matched record.
                Provider[] pProviders = new Provider[pTemp.Count];
                {
                    int i = 0;
                    foreach (ProviderRecord pr in pTemp) {
                        pProviders[i] = new Provider();
                        pProviders[i].tax_ID_Nbr = (pr.AdaId == "") ? pr.SSN : pr.AdaId;
                        pProviders[i].site_ID_Nbr = pr.ProviderId;
                        pProviders[i].address_1 = pr.Street;
                        pProviders[i].address_2 = pr.Street2;
                        pProviders[i].city_Name = pr.City;
                        pProviders[i].state_CD = pr.State;
                        pProviders[i].postal_CD = pr.Zip;
                        pProviders[i].country_CD = pr.Country;
                        pProviders[i].first_Name = pr.First;
                        pProviders[i].middle_Name = pr.Initial;
                        pProviders[i].last_Org_Name = pr.Last;
                        pProviders[i].full_Name = pr.Last + ", " + pr.First + " " + pr.Initial;
                        pProviders[i].telephone_Nbr = pr.Phone;
                        pProviders[i].NPI_Nbr = pr.NationalInsurancePlanId;
                        // The grid lists only active providers, but the flag is still mapped: "A"
                        // when active, empty otherwise.
                        pProviders[i].provider_Status = pr.Inactive ? "" : "A";
                        ++i;
                    }
                    providers = pProviders;
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// The card form is complete when a type is selected, the number length exactly equals
        /// MaxLength (15 for American Express, 16 for the others), the expiry has 5 characters, a
        /// holder name is entered and the terms are accepted.
        /// </summary>
        private bool IsCCFormComplete() {
            try {
                // For example, a 15-digit Visa number fails here because MaxLength is 16 for Visa.
                if (this.cbCCType.SelectedIndex > -1 && this.txtCCNumber.Text.Length == this.txtCCNumber.MaxLength &&
                    this.txtCCExp.Text.Length == 5 && this.txtCCHolderName.Text != "" && this.rbtnAccept.Checked) {
                    return true;
                }
                else {
                    return false;
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// The routing number must be exactly MaxLength (9) digits long. The account number and
        /// name only need to be non-empty. Accepting the terms is required here too.
        /// </summary>
        private bool IsCheckingFormComplete() {
            try {
                if (this.txtCheckingName.Text != "" &&
                    this.txtCheckingRoute.Text != "" && this.txtCheckingRoute.Text.Length == this.txtCheckingRoute.MaxLength &&
                    this.txtCheckingAccount.Text != "" && this.rbtnAccept.Checked) {
                    return true;
                }
                else {
                    return false;
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Hides all six panels and then sets up the requested page: its panel, button captions,
        /// button states and headings. Any exception thrown by a page step, including ones rethrown
        /// by the helpers, is caught at the end and shown as a message box. The panels stay hidden
        /// if that happens.
        /// </summary>
        private void UpdatePanel(PageNum page) {
            try {
                // This is set before the switch, so a nested UpdatePanel call from the
                // Verification case leaves currentPage at the page it jumped to.
                currentPage = page;
                panel1Welcome.Visible = false;
                panel2PracticeInfo.Visible = false;
                panel3Providers.Visible = false;
                panel4PaymentMethod.Visible = false;
                panel5Verification.Visible = false;
                panel6Finish.Visible = false;
                switch (page) {
                    case PageNum.WelcomeScreen:
                        panel1Welcome.Visible = true;
                        this.btnNext.Text = "&Next";
                        this.btnBack.Text = "&Back";
                        this.btnNext.Enabled = IsWelcomeFormComplete();
                        this.btnBack.Enabled = false;
                        lblScreen.Text = "Welcome to the eServices registration.";
                        lblScreenInstructions.Text = "";
                        // Both product boxes are rechecked each time the welcome page shows. A box
                        // whose user ID was found on disk is then disabled, which takes it out of
                        // registration.
                        cbeClaims.Checked = true;
                        cbQuickBill.Checked = true;
                        if (m_hasECID) {
                            cbeClaims.Enabled = false;
                        }

                        if (m_hasQBID) {
                            cbQuickBill.Enabled = false;
                        }
                        break;

                    case PageNum.PracticeInfo:
                        // The customer ID and name are saved whenever the user moves past the
                        // welcome page. LoadUserInput reads them on the next run.
                        SaveUserInput();
                        panel2PracticeInfo.Visible = true;
                        this.btnNext.Text = "&Submit";
                        this.btnBack.Text = "&Back";
                        this.btnNext.Enabled = true;
                        this.btnBack.Enabled = true;
                        lblScreen.Text = "Practice Information";
                        lblScreenInstructions.Text = "Verify your practice information below.";
                        // This runs after the captions are set, so the local practice record
                        // always fills the boxes, even when the page is reached again through
                        // Back.
                        GetPelneroPracticeData();
                        break;

                    case PageNum.Verification:
                        // Any selection other than the first item ("Internet"), including no
                        // selection (-1), opens the dial-up dialog. If that dialog reports
                        // failure, the connection is hung up and the form closes.
                        if (this.cbConnection.SelectedIndex != 0) {
                            this.Dialer.ShowDialog();
                            if (Dialer.Status == Dialup.ConnectionStatus.Failed) {
                                MessageBox.Show("The dialup connection failed, please check your modem connection settings and run the wizard again.", "eServices Registration Wizard - Modem Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                this.Dialer.HangUp();
                                Close();
                                break;
                            }
                        }
                        // The practice is built from the form fields and then replaced by the
                        // service's answer from exists(). After this call every later step works
                        // on the server's object.
                        this.WebServiceInitalize();
                        this.PopulatePracticeInfo();
                        try {
                            // A network failure shows a message and calls Close. Close returns, so
                            // the rest of this case still runs afterwards.
                            practice = myReg.exists(practice.user_Id_Nbr, practice.QB_Customer_Nbr);
                        }
                        catch (System.Net.WebException) {
                            MessageBox.Show("There seems to be a problem with the connection to the Internet.  Please check the connection and try again");
                            Close();
                        }
                        this.btnBack.Enabled = true;
                        this.btnNext.Enabled = true;

                        // If the practice is registered for neither product, the verification
                        // screen is skipped. The wizard goes straight to Providers when eClaims is
                        // being registered, and to PaymentMethod otherwise. Existing-account
                        // billing is disabled because no eServices account exists yet.
                        if (!practice.isRegisteredETransPractice && !practice.isRegisteredQBPractice) {
                            this.PopulatePracticeInfo();
                            this.rbtnEServices.Enabled = false;
                            if (!this.cbeClaims.Checked || !this.cbeClaims.Enabled) {
                                this.UpdatePanel(PageNum.PaymentMethod);
                            }
                            else {
                                this.UpdatePanel(PageNum.Providers);
                            }
                            break;
                        }
                        else if (!practice.isRegisteredETransPractice || !practice.isRegisteredQBPractice) {
                            PopulatePracticeInfo();
                            this.rbtnEServices.Enabled = true;
                        }
                        // This lets pending UI messages run, such as repaints after the dial-up
                        // dialog, before the verification panel appears.
                        Application.DoEvents();
                        panel5Verification.Visible = true;
                        // On this page Back serves as "Yes" and Next as "No". Both click handlers
                        // branch on these exact caption strings, so the captions must stay as
                        // written.
                        this.btnBack.Text = "&Yes";
                        this.btnNext.Text = "N&o";
                        lblScreen.Text = "Practice Verification Screen";
                        lblScreenInstructions.Text = "Please verify that the information below is correct.";

                        this.SetVerificationPanelData();
                        break;

                    case PageNum.Providers:
                        panel3Providers.Visible = true;
                        this.btnBack.Text = "&Back";
                        this.btnNext.Text = "&Next";
                        this.btnBack.Enabled = true;
                        this.btnNext.Enabled = true;
                        lblScreen.Text = "eClaims Providers";
                        lblScreenInstructions.Text = "Select the providers that will submit claims electronically.";
                        // The grid is rebuilt and every row reset to checked on each visit, so
                        // selections made earlier are lost if the user goes back and returns.
                        this.PopulateProviders();
                        break;

                    case PageNum.PaymentMethod:
                        panel4PaymentMethod.Visible = true;
                        this.btnBack.Text = "&Back";
                        this.btnNext.Text = "&Submit";
                        // Back is disabled here, so the payment page can only be left through
                        // Submit or Cancel.
                        this.btnBack.Enabled = false;
                        // On first entry the "do not accept" radio is checked, so this check is
                        // false and Submit starts disabled whichever payment method is selected.
                        this.btnNext.Enabled = this.IsCCFormComplete();
                        lblScreen.Text = "Payment Method";
                        lblScreenInstructions.Text = "Select payment method below.";
                        break;

                    case PageNum.Finish:
                        // Finish submits the data. It builds the providers array, calls the
                        // service, hangs up the dial-up line, and then fills the eClaims and
                        // QuickBill result boxes separately from the result flags and messages.
                        PopulateDataToSend();
                        // This local variable hides the register field, so only this call's result
                        // is read below.
                        Registered register = myReg.processPracticeAutoReg(practice, providers);
                        Dialer.HangUp();
                        #region LabelsCode

                        // Failure is shown only when the status is false and a message exists. A
                        // false status with an empty message falls into the else branch, which
                        // then explains the outcome from the practice flags and the checkbox
                        // state.
                        if (!register.etransRegStatus && register.etransMessageTxt != "") {
                            lblETransStatus.Visible = true;
                            lblETransUName.Visible = false;
                            lblETransUNameLabel.Visible = false;
                            lblETransPass.Visible = false;
                            lblETransPassLabel.Visible = false;
                            lblETransError.Visible = true;
                            lblETransStatus.Text = "Registration for eClaims was unsuccessful";
                            txtETransError.Text = register.etransMessageTxt;
                        }
                        else {
                            lblETransStatus.Visible = true;
                            lblETransUName.Visible = true;
                            lblETransUNameLabel.Visible = true;
                            lblETransPass.Visible = true;
                            lblETransPassLabel.Visible = true;
                            lblETransError.Visible = false;
                            txtETransError.Visible = false;
                            lblETransUName.Text = "";
                            lblETransPass.Text = "";
                            // The practice flags come from the exists() answer, so a product
                            // already registered before this run is reported as created
                            // previously, and no login is shown or written for it.
                            if (practice.isRegisteredETransPractice) {
                                lblETransStatus.Text = "Account created previously";
                            }
                            else if (cbeClaims.Checked && cbeClaims.Enabled) {
                                lblETransStatus.Text = "Registration Successful";
                                lblETransUName.Text = register.etransLogin;
                                lblETransPass.Text = register.etransPassword;
                                // The returned eClaims login is written to CALLSERV.INI under the
                                // install path, and the password is stored shifted by EncryptPass.
                                // On the next run CheckForRegistrationComplete reads this UserID
                                // to detect the existing eClaims account.
                                string filepath = dPath + "EClaims";
                                if (!Directory.Exists(filepath)) {
                                    Directory.CreateDirectory(filepath);
                                }
                                string eTransFile = filepath + "\\CALLSERV.INI";
                                if (register.etransLogin != "") {
                                    IniFile.IniWriteValue("LOGON", "UserID", register.etransLogin, eTransFile);
                                }
                                if (register.etransPassword != "") {
                                    // For example, with the shift of 73 a password character 'A'
                                    // (code 65) is written as code 138.
                                    IniFile.IniWriteValue("LOGON", "Password", EncryptPass(register.etransPassword, true), eTransFile);
                                }
                            }
                            else if (cbeClaims.Checked && !cbeClaims.Enabled) {
                                lblETransStatus.Visible = true;
                                lblETransStatus.Text = "Account information not valid \nPlease call eServices Enrollment at 1-800-555-0100.";
                                lblETransUName.Visible = false;
                                lblETransUNameLabel.Visible = false;
                                lblETransPass.Visible = false;
                                lblETransPassLabel.Visible = false;
                            }
                            else if (!cbeClaims.Checked) {
                                lblETransStatus.Text = "Not selected for registration";
                            }
                        }

                        // The QuickBill result follows the same pattern as eClaims. The difference
                        // is that the INI file is written only when its stored UserID does not
                        // already contain the new login.
                        if (!register.qbRegStatus && register.qbMessageTxt != "") {
                            lblQBStatus.Visible = true;
                            lblQBUName.Visible = false;
                            lblQBUNameLabel.Visible = false;
                            lblQBPass.Visible = false;
                            lblQBPassLabel.Visible = false;
                            lblQBError.Visible = true;
                            lblQBStatus.Text = "Registration for QuickBill was unsuccessful";
                            txtQBError.Text = register.qbMessageTxt;
                        }
                        else {
                            lblQBStatus.Visible = true;
                            lblQBUName.Visible = true;
                            lblQBUNameLabel.Visible = true;
                            lblQBPass.Visible = true;
                            lblQBPassLabel.Visible = true;
                            lblQBError.Visible = false;
                            txtQBError.Visible = false;
                            lblQBUName.Text = "";
                            lblQBPass.Text = "";
                            if (practice.isRegisteredQBPractice) {
                                lblQBStatus.Text = "Account created previously";
                            }
                            else if (cbQuickBill.Checked && cbQuickBill.Enabled) {
                                lblQBStatus.Text = "Registration Successful";
                                lblQBUName.Text = register.qbLogin;
                                lblQBPass.Text = register.qbPassword;
                                string qbFileDir = dPath + "QuickBill";
                                if (!Directory.Exists(qbFileDir)) {
                                    Directory.CreateDirectory(qbFileDir);
                                }
                                string qbFile = qbFileDir + "\\QuickBill.ini";
                                // The current stored UserID is read first so an unchanged login is
                                // not written again.
                                string userid = IniFile.IniReadValue("LOGON", "UserID", qbFile);

                                // If the returned login is empty, Contains("") is true for any
                                // string, so nothing is written. If the stored ID is empty and the
                                // login is "ABC", "".Contains("ABC") is false and all three values
                                // are written.
                                if (!userid.Contains(register.qbLogin)) {
                                    if (register.qbLogin != "") {
                                        IniFile.IniWriteValue("LOGON", "UserID", register.qbLogin, qbFile);
                                    }

                                    if (practice.practice_Name != "") {
                                        IniFile.IniWriteValue("LOGON", "UserName", practice.practice_Name, qbFile);
                                    }
                                    if (register.qbPassword != "") {
                                        IniFile.IniWriteValue("LOGON", "Password", EncryptPass(register.qbPassword, true), qbFile);
                                    }

                                }
                            }
                            else if (cbQuickBill.Checked && !cbQuickBill.Enabled) {
                                lblQBStatus.Visible = true;
                                lblQBStatus.Text = "Account information not valid \nPlease call eServices Enrollment at 1-800-555-0100.";
                                lblQBUName.Visible = false;
                                lblQBUNameLabel.Visible = false;
                                lblQBPass.Visible = false;
                                lblQBPassLabel.Visible = false;
                            }
                            else if (!cbQuickBill.Checked) {
                                lblQBStatus.Text = "Not selected for registration";
                            }
                        #endregion
                        }
                        this.panel6Finish.Visible = true;
                        this.btnBack.Text = "&Back";
                        this.btnNext.Text = "&Finish";
                        this.btnBack.Enabled = false;
                        this.btnNext.Enabled = true;
                        this.btnCancel.Enabled = false;
                        lblScreen.Text = "Registration Finished";
                        lblScreenInstructions.Text = "Click on \"Finish\" to close the wizard";
                        break;

                    // A page number outside 1 to 6 closes the wizard.
                    default:
                        Close();
                        break;

                }
            }
            catch (Exception ex) {
                // The stack trace is shown as the message text and the exception message as the
                // caption.
                MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Writes the customer ID and name into the executable's configuration file. Clear()
        /// removes every existing appSettings entry first, so only these two keys remain
        /// afterwards.
        /// </summary>
        private void SaveUserInput() {
            try {
                Configuration config = ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                config.AppSettings.Settings.Clear();
                config.AppSettings.Settings.Add("CustID", this.txtCustomerID.Text);
                config.AppSettings.Settings.Add("CustName", this.txtName.Text);
                config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                // Refreshing the section drops the cached appSettings, so reads through
                // ConfigurationManager see the values just saved.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Prefills the welcome page from the saved settings. Both keys must be present; if either
        /// is missing, neither box is changed.
        /// </summary>
        private void LoadUserInput() {
            string customerID = System.Configuration.ConfigurationManager.AppSettings["CustID"];
            string customerName = System.Configuration.ConfigurationManager.AppSettings["CustName"];

            if (customerID != null && customerName != null) {
                this.txtCustomerID.Text = customerID;
                this.txtName.Text = customerName;
            }
        }


        /// <summary>
        /// These flags record which product user IDs were found in the INI files at startup. The
        /// welcome page disables the matching product checkbox when a flag is set.
        /// </summary>
        bool m_hasQBID;
        bool m_hasECID;
        /// <summary>
        /// These copies of the product choices survive the Verification step replacing the practice
        /// object. PopulateDataToSend writes them back before submission.
        /// </summary>
        bool m_registerEtrans;
        bool m_registerQB;
        /// <summary>
        /// Reads the eClaims and QuickBill UserIDs from their INI files under dPath and sets
        /// m_hasECID and m_hasQBID. It returns true only when both are non-empty; Load then shows a
        /// message and closes the wizard.
        /// </summary>
        private bool CheckForRegistrationComplete() {
            bool RegComplete = false;
            try {
                string strUname = "";
                string qbStr = "";


                // Both folders are created if missing, so the INI reads below always target an
                // existing directory. The INI files themselves may still be absent.
                string filepath = dPath + "EClaims";
                if (!Directory.Exists(filepath)) {
                    Directory.CreateDirectory(filepath);
                }


                string eTransFile = filepath + "\\CALLSERV.INI";

                strUname = IniFile.IniReadValue("LOGON", "UserID", eTransFile);

                string qbFileDir = dPath + "QuickBill";
                if (!Directory.Exists(qbFileDir)) {
                    Directory.CreateDirectory(qbFileDir);
                }
                string qbFile = qbFileDir + "\\QuickBill.ini";

                qbStr = IniFile.IniReadValue("LOGON", "UserID", qbFile);

                // For example, an eClaims ID with an empty QuickBill ID returns false. The wizard
                // still runs, with only the eClaims box disabled.
                if (strUname != "" && qbStr != "") {
                    RegComplete = true;
                }


                if (strUname != "") {
                    m_hasECID = true;
                }

                if (qbStr != "") {
                    m_hasQBID = true;
                }

            }
            catch (Exception ex) {
                throw ex;
            }
            return RegComplete;
        }

        /// <summary>
        /// Adds ENCRYPTSHIFT to each character code when encrypt is true and subtracts it
        /// otherwise, so calling it with true and then false on the result returns the original
        /// string. Convert.ToChar throws if a shifted code falls outside the char range, and the
        /// catch rethrows that exception.
        /// </summary>
        private string EncryptPass(string pass, bool encrypt) {
            string retStr = "";
            try {
                for (int i = 0; i < pass.Length; i++) {
                    if (encrypt) {
                        // Building the string with += makes a new string for every character, so
                        // the cost grows with the square of the password length.
                        retStr += Convert.ToChar(Convert.ToInt32(pass[i]) + ENCRYPTSHIFT);
                    }
                    else {
                        retStr += Convert.ToChar(Convert.ToInt32(pass[i]) - ENCRYPTSHIFT);
                    }

                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return retStr;
        }

        /// <summary>
        /// Returns false only for digits. Letters, punctuation and backspace are allowed, so
        /// txtState rejects digit keystrokes and nothing else.
        /// </summary>
        private bool IsChar(KeyPressEventArgs e) {
            try {
                bool Result = true;
                if ((char.IsDigit(e.KeyChar)) && (System.Convert.ToInt32(e.KeyChar) != 8)) {
                    Result = false;
                }
                else {
                    Result = true;
                }
                return Result;
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Allows digits and backspace (code 8) and rejects every other key. The card, bank and
        /// customer ID boxes use it from KeyPress.
        /// </summary>
        private bool IsNumeric(KeyPressEventArgs e) {
            try {
                bool Result = true;
                if ((!char.IsDigit(e.KeyChar)) && (System.Convert.ToInt32(e.KeyChar) != 8)) {
                    Result = false;
                }
                else {
                    Result = true;
                }
                return Result;
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Pads the customer ID with zeros on the left to 6 characters, then appends the state text
        /// and 'D' or 'E'. For example, ID "1234", state "UT" and PelneroInstall true give
        /// "001234UTD". An ID already 6 characters long gets no padding.
        /// </summary>
        private string SetFullCustomerID() {
            fullCustomerID = this.txtCustomerID.Text;
            // The loop adds one zero for each position from 6 down to just above the current
            // length. A 4-digit ID therefore gets 2 zeros.
            for (int i = 6; i > this.txtCustomerID.Text.Length; i--) {
                fullCustomerID = "0" + fullCustomerID;
            }
            // The state is appended as typed. txtState has a MaxLength of 2, so the suffix
            // normally lands at index 8, which PopulateDataToSend relies on.
            fullCustomerID += this.txtState.Text;
            if (PelneroInstall) {
                fullCustomerID += "D";
            }
            else {
                fullCustomerID += "E";
            }
            return fullCustomerID;
        }

        /// <summary>
        /// Creates or deletes a .lnk file named after LinkName in DirectoryPath. Create true makes
        /// a shortcut to TargetPathName if none exists yet; false deletes an existing one. Every
        /// failure is shown as a message box and never thrown to the caller.
        /// </summary>
        public void CreateShortcut(string DirectoryPath, string TargetPathName, string LinkName, bool Create) {
            try {
                DirectoryInfo SpecialDirectoryInfo = new DirectoryInfo(DirectoryPath);
                FileInfo TargetPath = new FileInfo(LinkName);
                // FileInfo(LinkName).Name takes only the file-name part of LinkName.
                // "eServicesRegistrationWizard" becomes "eServicesRegistrationWizard.lnk" on the
                // desktop.
                string FullPath = SpecialDirectoryInfo.FullName + "\\" + TargetPath.Name + ".lnk";
                FileInfo ShellLink = new FileInfo(FullPath);
                if (Create) { // If creating the shortcut...
                    if ((ShellLink.Exists == false))		// Create the shortcut.
                    {
                        try {
                            WshShell Shell = new WshShellClass();
                            IWshShortcut Shortcut = (IWshShortcut)Shell.CreateShortcut(ShellLink.FullName);
                            Shortcut.TargetPath = TargetPathName;
                            Shortcut.Save();
                        }
                        catch {
                            MessageBox.Show("Unable to create link in special directory: " + FullPath, "Shell Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else { // Else deleting the shortcut...
                    if (ShellLink.Exists == true) {
                        try {
                            ShellLink.Delete();
                        }
                        catch {
                            MessageBox.Show("Error deleting link in special directory: " + FullPath, "Shell Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception) {
                MessageBox.Show("There was an error while trying to create a shortcut on the desktop for you to restart the eRegistration Wizard", "eRegistration", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
        #region Events

        /// <summary>
        /// Finds which product is installed by probing registry keys in order, and reads EXEPATH
        /// from the first product's General key for both of the first two cases. It stops early
        /// when both product IDs already exist, and otherwise prefills the saved input and shows
        /// the welcome page.
        /// </summary>
        private void RegistrationWizard_Load(object sender, EventArgs e) {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero");
            if (rk != null) {
                PelneroInstall = true;
                rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General");
                dPath = (rk != null) ? (String)rk.GetValue("EXEPATH") : null;
            }
            else {
                rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Pelnero Dental Systems, Inc.\Enterprise Pelnero");
                if (rk != null) {
                    PelneroInstall = true;
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General");
                    dPath = (rk != null) ? (String)rk.GetValue("EXEPATH") : null;
                }
                else {
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Easy Dental Systems, Inc.\Easy Dental");
                    if (rk != null) {
                        PelneroInstall = false;
                        rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Easy Dental Systems, Inc.\Easy Dental\General");
                        dPath = (rk != null) ? (String)rk.GetValue("EXEPATH") : null;
                    }
                }
            }

            // This check needs dPath, so it must come after the registry lookup above.
            if (CheckForRegistrationComplete()) {
                MessageBox.Show("The Registration Wizard has detected that you have both an eClaims User ID and a\nQuickBill User ID.  The Registration Wizard will not be run at this time because \nit appears that your office already has an existing account.  If you have any \nquestions regarding the enrollment of any of the eServices products, please call to \nspeak with an eServices Enrollment Representative at (800)555-0100, option 4.", "eRegistration", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                Close();
                return;
            }

            this.LoadUserInput();
            this.btnBack.Enabled = false;
            UpdatePanel(PageNum.WelcomeScreen);
            // This overrides the value UpdatePanel just set: Next is enabled whenever a customer
            // ID is present, even if the name or product checks are incomplete. The KeyUp and
            // CheckedChanged handlers apply the full check later.
            this.btnNext.Enabled = this.txtCustomerID.Text != "";
            txtName.Focus();
        }

        /// <summary>
        /// Closing by any route, including Close calls from inside UpdatePanel, hangs up through
        /// the dial-up helper.
        /// </summary>
        private void RegistrationWizard_FormClosing(object sender, FormClosingEventArgs e) {
            this.Dialer.HangUp();
        }

        private void btnBack_Click(object sender, EventArgs e) {
            if (this.btnBack.Enabled) {
                if (this.btnBack.Enabled & this.btnBack.Text != "&Yes") {
                    // From Providers (4), when the practice is registered for neither product,
                    // Back subtracts 2 and goes to PracticeInfo (2). This skips Verification,
                    // which the forward path also skipped. Otherwise Back subtracts 1.
                    if (practice != null && !practice.isRegisteredETransPractice && !practice.isRegisteredQBPractice && currentPage == PageNum.Providers) {
                        UpdatePanel((PageNum)(Convert.ToInt32(currentPage) - 2));
                    }
                    else {
                        UpdatePanel((PageNum)(Convert.ToInt32(currentPage) - 1));
                    }
                }
                else if (this.btnBack.Enabled & this.btnBack.Text == "&Yes") {
                    // "Yes" is only shown on Verification (3). Adding 2 goes to PaymentMethod (5)
                    // when eClaims is not being registered; adding 1 goes to Providers (4).
                    if (!this.cbeClaims.Checked || !this.cbeClaims.Enabled) {
                        UpdatePanel((PageNum)(Convert.ToInt32(currentPage) + 2));
                    }
                    else {
                        UpdatePanel((PageNum)(Convert.ToInt32(currentPage) + 1));
                    }
                }
            }
        }

        /// <summary>
        /// Next has three roles that depend on its caption. "&amp;Finish" closes the wizard and
        /// removes the desktop shortcut. "N&amp;o" on the verification page returns to the welcome
        /// page. Any other caption advances currentPage by one.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e) {
            if (this.btnNext.Enabled) {
                if (this.btnNext.Enabled & this.btnNext.Text == "&Finish") {
                    this.Close();
                    // This runs after Close() returns and deletes the restart shortcut that Cancel
                    // may have created.
                    CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), dPath + "\\eServicesRegistrationWizard.exe", "eServicesRegistrationWizard", false);
                }
                else if (this.btnNext.Enabled & this.btnNext.Text != "N&o") {
                    // Both buttons are disabled before the page change. Each page case then sets
                    // what it allows, and a slow service or dial-up step cannot take a second
                    // click meanwhile.
                    this.btnNext.Enabled = false;
                    this.btnBack.Enabled = false;
                    UpdatePanel((PageNum)(Convert.ToInt32(currentPage) + 1));
                }
                else {
                    MessageBox.Show("Please verify that you have submitted the correct customer ID number.\nIf you would like to verify that the customer ID number that you have submitted is correct,\nplease call to speak with an eServices Enrollment Representative at (800)555-0100, option 4.", "eServices Registration Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    // Answering "No" goes back to the welcome page, where the checkboxes are
                    // reset, and then hangs up.
                    UpdatePanel(PageNum.WelcomeScreen);
                    DUNWrapper.HangUp();
                }
            }
        }

        /// <summary>
        /// Cancelling explains how to restart, closes the form and places a desktop shortcut to the
        /// executable under dPath. Finish removes that shortcut again.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            if (this.btnCancel.Enabled) {
                MessageBox.Show("If you would like to return to the eServices Registration Wizard\nplease use the shortcut that will be placed on your\ndesktop called \"eServices Registration Wizard\"", "eServices Registration Wizard - Message", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                this.Close();
                CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), dPath + "\\eServicesRegistrationWizard.exe", "eServicesRegistrationWizard", true);
            }
        }

        /// <summary>
        /// Opens one of two product pages depending on PelneroInstall.
        /// </summary>
        private void lbtnAdditionalInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (PelneroInstall) {
                Process.Start("http://www.vendor.example/eservices/");
            }
            else {
                Process.Start("http://www.secondproduct.example/products/eservices/");
            }
        }

        private void lbtnCustomerInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            MessageBox.Show("Your customer ID is the number you would give a technician when you call in for support.\n\r \n\rIt is the first part of your product serial number (before the first dash).\n\r \n\rIf you are unsure of what your customer ID is you may call and speak with an Enrollment\n\rspecialist for assistance at 1-800-555-0100 option 4.", "Help - What is customer ID number?", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        private void lbtnConnectionInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            MessageBox.Show("The connection method is the means by which your registration data will be transmitted.\n\r \n\rIf you have internet access on this computer select the ‘Internet’ option (Note: you must be connected to the internet at the time of transmission).\n\r \n\rIf you have a modem setup on this computer select the ‘Dial-up’ option and the data will be transmitted via your modem connection on a toll free number.", "Help - What is connection method?", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        private void txtName_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsWelcomeFormComplete();
        }
        private void txtCustomerID_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsWelcomeFormComplete();
        }

        /// <summary>
        /// Marking the key as handled drops it, so only digits and backspace reach the customer ID
        /// box.
        /// </summary>
        private void txtCustomerID_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = !this.IsNumeric(e);
        }

        /// <summary>
        /// This and the other Validating handlers only set or clear an ErrorProvider message. They
        /// never set e.Cancel, so focus can always leave the box.
        /// </summary>
        private void txtCustomerID_Validating(object sender, CancelEventArgs e) {
            if (this.txtCustomerID.Text.Length < 4) {
                this.errorCustomerID.SetError(this.txtCustomerID, "The CustomerID must be at least 4 digits");
            }
            else {
                this.errorCustomerID.SetError(this.txtCustomerID, "");
            }
        }
        /// <summary>
        /// Each required practice field shows its own message through the shared
        /// errorPracticeInformation provider when it is left empty.
        /// </summary>
        private void txtPracticeName_Validating(object sender, CancelEventArgs e) {
            if (this.txtPracticeName.Text == "") {
                this.errorPracticeInformation.SetError(this.txtPracticeName, "A practice name must be specified.");
            }
            else {
                this.errorPracticeInformation.SetError(this.txtPracticeName, "");
            }
        }

        private void txtAddress1_Validating(object sender, CancelEventArgs e) {
            if (this.txtAddress1.Text == "") {
                this.errorPracticeInformation.SetError(this.txtAddress1, "A practice address must be specified.");
            }
            else {
                this.errorPracticeInformation.SetError(this.txtAddress1, "");
            }
        }

        private void txtCity_Validating(object sender, CancelEventArgs e) {
            if (this.txtCity.Text == "") {
                this.errorPracticeInformation.SetError(this.txtCity, "A practice city must be specified.");
            }
            else {
                this.errorPracticeInformation.SetError(this.txtCity, "");
            }
        }

        private void txtState_Validating(object sender, CancelEventArgs e) {
            if (this.txtState.Text == "") {
                this.errorPracticeInformation.SetError(this.txtState, "A practice state must be specified.");
            }
            else {
                this.errorPracticeInformation.SetError(this.txtState, "");
            }
        }

        private void txtZipCode_Validating(object sender, CancelEventArgs e) {
            if (this.txtZipCode.Text == "") {
                this.errorPracticeInformation.SetError(this.txtZipCode, "A practice address must be specified.");
            }
            else {
                this.errorPracticeInformation.SetError(this.txtZipCode, "");
            }
        }

        private void txtPhone_Validating(object sender, CancelEventArgs e) {
            if (this.txtPhone.Text == "") {
                this.errorPracticeInformation.SetError(this.txtPhone, "A practice phone must be specified.");
            }
            else {
                this.errorPracticeInformation.SetError(this.txtPhone, "");
            }
        }

        private void txtEmail_Validating(object sender, CancelEventArgs e) {
            if (this.txtEmail.Text != "" & !Regex.IsMatch(this.txtEmail.Text, @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$")) {
                this.emailValidation.SetError(this.txtEmail, "Invalid Email - e.g. name@domain.com or Nothing");
            }
            else {
                this.emailValidation.SetError(this.txtEmail, "");
            }
        }


        /// <summary>
        /// Each required practice box refreshes Next on KeyUp, after the keystroke has changed the
        /// text.
        /// </summary>
        private void txtPracticeName_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsPracticeInfoComplete();
        }

        private void txtAddress1_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsPracticeInfoComplete();
        }

        private void txtCity_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsPracticeInfoComplete();
        }

        private void txtState_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsPracticeInfoComplete();
        }

        /// <summary>
        /// Only digits are blocked here. MaxLength 2 limits the length, so the state suffix that
        /// SetFullCustomerID appends stays at most 2 characters.
        /// </summary>
        private void txtState_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = !this.IsChar(e);
        }

        private void txtZipCode_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsPracticeInfoComplete();
        }

        private void txtPhone_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsPracticeInfoComplete();
        }

        /// <summary>
        /// This runs on both check and uncheck, so panel visibility is set either way. Next is
        /// recomputed from the checking form only when this button is now the checked one.
        /// </summary>
        private void rbtnChecking_CheckedChanged(object sender, EventArgs e) {
            this.panel4aChecking.Visible = true;
            this.panel4bCreditCard.Visible = false;
            if (this.rbtnChecking.Checked) {
                this.btnNext.Enabled = this.IsCheckingFormComplete();
            }
        }

        private void rbtnCreditCard_CheckedChanged(object sender, EventArgs e) {
            this.panel4aChecking.Visible = false;
            this.panel4bCreditCard.Visible = true;
            if (this.rbtnCreditCard.Checked) {
                this.btnNext.Enabled = this.IsCCFormComplete();
            }
        }

        /// <summary>
        /// The existing-account option needs only the terms accepted. Errors on all payment boxes
        /// are cleared and the boxes disabled, and unchecking the option enables them again.
        /// </summary>
        private void rbtnEServices_CheckedChanged(object sender, EventArgs e) {
            if (this.rbtnEServices.Checked) {
                this.btnNext.Enabled = this.rbtnAccept.Checked;
                this.errorCCNumber.SetError(this.txtCCNumber, "");
                this.errorCCNumber.SetError(this.txtCCExp, "");
                this.errorCCNumber.SetError(this.txtCCHolderName, "");
                this.errorChecking.SetError(this.txtCheckingName, "");
                this.errorChecking.SetError(this.txtCheckingRoute, "");
                this.errorChecking.SetError(this.txtCheckingAccount, "");

                this.txtCheckingName.Enabled = false;
                this.txtCheckingRoute.Enabled = false;
                this.txtCheckingAccount.Enabled = false;
                this.cbCCType.Enabled = false;
                this.txtCCNumber.Enabled = false;
                this.txtCCExp.Enabled = false;
                this.txtCCHolderName.Enabled = false;
            }
            else {
                this.txtCheckingName.Enabled = true;
                this.txtCheckingRoute.Enabled = true;
                this.txtCheckingAccount.Enabled = true;
                this.cbCCType.Enabled = true;
                this.txtCCNumber.Enabled = true;
                this.txtCCExp.Enabled = true;
                this.txtCCHolderName.Enabled = true;
            }
        }
        private void lbtnCheckInfoHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            CheckImage Help = new CheckImage();
            Help.Show();
        }

        /// <summary>
        /// The account and routing boxes accept only digits and backspace. MaxLength 9 on the
        /// routing box caps it at the length IsCheckingFormComplete requires.
        /// </summary>
        private void txtCheckingAccount_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = !this.IsNumeric(e);
        }
        private void txtCheckingRoute_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = !this.IsNumeric(e);
        }
        private void txtCheckingName_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsCheckingFormComplete();
        }

        private void txtCheckingAccount_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsCheckingFormComplete();
        }

        private void txtCheckingRoute_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsCheckingFormComplete();
        }
        private void txtCheckingName_Validating(object sender, CancelEventArgs e) {
            if (this.txtCheckingName.Text == "") {
                this.errorChecking.SetError(this.txtCheckingName, "A name for the checking account must be specified.");
            }
            else {
                this.errorChecking.SetError(this.txtCheckingName, "");
            }
        }

        /// <summary>
        /// An empty routing number and a wrong length get different messages. Exactly 9 characters
        /// clears the error.
        /// </summary>
        private void txtCheckingRoute_Validating(object sender, CancelEventArgs e) {
            if (this.txtCheckingRoute.Text == "") {
                this.errorChecking.SetError(this.txtCheckingRoute, "A bank routing number contains exactly nine digits and must be entered to continue.");
            }
            else if (this.txtCheckingRoute.Text.Length != 9) {
                this.errorChecking.SetError(this.txtCheckingRoute, "A bank routing number contains exactly nine digits.  Please re-enter the routing number.");
            }
            else {
                this.errorChecking.SetError(this.txtCheckingRoute, "");
            }
        }

        private void txtCheckingAccount_Validating(object sender, CancelEventArgs e) {
            if (this.txtCheckingAccount.Text == "") {
                this.errorChecking.SetError(this.txtCheckingAccount, "A checking account number must be specified.");
            }
            else {
                this.errorChecking.SetError(this.txtCheckingAccount, "");
            }
        }
        /// <summary>
        /// Sets the number box length to the selected card's digit count: 15 for American Express,
        /// 16 for the others. An index of -1 matches no case and keeps the current limit.
        /// </summary>
        private void cbCCType_SelectedIndexChanged(object sender, EventArgs e) {
            switch ((CCType)this.cbCCType.SelectedIndex) {
                case CCType.Visa:
                    this.txtCCNumber.MaxLength = 16;
                    break;
                case CCType.MasterCard:
                    this.txtCCNumber.MaxLength = 16;
                    break;
                case CCType.AmericanExpress:
                    this.txtCCNumber.MaxLength = 15;
                    break;
                case CCType.Discover:
                    this.txtCCNumber.MaxLength = 16;
                    break;
            }

            // Changing MaxLength does not shorten text that is already there, so a 16-digit number
            // is cut to 15 when the type changes to American Express.
            if (this.txtCCNumber.Text.Length > this.txtCCNumber.MaxLength) {
                this.txtCCNumber.Text = this.txtCCNumber.Text.Remove(this.txtCCNumber.MaxLength);
            }
        }
        private void txtCCNumber_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = !this.IsNumeric(e);
        }

        private void txtCCNumber_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsCCFormComplete();
        }

        /// <summary>
        /// The message names the selected type's required length. With no type selected, the error
        /// is set to an empty string, which clears it.
        /// </summary>
        private void txtCCNumber_Validating(object sender, CancelEventArgs e) {
            if (this.txtCCNumber.Text.Length != this.txtCCNumber.MaxLength) {
                string str = "";
                switch ((CCType)this.cbCCType.SelectedIndex) {
                    case CCType.Visa:
                        str = "A Visa card number is 16 characters in length.  Please try to enter in the card number again.";
                        break;
                    case CCType.MasterCard:
                        str = "A MasterCard card number is 16 characters in length.  Please try to enter in the card number again.";
                        break;
                    case CCType.AmericanExpress:
                        str = "An American Express card number is 15 characters in length.  Please try to enter in the card number again.";
                        break;
                    case CCType.Discover:
                        str = "A Discover card number is 16 characters in length.  Please try to enter in the card number again.";
                        break;
                }
                this.errorCCNumber.SetError(this.txtCCNumber, str);
            }
            else {
                this.errorCCNumber.SetError(this.txtCCNumber, "");
            }
        }

        /// <summary>
        /// Splits "MM/YY" into month and year and parses "MM/1/YY" with the current culture. Text
        /// shorter than 5 characters makes Substring throw, so that case lands in the same error as
        /// an unparsable date.
        /// </summary>
        private void txtCCExp_Validating(object sender, CancelEventArgs e) {
            DateTime dt;
            try {
                string strMonth = this.txtCCExp.Text.Substring(0, 2);
                string strYear = this.txtCCExp.Text.Substring(3, 2);
                // For example, "12/25" parses as "12/1/25". "13/25" fails under a month-first
                // culture, and the expiry error is shown.
                dt = System.Convert.ToDateTime(strMonth + "/1/" + strYear);
            }
            catch (Exception) {
                this.errorCCNumber.SetError(this.txtCCExp, "The expiration date is invalid, please re-enter.");
                return;
            }
            this.errorCCNumber.SetError(this.txtCCExp, "");
        }
        /// <summary>
        /// Filters expiry keystrokes and then refreshes Next. KeyPress fires before the character
        /// is inserted, so IsCCFormComplete here sees the text as it was before this key.
        /// </summary>
        private void txtCCExp_KeyPress(object sender, KeyPressEventArgs e) {
            // The | binds before &&, so the key is dropped when it is not a digit, not backspace,
            // and either the text is not 2 characters long or the key is not '/'. A '/' is
            // therefore accepted only as the third character, as in "12/".
            if (!char.IsDigit(e.KeyChar) && System.Convert.ToInt32(e.KeyChar) != 8 && !(this.txtCCExp.Text.Length == 2) | !(System.Convert.ToInt32(e.KeyChar) == 47)) {
                e.Handled = true;
            }
            this.btnNext.Enabled = this.IsCCFormComplete();
        }
        /// <summary>
        /// When four characters have been typed without a slash, a slash is inserted in the middle
        /// and focus moves to the holder name. For example, "1225" becomes "12/25", which also
        /// fills MaxLength 5.
        /// </summary>
        private void txtCCExp_KeyUp(object sender, KeyEventArgs e) {
            if (this.txtCCExp.Text.Length == 4 & this.txtCCExp.Text.IndexOf("/") < 0) {
                string strConcat = this.txtCCExp.Text.Substring(0, 2) + "/" + this.txtCCExp.Text.Substring(2, 2);
                this.txtCCExp.Text = strConcat;
                this.txtCCHolderName.Focus();
            }
        }

        /// <summary>
        /// The designer makes the grid read-only, so clicks do not change the checkbox cell. This
        /// handler flips the value itself, only for column 0 and only for data rows (RowIndex -1 is
        /// the header).
        /// </summary>
        private void dgProviders_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex == 0 && e.RowIndex > -1) {
                dgProviders.Rows[e.RowIndex].Cells[0].Value = !Convert.ToBoolean(dgProviders.Rows[e.RowIndex].Cells[0].Value);
            }
        }

        private void txtCCHolderName_KeyUp(object sender, KeyEventArgs e) {
            this.btnNext.Enabled = this.IsCCFormComplete();
        }

        private void llTerms_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("http://www.billing.example/eRegistration/terms");
        }

        private void llTerms2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("http://www.billing.example/eRegistration/terms");
        }

        /// <summary>
        /// Accepting or declining the terms recomputes Next for whichever payment method is
        /// selected. The existing-account option needs only acceptance.
        /// </summary>
        private void rbtnAccept_CheckedChanged(object sender, EventArgs e) {
            if (this.rbtnCreditCard.Checked) {
                this.btnNext.Enabled = this.IsCCFormComplete();
            }
            else if (this.rbtnChecking.Checked) {
                this.btnNext.Enabled = this.IsCheckingFormComplete();
            }
            else {
                this.btnNext.Enabled = this.rbtnAccept.Checked;
            }

        }

        private void rbtnDoNotAccept_CheckedChanged(object sender, EventArgs e) {
            if (this.rbtnCreditCard.Checked) {
                this.btnNext.Enabled = this.IsCCFormComplete();
            }
            else if (this.rbtnChecking.Checked) {
                this.btnNext.Enabled = this.IsCheckingFormComplete();

            }
            else {
                this.btnNext.Enabled = this.rbtnAccept.Checked;
            }
        }

        /// <summary>
        /// Clicking the checkbox column header sets every row to the same value and swaps the
        /// header caption. The header starts as "", so the first click unchecks all rows and shows
        /// "All ", and the next click checks all and shows "None".
        /// </summary>
        private void dgProviders_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.ColumnIndex == 0) {
                bool val = false;
                // The comparison includes the trailing space in "All ", so the caption set below
                // must keep it.
                if (dgProviders.Columns[0].HeaderText == "All ") {
                    val = true;
                    dgProviders.Columns[0].HeaderText = "None";
                }
                else {
                    val = false;
                    dgProviders.Columns[0].HeaderText = "All ";
                }
                foreach (DataGridViewRow row in dgProviders.Rows) {
                    row.Cells[0].Value = val;
                }
            }
        }

        /// <summary>
        /// Toggling either product box refreshes Next using the same rule as the name and ID boxes.
        /// </summary>
        private void cbeClaims_CheckedChanged(object sender, EventArgs e) {
            this.btnNext.Enabled = this.IsWelcomeFormComplete();
        }

        private void cbQuickBill_CheckedChanged(object sender, EventArgs e) {
            this.btnNext.Enabled = this.IsWelcomeFormComplete();
        }
        #endregion
    }
}
