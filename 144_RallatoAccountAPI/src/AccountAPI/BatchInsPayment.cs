using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Rallato.AccountAPI.Data;
using Rallato.Common.Claims;
using Rallato.Common.Finance;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist.EOB;
using Rallato.PORep.EOB;
using Rallato.PORep.Production;
using InsPaymentRecord = Rallato.PORep.Finance.InsPaymentRecord;

namespace AccountAPI
{
    /// <summary>
    /// The batch insurance payment window that the native ledger opens through 278's
    /// ShowBatchInsurancePaymentsWrapper: one carrier check (date, check and bank number) posted over
    /// the claims it pays. The claims are listed by carrier or by guarantor (AccountManager), or, for
    /// electronic EOBs, from the remittances not yet processed; the chosen claim's procedures take the
    /// paid amounts, and Post writes the insurance payment, the procedures' paid amounts and the claim.
    /// </summary>
    public class BatchInsPayment : Form
    {
        private readonly AccountManager m_AccountManager = new AccountManager();
        private readonly bool m_Electronic;
        private SortableBindingList<AccountAPI.Data.ClaimData> m_Claims = new SortableBindingList<AccountAPI.Data.ClaimData>();
        private SortableBindingList<ProcedureData> m_Procedures = new SortableBindingList<ProcedureData>();

        private readonly TextBox InsCarrierTXT = new TextBox { Left = 80, Top = 10, Width = 200 };
        private readonly RadioButton DentalRB = new RadioButton { Text = "Dental", Left = 290, Top = 10, Width = 70, Checked = true };
        private readonly RadioButton MedicalRB = new RadioButton { Text = "Medical", Left = 360, Top = 10, Width = 75 };
        private readonly Button FindInsBTN = new Button { Text = "Find by Carrier", Left = 440, Top = 8, Width = 120 };
        private readonly Button FindGuarBTN = new Button { Text = "Find by Guarantor", Left = 570, Top = 8, Width = 130 };
        private readonly DateTimePicker PaymentDateDT = new DateTimePicker { Left = 80, Top = 42, Width = 120, Format = DateTimePickerFormat.Short };
        private readonly TextBox CheckNumTXT = new TextBox { Left = 270, Top = 42, Width = 100 };
        private readonly TextBox BankNumTXT = new TextBox { Left = 430, Top = 42, Width = 100 };
        private readonly DataGridView ClaimsLST = new DataGridView { Left = 10, Top = 76, Width = 760, Height = 200 };
        private readonly DataGridView ProceduresLST = new DataGridView { Left = 10, Top = 286, Width = 760, Height = 170 };
        private readonly Label TotalLBL = new Label { Left = 10, Top = 466, Width = 560, Height = 40 };
        private readonly Button PostBTN = new Button { Text = "&Post", Left = 590, Top = 466, Width = 85 };
        private readonly Button CloseBTN = new Button { Text = "&Close", Left = 685, Top = 466, Width = 85, DialogResult = DialogResult.Cancel };

        internal BatchInsPayment(bool bInitForElectronic)
        {
            m_Electronic = bInitForElectronic;
            m_AccountManager.IncludeInsCarrierInClaimData = true;
            Text = bInitForElectronic ? "Batch Insurance Payments - Electronic EOBs" : "Batch Insurance Payments";
            ClientSize = new System.Drawing.Size(780, 516);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            CancelButton = CloseBTN;
            Controls.AddRange(new Control[] {
                new Label { Text = "Carrier", Left = 10, Top = 13, Width = 65 }, InsCarrierTXT, DentalRB, MedicalRB, FindInsBTN, FindGuarBTN,
                new Label { Text = "Date", Left = 10, Top = 45, Width = 65 }, PaymentDateDT,
                new Label { Text = "Check #", Left = 210, Top = 45, Width = 60 }, CheckNumTXT,
                new Label { Text = "Bank #", Left = 380, Top = 45, Width = 50 }, BankNumTXT,
                ClaimsLST, ProceduresLST, TotalLBL, PostBTN, CloseBTN });
            foreach (DataGridView grid in new[] { ClaimsLST, ProceduresLST })
            {
                grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.MultiSelect = false;
            }
            ClaimsLST.ReadOnly = true;
            ClaimsLST.SelectionChanged += (s, e) => LoadProcedures();
            ProceduresLST.CellEndEdit += (s, e) => ShowTotals();
            ProceduresLST.DataError += (s, e) => { MessageBox.Show(this, "Enter an amount such as 12.34.", Text); e.Cancel = true; };
            FindInsBTN.Click += (s, e) => ShowClaims(m_AccountManager.FindClaimsByInsuranceCarrier(DentalRB.Checked, InsCarrierTXT.Text, DateTime.MinValue));
            FindGuarBTN.Click += (s, e) => { string name; ShowClaims(m_AccountManager.FindClaimsByGuar(out name, null)); };
            PostBTN.Click += (s, e) => PostSelectedClaim();
            FindInsBTN.Enabled = FindGuarBTN.Enabled = InsCarrierTXT.Enabled = !bInitForElectronic;
            if (bInitForElectronic)
            {
                ShowClaims(LoadUnpostedEOBClaims());
            }
        }

        /// <summary>Opens the window (modal) over the native module.</summary>
        public static void Launch(IntPtr hInst, bool bInitForElectronic)
        {
            using (BatchInsPayment form = new BatchInsPayment(bInitForElectronic))
            {
                form.ShowDialog();
            }
        }

        internal SortableBindingList<AccountAPI.Data.ClaimData> Claims => m_Claims;

        internal SortableBindingList<ProcedureData> Procedures => m_Procedures;

        /// <summary>The claims of the remittances not yet processed (electronic EOBs).</summary>
        internal SortableBindingList<AccountAPI.Data.ClaimData> LoadUnpostedEOBClaims()
        {
            var list = new SortableBindingList<AccountAPI.Data.ClaimData>();
            foreach (EOBClaimBatchRecord batch in EOBClaimBatchRecord.SelectByPayorNameANDNotProcessed(string.Empty))
            {
                foreach (EOBClaim eobClaim in EOBClaim.LoadByEOBID(batch.EOBID))
                {
                    list.Add(m_AccountManager.LoadEOBClaimData(eobClaim));
                }
            }
            m_AccountManager.SetEOBDisplay(0);
            return list;
        }

        internal void ShowClaims(SortableBindingList<AccountAPI.Data.ClaimData> claims)
        {
            // A cancelled search hands back null and leaves the list as it was.
            if (claims == null)
                return;
            m_Claims = claims;
            ClaimsLST.DataSource = m_Claims;
            LoadProcedures();
        }

        private AccountAPI.Data.ClaimData SelectedClaim =>
            ClaimsLST.CurrentRow != null && ClaimsLST.CurrentRow.Index < m_Claims.Count ? m_Claims[ClaimsLST.CurrentRow.Index] : null;

        internal void SelectClaim(int index)
        {
            ClaimsLST.CurrentCell = ClaimsLST.Rows[index].Cells[0];
            LoadProcedures();
        }

        private void LoadProcedures()
        {
            AccountAPI.Data.ClaimData claim = SelectedClaim;
            if (claim == null)
                m_Procedures = new SortableBindingList<ProcedureData>();
            else if (claim.EOBClaimID != 0)
                m_Procedures = m_AccountManager.GetEOBProcedures(claim, m_AccountManager.CalculateItemizedEOBPayments(claim));
            else
                m_Procedures = m_AccountManager.GetProcedureList(claim);
            ProceduresLST.DataSource = m_Procedures;
            foreach (DataGridViewColumn column in ProceduresLST.Columns)
            {
                column.ReadOnly = column.DataPropertyName != "Paid";
                column.Visible = column.DataPropertyName != "Dirty" && column.DataPropertyName != "UseCalculationForAdjustments";
            }
            ShowTotals();
        }

        private void ShowTotals()
        {
            int posted = 0, skipped = 0;
            decimal paid = 0, adjusted = 0, skippedAmount = 0;
            m_AccountManager.CalculatePaidClaimsTotal(m_Claims, ref posted, ref skipped, ref paid, ref adjusted, ref skippedAmount);
            TotalLBL.Text = string.Format("This claim: {0}    Posted claims: {1} ({2:N2})    Not posted: {3}",
                m_AccountManager.CalculateTotal(m_Procedures), posted, paid, skipped);
        }

        /// <summary>
        /// Posts the paid amounts of the chosen claim's procedures as one insurance payment of the
        /// batch's check. A negative amount or a claim already posted is refused with a message,
        /// and nothing is written. Gives the payment's id (0 when nothing was posted).
        /// </summary>
        internal int PostSelectedClaim()
        {
            AccountAPI.Data.ClaimData claimData = SelectedClaim;
            if (claimData == null || claimData.ClaimID == 0)
            {
                MessageBox.Show(this, "Select a claim of the practice to post the payment to.", Text);
                return 0;
            }
            if (claimData.PaidStatus == AccountAPI.Data.PaidStatus.POSTED)
            {
                MessageBox.Show(this, "This claim's payment is posted already.", Text);
                return 0;
            }
            decimal total;
            try
            {
                foreach (ProcedureData procedure in m_Procedures)
                    m_AccountManager.ValidateStrAmount(procedure.Paid.ToString(), false);
                total = m_AccountManager.ValidateStrAmount(m_AccountManager.CalculateTotal(m_Procedures), false);
            }
            catch (FormatException ex)
            {
                MessageBox.Show(this, ex.Message, Text);
                return 0;
            }
            int paymentId = PostClaimPayment(claimData, m_Procedures, PaymentDateDT.Value.Date, CheckNumTXT.Text.Trim(), BankNumTXT.Text.Trim(), total);
            m_AccountManager.RefreshClaim(claimData, PaymentDateDT.Value.Date, BankNumTXT.Text.Trim(), CheckNumTXT.Text.Trim());
            ClaimsLST.Refresh();
            ShowTotals();
            return paymentId;
        }

        private static int PostClaimPayment(AccountAPI.Data.ClaimData claimData, IEnumerable<ProcedureData> procedures, DateTime date, string checkNum, string bankNum, decimal total)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open();
                ClaimRecord claim = con.GetEntity<ClaimRecord>(claimData.ClaimID);
                bool secondary = claim.InsType == EClaimInsType.SecondaryDentalClaim || claim.InsType == EClaimInsType.SecondaryMedicalClaim;
                var payment = new InsPaymentRecord
                {
                    PatId = claim.PatientId,
                    GuarId = claim.GuarId,
                    ClaimId = claim.ClaimId,
                    InsPayType = EPaymentType.CheckPayment,
                    Date = date,
                    ProviderId = claim.ProviderId,
                    CreateDate = DateTime.Now,
                    Amount = -total, // a credit in the ledger, as the readers of insurance payments take it
                    CheckNumber = checkNum,
                };
                byte[] bank = Encoding.ASCII.GetBytes(bankNum);
                Array.Copy(bank, payment.BankNum, Math.Min(bank.Length, payment.BankNum.Length - 1));
                payment.Insert(con);

                string column = secondary ? "amtsecinspaid" : "amtpriminspaid";
                foreach (ProcedureData procedure in procedures)
                {
                    con.ExecuteSQLNonQuery("UPDATE admin.fullproclog SET " + column + " = ? WHERE procid = ?",
                        new SPParamTuple("@paid", procedure.Paid), new SPParamTuple("@procid", procedure.ProcedureID));
                }

                claim.Status = EClaimStatus.Paid;
                claim.DateReceived = date;
                claim.TotalReceived += total;
                claim.Update(con);

                if (claimData.EOBClaimID != 0)
                {
                    EOBClaim eobClaim = new EOBClaim(con, claimData.EOBClaimID);
                    eobClaim.EStatus = EEOBeStatusType.EOBeStatusPosted;
                    eobClaim.PaymentTotal = total;
                    eobClaim.AdjustmentTotal = procedures.Sum(p => p.Adjustment);
                    eobClaim.DbUpdate(con);
                }
                return payment.PaymentId;
            }
        }
    }
}
