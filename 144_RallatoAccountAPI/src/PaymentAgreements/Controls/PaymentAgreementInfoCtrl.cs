/*
 * Shows a payment agreement's figures as a seven-column grid of bordered labels, with a gray
 * header row over a white value row. Each numeric property keeps its value in a field and writes a
 * formatted copy to its value label, so getters return the stored number rather than the label
 * text. The missed-payment and past-due setters turn their label red for any nonzero value, and
 * restore the color saved at construction for zero.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.AccountAPI.PaymentAgreements.Controls
{
    public class PaymentAgreementInfoCtrl : UserControl
    {
        private decimal _remBal;
        public decimal BalanceRemaining
        {
            get { return _remBal; }
            set
            {
                _remBal = value;
                // F2 always shows two decimal places and rounds extra digits, e.g. 12.5 shows as
                // 12.50 and 3.456 as 3.46.
                BalanceRemainingText.Text = value.ToString("F2");
            }
        }

        private int _remPmts;
        public int RemainingNumOfPayments
        {
            get { return _remPmts; }
            set
            {
                _remPmts = value;
                RemainingNumOfPmtsText.Text = value.ToString();
            }
        }

        private int _missedPmts;
        public int MissedPayments
        {
            get { return _missedPmts; }
            set
            {
                _missedPmts = value;
                // Any nonzero count, negative included, is flagged red.
                if (_missedPmts != 0)
                {
                    MissedPaymentsText.ForeColor = Color.Red;
                }
                else
                {
                    MissedPaymentsText.ForeColor = _originalForeColor;
                }
                MissedPaymentsText.Text = value.ToString();
            }
        }

        private decimal _intervalPmt;
        public decimal IntervalPayment
        {
            get { return _intervalPmt; }
            set
            {
                _intervalPmt = value;
                // Shown in the column headed by IntervalLbl, whose text the Interval property can
                // replace.
                WeeklyPaymentText.Text = value.ToString("F2");
            }
        }

        private decimal _amtPastDue;
        public decimal AmountPastDue
        {
            get { return _amtPastDue; }
            set
            {
                _amtPastDue = value;
                AmountPastDueText.Text = value.ToString("F2");
                // The test uses the stored decimal, not the rounded text, so 0.001 displays as
                // 0.00 yet still turns red.
                if (_amtPastDue != 0)
                {
                    AmountPastDueText.ForeColor = Color.Red;
                }
                else
                {
                    AmountPastDueText.ForeColor = _originalForeColor;
                }
            }
        }

        private decimal _pmtDue;
        public decimal PaymentDue
        {
            get { return _pmtDue; }
            set
            {
                _pmtDue = value;
                PaymentDueText.Text = value.ToString("F2");
            }
        }

        /// <summary>
        /// No backing field: the label holds the only copy, unformatted.
        /// </summary>
        public string DueDate
        {
            get { return DueDateText.Text; }
            set { DueDateText.Text = value; }
        }

        /// <summary>
        /// Overwrites the column 3 header, which starts as Weekly Payment.
        /// </summary>
        public string Interval
        {
            get { return IntervalLbl.Text; }
            set { IntervalLbl.Text = value; }
        }
        /// <summary>
        /// Default text color used by both highlighting setters to undo the red.
        /// </summary>
        private Color _originalForeColor;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label DueDateText;
        private Label PaymentDueText;
        private Label AmountPastDueText;
        private Label WeeklyPaymentText;
        private Label MissedPaymentsText;
        private Label RemainingNumOfPmtsText;
        private Label BalanceRemainingText;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label IntervalLbl;
        private Label label5;
        private Label label6;
        private Label label7;

        public PaymentAgreementInfoCtrl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the label; neither highlighted label
            // gets a ForeColor there, so this one color serves both.
            _originalForeColor = AmountPastDueText.ForeColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared cell style; because the label is docked to fill its table cell, the layout
        /// controls its final bounds.
        /// </summary>
        private static void SetupCell(Label label, string name, Color backColor, Point location, Size size, int tabIndex)
        {
            label.BackColor = backColor;
            label.BorderStyle = BorderStyle.FixedSingle;
            label.Dock = DockStyle.Fill;
            label.Location = location;
            label.Margin = new Padding(0);
            label.Name = name;
            label.Size = size;
            label.TabIndex = tabIndex;
            label.TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Column percentages sum to 100, and the value row fills whatever the fixed 30-pixel
        /// header row leaves.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            DueDateText = new Label();
            PaymentDueText = new Label();
            AmountPastDueText = new Label();
            WeeklyPaymentText = new Label();
            MissedPaymentsText = new Label();
            RemainingNumOfPmtsText = new Label();
            BalanceRemainingText = new Label();
            label7 = new Label();
            label6 = new Label();
            label5 = new Label();
            IntervalLbl = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();

            tableLayoutPanel1.ColumnCount = 7;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 22f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 11f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10f));
            tableLayoutPanel1.Controls.Add(DueDateText, 6, 1);
            tableLayoutPanel1.Controls.Add(PaymentDueText, 5, 1);
            tableLayoutPanel1.Controls.Add(AmountPastDueText, 4, 1);
            tableLayoutPanel1.Controls.Add(WeeklyPaymentText, 3, 1);
            tableLayoutPanel1.Controls.Add(MissedPaymentsText, 2, 1);
            tableLayoutPanel1.Controls.Add(RemainingNumOfPmtsText, 1, 1);
            tableLayoutPanel1.Controls.Add(BalanceRemainingText, 0, 1);
            tableLayoutPanel1.Controls.Add(label7, 6, 0);
            tableLayoutPanel1.Controls.Add(label6, 5, 0);
            tableLayoutPanel1.Controls.Add(label5, 4, 0);
            tableLayoutPanel1.Controls.Add(IntervalLbl, 3, 0);
            tableLayoutPanel1.Controls.Add(label3, 2, 0);
            tableLayoutPanel1.Controls.Add(label2, 1, 0);
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.Size = new Size(579, 67);
            tableLayoutPanel1.TabIndex = 0;

            SetupCell(DueDateText, "DueDateText", Color.White, new Point(517, 30), new Size(62, 37), 13);
            SetupCell(PaymentDueText, "PaymentDueText", Color.White, new Point(460, 30), new Size(57, 37), 12);
            SetupCell(AmountPastDueText, "AmountPastDueText", Color.White, new Point(374, 30), new Size(86, 37), 11);
            SetupCell(WeeklyPaymentText, "WeeklyPaymentText", Color.White, new Point(288, 30), new Size(86, 37), 10);
            SetupCell(MissedPaymentsText, "MissedPaymentsText", Color.White, new Point(225, 30), new Size(63, 37), 9);
            SetupCell(RemainingNumOfPmtsText, "RemainingNumOfPmtsText", Color.White, new Point(98, 30), new Size(127, 37), 8);
            SetupCell(BalanceRemainingText, "BalanceRemainingText", Color.White, new Point(0, 30), new Size(98, 37), 7);

            SetupCell(label7, "label7", Color.LightGray, new Point(517, 0), new Size(62, 30), 6);
            label7.Text = "Due Date";
            SetupCell(label6, "label6", Color.LightGray, new Point(460, 0), new Size(57, 30), 5);
            label6.Text = "Payment Due";
            SetupCell(label5, "label5", Color.LightGray, new Point(374, 0), new Size(86, 30), 4);
            label5.Text = "Amount Past Due";
            SetupCell(IntervalLbl, "IntervalLbl", Color.LightGray, new Point(288, 0), new Size(86, 30), 3);
            IntervalLbl.Text = "Weekly Payment";
            SetupCell(label3, "label3", Color.LightGray, new Point(225, 0), new Size(63, 30), 2);
            label3.Text = "Missed Payments";
            SetupCell(label2, "label2", Color.LightGray, new Point(98, 0), new Size(127, 30), 1);
            label2.Text = "Remaining # of Payments";
            SetupCell(label1, "label1", Color.LightGray, new Point(0, 0), new Size(98, 30), 0);
            label1.Text = "Balance Remaining";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "PaymentAgreementInfoCtrl";
            Size = new Size(579, 67);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
