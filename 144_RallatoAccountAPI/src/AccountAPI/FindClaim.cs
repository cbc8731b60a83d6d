/*
 * A modal Windows Forms dialog that lists insurance claims in a grid and hands back the one the
 * user picked. Launch builds the form, presets the dental/medical choice and the carrier text,
 * shows it modally, then copies the current row's ClaimID and ClaimGuid into its ref parameters
 * before disposing the form. Claims come from one AccountManager, searched by carrier text, by
 * guarantor, or by a patient's guarantor, and LoadClaims binds each list to the grid. The "sent
 * since" checkbox and date picker push a display date into that manager and reload its refreshed
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.AccountAPI.Data;
using Rallato.POAssist;

namespace AccountAPI {
    public class FindClaim : Form {

        /// <summary>
        /// One instance serves every search and every date-driven refresh in this dialog, so those
        /// calls share whatever state it keeps between them.
        /// </summary>
        private AccountManager m_AccountManager = new AccountManager();
        /// <summary>
        /// True only while the constructor assigns DateSentDT.Value; DateSentDT_ValueChanged skips
        /// its reload while this is set.
        /// </summary>
        private bool m_bSuspendSelectionChanged;

        private IContainer components;
        private Panel mainPanel;
        private Label label1;
        private TextBox SelectInsTXT;
        private Button SelectInsBTN;
        private Button SelectPatientBTN;
        private TextBox SelectPatientTXT;
        private Label SelectPatientLBL;
        private DataGridView ClaimsLST;
        private RadioButton DentalRB;
        private RadioButton MedicalRB;
        private CheckBox IncClaimsSentRB;
        private DateTimePicker DateSentDT;
        private Button CancelBTN;
        private Button OkBTN;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn DateSent;
        private DataGridViewTextBoxColumn SubscriberName;
        private DataGridViewTextBoxColumn SubscriberId;
        private DataGridViewTextBoxColumn PatientName;
        private DataGridViewTextBoxColumn PatientBDay;
        private DataGridViewTextBoxColumn InsCarrier;
        private DataGridViewTextBoxColumn InsType;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewTextBoxColumn BilledAmt;
        private Label label2;

        #region --- Construction ---

        /// <summary>
        /// Private, so Launch is the only way to create and show the dialog.
        /// </summary>
        private FindClaim() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Keeps the grid to the nine designer columns, each bound by DataPropertyName, instead
            // of adding a column for every bound property.
            ClaimsLST.AutoGenerateColumns = false;
            m_AccountManager.IncludeInsCarrierInClaimData = true;
            // Guards the initial date assignment so it does not trigger a RefreshClaimList before
            // any claims have been loaded.
            m_bSuspendSelectionChanged = true;
            DateSentDT.Value = DateTime.Now;
            m_bSuspendSelectionChanged = false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region --- SET/GET Functions ---

        /// <summary>
        /// With no current row the caller gets ClaimID 0 and an empty guid. Launch calls this
        /// whatever the dialog result, so after Cancel the values still reflect the highlighted
        /// row.
        /// </summary>
        public void GetCurrentSelectedClaimID(ref int ClaimID, ref string ClaimGuid) {
            ClaimID = 0;
            ClaimGuid = string.Empty;
            if (ClaimsLST.CurrentRow != null) {
                // The cast holds because LoadClaims only ever binds lists of ClaimData.
                AccountAPI.Data.ClaimData c = (AccountAPI.Data.ClaimData)ClaimsLST.CurrentRow.DataBoundItem;
                ClaimID = c.ClaimID;
                ClaimGuid = c.ClaimGuid;
            }
        }
        #endregion

        #region --- Data load ---

        /// <summary>
        /// If the patient is not valid, the patient text and the grid stay as they were.
        /// DateTime.MinValue puts no lower limit on the date.
        /// </summary>
        public void LoadClaimsByPatId(int iPatID) {
            Patient patient = new Patient(iPatID);
            if (patient.IsValid) {
                SelectPatientTXT.Text = patient.Name_LFM;
                SortableBindingList<AccountAPI.Data.ClaimData> claimList = m_AccountManager.LoadClaimsByGuar(patient.GuarantorId, DateTime.MinValue);
                LoadClaims(claimList);
            }
        }

        /// <summary>
        /// Any value other than EOBClaimMedical selects Dental.
        /// </summary>
        public void SetInsType(EEOBClaimType insType) {
            if (insType == EEOBClaimType.EOBClaimMedical) {
                MedicalRB.Checked = true;
            } else {
                DentalRB.Checked = true;
            }
        }

        public void SetInsCarrierName(string InsCarrierName) {
            SelectInsTXT.Text = InsCarrierName;
        }

        #region --- Select Button Click Handlers ---

        private void SelectInsBTN_Click(object sender, EventArgs e) {
            DateTime dtIncSince = DateTime.MinValue; // no lower limit by default
            if (IncClaimsSentRB.Checked) {
                dtIncSince = DateSentDT.Value;
            }
            // DentalRB.Checked is passed as the claim-type flag, so false means medical.
            SortableBindingList<AccountAPI.Data.ClaimData> claimList = m_AccountManager.FindClaimsByInsuranceCarrier(DentalRB.Checked, SelectInsTXT.Text, dtIncSince);
            // A null result leaves the grid and the patient text unchanged. On success the patient
            // text is cleared because the list is no longer tied to one patient.
            if (claimList != null) {
                SelectPatientTXT.Text = string.Empty;
                LoadClaims(claimList);
            }
        }

        private void LoadClaims(SortableBindingList<AccountAPI.Data.ClaimData> claimList) {
            ClaimsLST.Rows.Clear();
            ClaimsLST.DataSource = claimList;
        }

        /// <summary>
        /// Copies the carrier of the entered row into SelectInsTXT, so moving through rows
        /// overwrites the carrier search text. An out-of-range index, for example -1, clears it.
        /// </summary>
        private void ShowClaimInfo(int rowIndex) {
            if (rowIndex >= 0 && rowIndex < ClaimsLST.Rows.Count) {
                AccountAPI.Data.ClaimData c = (AccountAPI.Data.ClaimData)ClaimsLST.Rows[rowIndex].DataBoundItem;
                SetInsCarrierName(c.InsCarrierName);
            } else {
                SetInsCarrierName(string.Empty);
            }
        }
        #endregion

        #endregion

        #region --- Events ---

        /// <summary>
        /// Unchecking sends DateTime.MinValue, which removes the date limit, before the list is
        /// refreshed.
        /// </summary>
        private void IncClaimsSentRB_CheckedChanged(object sender, EventArgs e) {
            if (IncClaimsSentRB.Checked) {
                DateSentDT.Enabled = true;
                m_AccountManager.SetCurrentClaimsDisplayDate(DateSentDT.Value);
            } else {
                DateSentDT.Enabled = false;
                m_AccountManager.SetCurrentClaimsDisplayDate(DateTime.MinValue);
            }
            LoadClaims(m_AccountManager.RefreshClaimList());
        }

        private void DateSentDT_ValueChanged(object sender, EventArgs e) {
            if (!m_bSuspendSelectionChanged) {
                m_AccountManager.SetCurrentClaimsDisplayDate(DateSentDT.Value);
                LoadClaims(m_AccountManager.RefreshClaimList());
            }
        }

        private void SelectPatientBTN_Click(object sender, EventArgs e) {
            string strGuarName;
            DateTime dtIncSince = DateTime.MinValue; // no lower limit by default
            if (IncClaimsSentRB.Checked) {
                dtIncSince = DateSentDT.Value;
            }
            // No patient is passed, and the guarantor's name comes back through strGuarName for
            // display.
            SortableBindingList<AccountAPI.Data.ClaimData> claimList = m_AccountManager.FindClaimsByGuar(out strGuarName, (Patient)null, dtIncSince);
            if (claimList != null) {
                SelectPatientTXT.Text = strGuarName;
                LoadClaims(claimList);
            }
        }

        private void ClaimsLST_RowEnter(object sender, DataGridViewCellEventArgs e) {
            ShowClaimInfo(e.RowIndex);
        }

        private void OkBTN_Click(object sender, EventArgs e) {
            // Setting DialogResult ends ShowDialog. OkBTN is also the form's AcceptButton, so
            // Enter takes the same path.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// FormattingApplied = true tells the grid the replaced value is final. Any exception
        /// leaves the raw bound value shown instead.
        /// </summary>
        private void ClaimsLST_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            e.FormattingApplied = false;
            if (ClaimsLST.Columns[e.ColumnIndex].Name == "Status") {
                try {
                    if (e.Value != null) {
                        // Shows the enum member's name rather than its numeric value.
                        e.Value = Enum.GetName(typeof(AccountAPI.Data.ClaimStatus), e.Value);
                        e.FormattingApplied = true;
                    }
                } catch (Exception) {
                    e.FormattingApplied = false;
                }
            } else if (ClaimsLST.Columns[e.ColumnIndex].Name == "InsType") {
                try {
                    if (e.Value != null) {
                        // Only primary dental or primary medical show "Pri"; every other
                        // EClaimInsType value shows "Sec". A value of another type fails the cast
                        // and falls to the catch.
                        if ((EClaimInsType)e.Value == EClaimInsType.PrimaryDentalClaim || EClaimInsType.PrimaryMedicalClaim == (EClaimInsType)e.Value) {
                            e.Value = "Pri";
                        } else {
                            e.Value = "Sec";
                        }
                        e.FormattingApplied = true;
                    }
                } catch (Exception) {
                    e.FormattingApplied = false;
                }
            }
        }

        private void ClaimsLST_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region --- Launch ---
        public static DialogResult Launch(string InsCarrierName, EEOBClaimType claimType, ref int iClaimID, ref string ClaimGuid) {
            // Ignore is returned only if ShowDialog itself returns it. The OK paths return OK, and
            // CancelBTN or Esc return Cancel.
            DialogResult returnValue = DialogResult.Ignore;
            // Open Selector
            FindClaim form = new FindClaim();
            form.SetInsType(claimType);
            form.SetInsCarrierName(InsCarrierName);
            form.DialogResult = DialogResult.Ignore;
            returnValue = form.ShowDialog();
            // Must run before Dispose, because it reads the grid's current row.
            form.GetCurrentSelectedClaimID(ref iClaimID, ref ClaimGuid);

            // clean
            form.Dispose();
            return returnValue;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The column Names "Status" and "InsType" are matched as strings in
        /// ClaimsLST_CellFormatting, and each DataPropertyName must match a ClaimData property.
        /// Renaming either side silently drops the formatting or leaves the column empty.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FindClaim));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            this.mainPanel = new Panel();
            this.label2 = new Label();
            this.SelectPatientTXT = new TextBox();
            this.CancelBTN = new Button();
            this.OkBTN = new Button();
            this.DateSentDT = new DateTimePicker();
            this.IncClaimsSentRB = new CheckBox();
            this.MedicalRB = new RadioButton();
            this.DentalRB = new RadioButton();
            this.ClaimsLST = new DataGridView();
            this.DateSent = new DataGridViewTextBoxColumn();
            this.SubscriberName = new DataGridViewTextBoxColumn();
            this.SubscriberId = new DataGridViewTextBoxColumn();
            this.PatientName = new DataGridViewTextBoxColumn();
            this.PatientBDay = new DataGridViewTextBoxColumn();
            this.InsCarrier = new DataGridViewTextBoxColumn();
            this.InsType = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.BilledAmt = new DataGridViewTextBoxColumn();
            this.SelectPatientLBL = new Label();
            this.SelectPatientBTN = new Button();
            this.SelectInsBTN = new Button();
            this.SelectInsTXT = new TextBox();
            this.label1 = new Label();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            this.mainPanel.SuspendLayout();
            ((ISupportInitialize)(this.ClaimsLST)).BeginInit();
            this.SuspendLayout();
            //
            // mainPanel
            //
            this.mainPanel.Controls.Add(this.label2);
            this.mainPanel.Controls.Add(this.SelectPatientTXT);
            this.mainPanel.Controls.Add(this.CancelBTN);
            this.mainPanel.Controls.Add(this.OkBTN);
            this.mainPanel.Controls.Add(this.DateSentDT);
            this.mainPanel.Controls.Add(this.IncClaimsSentRB);
            this.mainPanel.Controls.Add(this.MedicalRB);
            this.mainPanel.Controls.Add(this.DentalRB);
            this.mainPanel.Controls.Add(this.ClaimsLST);
            this.mainPanel.Controls.Add(this.SelectPatientLBL);
            this.mainPanel.Controls.Add(this.SelectPatientBTN);
            this.mainPanel.Controls.Add(this.SelectInsBTN);
            this.mainPanel.Controls.Add(this.SelectInsTXT);
            this.mainPanel.Controls.Add(this.label1);
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Padding = new Padding(6);
            this.mainPanel.Size = new Size(798, 365);
            this.mainPanel.TabIndex = 0;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(166, 316);
            this.label2.Name = "label2";
            this.label2.Size = new Size(467, 13);
            this.label2.TabIndex = 54;
            this.label2.Text = "The selected claim will be marked as the claim to be paid by the currently selected ERA";
            //
            // SelectPatientTXT
            //
            this.SelectPatientTXT.BorderStyle = BorderStyle.FixedSingle;
            this.SelectPatientTXT.Enabled = false;
            this.SelectPatientTXT.Location = new Point(609, 26);
            this.SelectPatientTXT.MaxLength = 31;
            this.SelectPatientTXT.Name = "SelectPatientTXT";
            this.SelectPatientTXT.ReadOnly = true;
            this.SelectPatientTXT.Size = new Size(144, 20);
            this.SelectPatientTXT.TabIndex = 43;
            //
            // CancelBTN
            //
            this.CancelBTN.DialogResult = DialogResult.Cancel;
            this.CancelBTN.Location = new Point(712, 336);
            this.CancelBTN.Name = "CancelBTN";
            this.CancelBTN.Size = new Size(75, 23);
            this.CancelBTN.TabIndex = 53;
            this.CancelBTN.Text = "Cancel";
            this.CancelBTN.UseVisualStyleBackColor = true;
            //
            // OkBTN
            //
            this.OkBTN.Location = new Point(633, 336);
            this.OkBTN.Name = "OkBTN";
            this.OkBTN.Size = new Size(75, 23);
            this.OkBTN.TabIndex = 52;
            this.OkBTN.Text = "OK";
            this.OkBTN.UseVisualStyleBackColor = true;
            this.OkBTN.Click += new EventHandler(this.OkBTN_Click);
            //
            // DateSentDT
            //
            this.DateSentDT.CustomFormat = "";
            this.DateSentDT.Enabled = false;
            this.DateSentDT.Format = DateTimePickerFormat.Short;
            this.DateSentDT.Location = new Point(209, 337);
            this.DateSentDT.Name = "DateSentDT";
            this.DateSentDT.Size = new Size(97, 20);
            this.DateSentDT.TabIndex = 51;
            this.DateSentDT.ValueChanged += new EventHandler(this.DateSentDT_ValueChanged);
            //
            // IncClaimsSentRB
            //
            this.IncClaimsSentRB.AutoSize = true;
            this.IncClaimsSentRB.Location = new Point(11, 339);
            this.IncClaimsSentRB.Name = "IncClaimsSentRB";
            this.IncClaimsSentRB.Size = new Size(201, 17);
            this.IncClaimsSentRB.TabIndex = 50;
            this.IncClaimsSentRB.Text = "Include &Received Claims Sent Since:";
            this.IncClaimsSentRB.UseVisualStyleBackColor = true;
            this.IncClaimsSentRB.CheckedChanged += new EventHandler(this.IncClaimsSentRB_CheckedChanged);
            //
            // MedicalRB
            //
            this.MedicalRB.AutoSize = true;
            this.MedicalRB.Location = new Point(197, 33);
            this.MedicalRB.Name = "MedicalRB";
            this.MedicalRB.Size = new Size(62, 17);
            this.MedicalRB.TabIndex = 49;
            this.MedicalRB.TabStop = true;
            this.MedicalRB.Text = "Medical";
            this.MedicalRB.UseVisualStyleBackColor = true;
            //
            // DentalRB
            //
            this.DentalRB.AutoSize = true;
            this.DentalRB.Checked = true;
            this.DentalRB.Location = new Point(197, 16);
            this.DentalRB.Name = "DentalRB";
            this.DentalRB.Size = new Size(56, 17);
            this.DentalRB.TabIndex = 48;
            this.DentalRB.TabStop = true;
            this.DentalRB.Text = "Dental";
            this.DentalRB.UseVisualStyleBackColor = true;
            //
            // ClaimsLST
            //
            this.ClaimsLST.AllowUserToAddRows = false;
            this.ClaimsLST.AllowUserToDeleteRows = false;
            this.ClaimsLST.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.ClaimsLST.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ClaimsLST.ColumnHeadersHeight = 24;
            this.ClaimsLST.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ClaimsLST.Columns.AddRange(new DataGridViewColumn[] {
                this.DateSent,
                this.SubscriberName,
                this.SubscriberId,
                this.PatientName,
                this.PatientBDay,
                this.InsCarrier,
                this.InsType,
                this.Status,
                this.BilledAmt});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.ClaimsLST.DefaultCellStyle = dataGridViewCellStyle2;
            this.ClaimsLST.Location = new Point(11, 51);
            this.ClaimsLST.Margin = new Padding(3, 3, 3, 0);
            this.ClaimsLST.MultiSelect = false;
            this.ClaimsLST.Name = "ClaimsLST";
            this.ClaimsLST.ReadOnly = true;
            this.ClaimsLST.RowHeadersWidth = 25;
            this.ClaimsLST.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.ClaimsLST.RowTemplate.Height = 16;
            this.ClaimsLST.RowTemplate.Resizable = DataGridViewTriState.False;
            this.ClaimsLST.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ClaimsLST.Size = new Size(776, 256);
            this.ClaimsLST.TabIndex = 47;
            this.ClaimsLST.CellDoubleClick += new DataGridViewCellEventHandler(this.ClaimsLST_CellDoubleClick);
            this.ClaimsLST.CellFormatting += new DataGridViewCellFormattingEventHandler(this.ClaimsLST_CellFormatting);
            this.ClaimsLST.RowEnter += new DataGridViewCellEventHandler(this.ClaimsLST_RowEnter);
            //
            // DateSent
            //
            this.DateSent.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.DateSent.DataPropertyName = "Date";
            dataGridViewCellStyle3.Format = "MM/dd/yy";
            dataGridViewCellStyle3.NullValue = null;
            this.DateSent.DefaultCellStyle = dataGridViewCellStyle3;
            this.DateSent.HeaderText = "Date";
            this.DateSent.Name = "DateSent";
            this.DateSent.ReadOnly = true;
            this.DateSent.Width = 54;
            //
            // SubscriberName
            //
            this.SubscriberName.DataPropertyName = "SubscriberName";
            this.SubscriberName.HeaderText = "Subscriber Name";
            this.SubscriberName.Name = "SubscriberName";
            this.SubscriberName.ReadOnly = true;
            this.SubscriberName.Width = 122;
            //
            // SubscriberId
            //
            this.SubscriberId.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.SubscriberId.DataPropertyName = "SubscriberID";
            this.SubscriberId.HeaderText = "Subscriber ID";
            this.SubscriberId.Name = "SubscriberId";
            this.SubscriberId.ReadOnly = true;
            this.SubscriberId.Width = 80;
            //
            // PatientName
            //
            this.PatientName.DataPropertyName = "PatientName";
            this.PatientName.HeaderText = "Patient Name";
            this.PatientName.Name = "PatientName";
            this.PatientName.ReadOnly = true;
            this.PatientName.Width = 112;
            //
            // PatientBDay
            //
            this.PatientBDay.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.PatientBDay.DataPropertyName = "PatientBirthday";
            dataGridViewCellStyle4.Format = "MM/dd/yy";
            dataGridViewCellStyle4.NullValue = null;
            this.PatientBDay.DefaultCellStyle = dataGridViewCellStyle4;
            this.PatientBDay.HeaderText = "Birth";
            this.PatientBDay.Name = "PatientBDay";
            this.PatientBDay.ReadOnly = true;
            this.PatientBDay.Width = 54;
            //
            // InsCarrier
            //
            this.InsCarrier.DataPropertyName = "InsCarrierName";
            this.InsCarrier.HeaderText = "Insurance Carrier";
            this.InsCarrier.Name = "InsCarrier";
            this.InsCarrier.ReadOnly = true;
            this.InsCarrier.Width = 142;
            //
            // InsType
            //
            this.InsType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.InsType.DataPropertyName = "InsType";
            this.InsType.HeaderText = "Pri/Sec";
            this.InsType.Name = "InsType";
            this.InsType.ReadOnly = true;
            this.InsType.Width = 50;
            //
            // Status
            //
            this.Status.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Status.DataPropertyName = "ClaimStatus";
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Width = 59;
            //
            // BilledAmt
            //
            this.BilledAmt.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.BilledAmt.DataPropertyName = "Billed";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            this.BilledAmt.DefaultCellStyle = dataGridViewCellStyle5;
            this.BilledAmt.HeaderText = "Billed Amt";
            this.BilledAmt.Name = "BilledAmt";
            this.BilledAmt.ReadOnly = true;
            this.BilledAmt.Width = 75;
            //
            // SelectPatientLBL
            //
            this.SelectPatientLBL.AutoSize = true;
            this.SelectPatientLBL.ForeColor = Color.Black;
            this.SelectPatientLBL.Location = new Point(607, 11);
            this.SelectPatientLBL.Name = "SelectPatientLBL";
            this.SelectPatientLBL.Size = new Size(76, 13);
            this.SelectPatientLBL.TabIndex = 46;
            this.SelectPatientLBL.Text = "Se&lect Patient:";
            //
            // SelectPatientBTN
            //
            this.SelectPatientBTN.ForeColor = Color.Black;
            this.SelectPatientBTN.Location = new Point(755, 25);
            this.SelectPatientBTN.Name = "SelectPatientBTN";
            this.SelectPatientBTN.Size = new Size(32, 23);
            this.SelectPatientBTN.TabIndex = 44;
            this.SelectPatientBTN.Text = ">...";
            this.SelectPatientBTN.UseVisualStyleBackColor = true;
            this.SelectPatientBTN.Click += new EventHandler(this.SelectPatientBTN_Click);
            //
            // SelectInsBTN
            //
            this.SelectInsBTN.ForeColor = Color.Black;
            this.SelectInsBTN.Location = new Point(157, 25);
            this.SelectInsBTN.Name = "SelectInsBTN";
            this.SelectInsBTN.Size = new Size(32, 23);
            this.SelectInsBTN.TabIndex = 39;
            this.SelectInsBTN.Text = ">...";
            this.SelectInsBTN.UseVisualStyleBackColor = true;
            this.SelectInsBTN.Click += new EventHandler(this.SelectInsBTN_Click);
            //
            // SelectInsTXT
            //
            this.SelectInsTXT.Location = new Point(11, 26);
            this.SelectInsTXT.MaximumSize = new Size(144, 4);
            this.SelectInsTXT.Name = "SelectInsTXT";
            this.SelectInsTXT.Size = new Size(144, 20);
            this.SelectInsTXT.TabIndex = 1;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(11, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(121, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Insurance Carrier Name:";
            //
            // dataGridViewTextBoxColumn1
            //
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Date";
            dataGridViewCellStyle6.Format = "MM/dd/yy";
            dataGridViewCellStyle6.NullValue = null;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn1.HeaderText = "Date";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 54;
            //
            // dataGridViewTextBoxColumn2
            //
            this.dataGridViewTextBoxColumn2.DataPropertyName = "SubscriberName";
            this.dataGridViewTextBoxColumn2.HeaderText = "Subscriber Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 122;
            //
            // dataGridViewTextBoxColumn3
            //
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "SubscriberID";
            this.dataGridViewTextBoxColumn3.HeaderText = "Subscriber ID";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 80;
            //
            // dataGridViewTextBoxColumn4
            //
            this.dataGridViewTextBoxColumn4.DataPropertyName = "PatientName";
            this.dataGridViewTextBoxColumn4.HeaderText = "Patient Name";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 102;
            //
            // dataGridViewTextBoxColumn5
            //
            this.dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn5.DataPropertyName = "PatientBirthday";
            dataGridViewCellStyle7.Format = "MM/dd/yy";
            dataGridViewCellStyle7.NullValue = null;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewTextBoxColumn5.HeaderText = "Birth";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 54;
            //
            // dataGridViewTextBoxColumn6
            //
            this.dataGridViewTextBoxColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "PaymentTypeStr";
            this.dataGridViewTextBoxColumn6.HeaderText = "Pri/Sec";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Width = 60;
            //
            // dataGridViewTextBoxColumn7
            //
            this.dataGridViewTextBoxColumn7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn7.DataPropertyName = "InsCarrierName";
            this.dataGridViewTextBoxColumn7.HeaderText = "Insurance Carrier";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Width = 142;
            //
            // dataGridViewTextBoxColumn8
            //
            this.dataGridViewTextBoxColumn8.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn8.DataPropertyName = "EStatusStr";
            this.dataGridViewTextBoxColumn8.HeaderText = "Status";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.Width = 59;
            //
            // dataGridViewTextBoxColumn9
            //
            this.dataGridViewTextBoxColumn9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn9.DataPropertyName = "Billed";
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N2";
            dataGridViewCellStyle8.NullValue = null;
            this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn9.HeaderText = "Billed Amt";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.Width = 75;
            //
            // FindClaim
            //
            this.AcceptButton = this.OkBTN;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBTN;
            this.ClientSize = new Size(798, 365);
            this.ControlBox = false;
            this.Controls.Add(this.mainPanel);
            this.Name = "FindClaim";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find Claim in Pelnero";
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((ISupportInitialize)(this.ClaimsLST)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
