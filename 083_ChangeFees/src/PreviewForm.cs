/*
 * Previews fee changes before they are applied. A dropdown lists mappings between fee columns from
 * a text file and database fee schedules. Choosing a mapping fills a list view with each procedure
 * code's current fee and its fee from the file column. When the form is shown, a background worker
 * builds these joined lists for every mapped column, keyed by fee schedule id. Until that
 * finishes, rows are computed on demand. The Close button cancels the worker if it is still
 * running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ChangeFees
{
    public class PreviewForm : Form
    {
        /// <summary>
        /// Bound to the dropdown and also walked by the worker. An entry with ColumnFeeNumber 0 has
        /// no file column.
        /// </summary>
        List<ColumnFeeToPelneroMapping> m_mapping;
        DatabaseData m_DbData;
        /// <summary>
        /// Indexed by the same column number as TextFileFeeInfo.Fees, so a mapping's
        /// ColumnFeeNumber picks both the label text and the fee.
        /// </summary>
        string[] m_columnNames;
        List<TextFileFeeInfo> m_feeInfo;
        /// <summary>
        /// Stays null until the worker has built every list. A cancelled or failed run leaves it
        /// null, and PopulateListView then joins on demand.
        /// </summary>
        Dictionary<int, List<JoinResult>> m_ProcLists;


        BackgroundWorker bwGetProcLists = new BackgroundWorker();
        /// <summary>
        /// RunWorkerCompleted sets this after a normal end and also after a cancelled or failed
        /// run.
        /// </summary>
        bool bwCompleted = false;

        private IContainer components = null;
        private ListView PreviewListview;
        private ColumnHeader columnCode;
        private ColumnHeader columnBefore;
        private ColumnHeader columnAfter;
        private Button okButton;
        private ComboBox RallatoFeeSchedCB;
        private Label CanadaFeeGuideName;
        private Label label1;
        private Label label2;


        public PreviewForm(DatabaseData databaseData, List<ColumnFeeToPelneroMapping> mapping, string[] columnNames, List<TextFileFeeInfo> feeInfo)
        {
            m_mapping = mapping;
            m_DbData = databaseData;
            m_columnNames = columnNames;
            m_feeInfo = feeInfo;

            InitializeComponent();

            RallatoFeeSchedCB.DataSource = m_mapping;
            RallatoFeeSchedCB.DisplayMember = "PelneroFeeName";
            RallatoFeeSchedCB.ValueMember = "PelneroFeeId";

            bwGetProcLists.WorkerSupportsCancellation = true;
            bwGetProcLists.DoWork += BwGetProcLists_DoWork;
            bwGetProcLists.RunWorkerCompleted += BwGetProcLists_RunWorkerCompleted;

        }

        private void BwGetProcLists_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bwCompleted = true;
        }

        /// <summary>
        /// Runs off the UI thread. It builds the complete dictionary in a local variable and
        /// publishes it in one assignment at the end.
        /// </summary>
        private void BwGetProcLists_DoWork(object sender, DoWorkEventArgs e)
        {
            Dictionary<int, List<JoinResult>> procLists = new Dictionary<int, List<JoinResult>>();
            foreach (ColumnFeeToPelneroMapping map in m_mapping)
            {
                // Cancellation is checked once per mapping, so a join already in progress runs to
                // completion before the worker stops.
                if (bwGetProcLists.CancellationPending)
                    return;

                if (map.ColumnFeeNumber > 0)
                {

                    // An inner join on ProcCodeId, so codes present on only one side are left out.
                    // Example: a mapping of column 3 to schedule 5 yields (ADACode, that
                    // procedure's fee for schedule 5 or 0 if none, Fees[3]).
                    var procs = m_DbData.GetAllFeeInfo()
                    .Join(m_feeInfo, feeSchedItem => feeSchedItem.ProcCodeId, txtFeeInfo => txtFeeInfo.ProcCodeId,
                                (feeSchedItem, txtFeeInfo) => new JoinResult(feeSchedItem.ADACode, feeSchedItem.GetFee((short)map.PelneroFeeId), txtFeeInfo.Fees[map.ColumnFeeNumber]));

                    // A duplicate PelneroFeeId makes Add throw. That ends the run with m_ProcLists
                    // still null.
                    procLists.Add(map.PelneroFeeId, procs.ToList());
                }
            }
            m_ProcLists = procLists;
        }

        private void RallatoFeeSchedCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null SelectedItem throws here and lands in the NullReferenceException handler
                // below.
                int selectedFeeNum = ((ColumnFeeToPelneroMapping)(RallatoFeeSchedCB.SelectedItem)).ColumnFeeNumber;
                if (selectedFeeNum == 0)
                {
                    CanadaFeeGuideName.Text = "No Fee Guide Selected";
                    PreviewListview.Items.Clear();
                }
                else
                {
                    // If the column number is past the end of m_columnNames, the general handler
                    // below clears the view and shows the error.
                    CanadaFeeGuideName.Text = m_columnNames[selectedFeeNum];
                    UpdateProcedureList();
                }
            }
            catch (NullReferenceException) // User selected <None> in fee schedule DD
            {
                CanadaFeeGuideName.Text = "";
            }
            catch (Exception ex)
            {
                CanadaFeeGuideName.Text = "";
                PreviewListview.Items.Clear();
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Rebuilds the rows for one fee schedule and file column. It uses the worker's cached list
        /// when one exists, otherwise it runs the same join inline. A column number of 0 just
        /// leaves the view empty.
        /// </summary>
        public void PopulateListView(int FeeSchedId, int columnNumber)
        {
            int FeeCount = 0;
            int k = 0;


            PreviewListview.BeginUpdate();
            try
            {
                PreviewListview.Items.Clear();      // must clear list view first

                // This return still reaches the finally block, so EndUpdate stays paired with
                // BeginUpdate.
                if (columnNumber == 0) return;      // 0th index in the listview container is <none>

                ListViewItem item = null;           // declare the variable for a listview item

                // If the cache exists but has no entry for FeeSchedId, the lookup throws
                // KeyNotFoundException to the caller.
                var procs = (m_ProcLists == null) ? m_DbData.GetAllFeeInfo()
                        .Join(m_feeInfo, feeSchedItem => feeSchedItem.ProcCodeId, txtFeeInfo => txtFeeInfo.ProcCodeId,
                                    (feeSchedItem, txtFeeInfo) => new JoinResult(feeSchedItem.ADACode, feeSchedItem.GetFee((short)FeeSchedId), txtFeeInfo.Fees[columnNumber]))
                    : m_ProcLists[FeeSchedId];



                foreach (JoinResult info in procs) // loop through all the joined procedure fee items
                {
                    string afterValue;
                    // A negative file fee is not used as a new fee; the current fee is repeated in
                    // the After column instead. "C" formats with the current culture, for example
                    // 12.5 as $12.50 in an en-CA culture.
                    if (info.AfterFee >= 0) // we want to use the fee value from the text file fee schedule
                        afterValue = info.AfterFee.ToString("C");
                    else
                        afterValue = info.BeforeFee.ToString("C"); // just print out the before value to the display for copying.

                    item = new ListViewItem(new string[] { info.ADACode, info.BeforeFee.ToString("C"), afterValue });

                    PreviewListview.Items.Add(item);     // add item to list view
                    FeeCount++;
                }

                // k stays 0, so the first row is selected whenever any rows were added.
                if (FeeCount > 0)
                    PreviewListview.Items[k].Selected = true; // select the first element
            }
            finally
            {
                PreviewListview.EndUpdate();
            }
        }

        /// <summary>
        /// Passes both ids of the selected mapping to PopulateListView, or clears the view when the
        /// mapping has no file column.
        /// </summary>
        private void UpdateProcedureList()
        {
            if (RallatoFeeSchedCB.SelectedItem != null)
            {
                int selectedFeeNum = ((ColumnFeeToPelneroMapping)(RallatoFeeSchedCB.SelectedItem)).ColumnFeeNumber;

                if (selectedFeeNum > 0) // we are not sure if the user selects  "<none>" as a selection
                {
                    PopulateListView(((ColumnFeeToPelneroMapping)(RallatoFeeSchedCB.SelectedItem)).PelneroFeeId, 
                        ((ColumnFeeToPelneroMapping)(RallatoFeeSchedCB.SelectedItem)).ColumnFeeNumber);
                }
                else
                {
                    PreviewListview.Items.Clear();
                }
            }
        }

        /// <summary>
        /// The button's DialogResult closes the form. This only requests cancellation, which the
        /// worker notices at its next mapping.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (!bwCompleted)
                bwGetProcLists.CancelAsync();
        }

        /// <summary>
        /// The worker starts once, after the form first appears.
        /// </summary>
        private void PreviewForm_Shown(object sender, EventArgs e)
        {
            bwGetProcLists.RunWorkerAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PreviewListview = new System.Windows.Forms.ListView();
            this.columnCode = new System.Windows.Forms.ColumnHeader();
            this.columnBefore = new System.Windows.Forms.ColumnHeader();
            this.columnAfter = new System.Windows.Forms.ColumnHeader();
            this.okButton = new System.Windows.Forms.Button();
            this.RallatoFeeSchedCB = new System.Windows.Forms.ComboBox();
            this.CanadaFeeGuideName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PreviewListview
            // 
            this.PreviewListview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviewListview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnCode,
            this.columnBefore,
            this.columnAfter});
            this.PreviewListview.GridLines = true;
            this.PreviewListview.LabelWrap = false;
            this.PreviewListview.Location = new System.Drawing.Point(15, 73);
            this.PreviewListview.MultiSelect = false;
            this.PreviewListview.Name = "PreviewListview";
            this.PreviewListview.Size = new System.Drawing.Size(372, 336);
            this.PreviewListview.TabIndex = 4;
            this.PreviewListview.UseCompatibleStateImageBehavior = false;
            this.PreviewListview.View = System.Windows.Forms.View.Details;
            // 
            // columnCode
            // 
            this.columnCode.Text = "Code";
            this.columnCode.Width = 125;
            // 
            // columnBefore
            // 
            this.columnBefore.Text = "Before";
            this.columnBefore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnBefore.Width = 90;
            // 
            // columnAfter
            // 
            this.columnAfter.Text = "After";
            this.columnAfter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnAfter.Width = 90;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(276, 415);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(108, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "Close";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // RallatoFeeSchedCB
            // 
            this.RallatoFeeSchedCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RallatoFeeSchedCB.FormattingEnabled = true;
            this.RallatoFeeSchedCB.Location = new System.Drawing.Point(12, 33);
            this.RallatoFeeSchedCB.Name = "RallatoFeeSchedCB";
            this.RallatoFeeSchedCB.Size = new System.Drawing.Size(162, 21);
            this.RallatoFeeSchedCB.TabIndex = 1;
            this.RallatoFeeSchedCB.SelectedIndexChanged += new System.EventHandler(this.RallatoFeeSchedCB_SelectedIndexChanged);
            // 
            // CanadaFeeGuideName
            // 
            this.CanadaFeeGuideName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CanadaFeeGuideName.Location = new System.Drawing.Point(196, 33);
            this.CanadaFeeGuideName.Name = "CanadaFeeGuideName";
            this.CanadaFeeGuideName.Size = new System.Drawing.Size(188, 21);
            this.CanadaFeeGuideName.TabIndex = 3;
            this.CanadaFeeGuideName.Text = "label1";
            this.CanadaFeeGuideName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Pelnero Fee Schedule";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(196, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Canada Fee Guide";
            // 
            // PreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 450);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CanadaFeeGuideName);
            this.Controls.Add(this.RallatoFeeSchedCB);
            this.Controls.Add(this.PreviewListview);
            this.Controls.Add(this.okButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreviewForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preview Changes";
            this.Shown += new System.EventHandler(this.PreviewForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Pairs a text-file fee column number with a database fee schedule id and display name.
    /// </summary>
    public class ColumnFeeToPelneroMapping
    {
        public ColumnFeeToPelneroMapping(int columnNum, int pelneroFeeId, string pelneroFeeName)
        {
            ColumnFeeNumber = columnNum;
            PelneroFeeId = pelneroFeeId;
            PelneroFeeName = pelneroFeeName;
        }

        public ColumnFeeToPelneroMapping()
        {
        }

        public int ColumnFeeNumber { get; set; } // fee guide column
        public int PelneroFeeId { get; set; } // Pelnero fee sched Id

        /// <summary>
        /// JavaScriptSerializer skips this property, so only the two numbers are serialized.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public string PelneroFeeName { get; set; } // Pelnero fee sched name, not serialized for Json.
    }

    public class ColumnFee
    {
        public string ColumnFeeName { get; set; }
        public int ColumnFeeNumber { get; set; }

        public ColumnFee(string feeName, int columnNum)
        {
            ColumnFeeName = feeName;
            ColumnFeeNumber = columnNum;
        }
    }

    /// <summary>
    /// An item for easier lookup by fee code from the text file.
    /// </summary>
    public class TextFileFeeInfo
    {
        public TextFileFeeInfo()
        {
            ProcCodeId = 0;
            this.ADACode = "";
            this.Fees = null;
        }

        public TextFileFeeInfo(int procCodeId, string code, decimal[] txtFees)
        {
            this.ProcCodeId = procCodeId;
            this.ADACode = code;
            this.Fees = txtFees;
        }

        /// <summary>
        /// This is the ProcCode record Id item from PelneRo.
        /// </summary>
        public int ProcCodeId { get; set; }

        /// <summary>
        /// The ADACode associated with the Pelnero procedure code item.
        /// </summary>
        public string ADACode { get; set; }

        /// <summary>
        /// An array of fees from the text file.  Must be the same order as the text file so that fee sched column #s are correct.
        /// </summary>
        public decimal[] Fees { get;  set; }
    }


    /// <summary>
    /// An Item for easier lookup by fee code from the database fee schedule.
    /// </summary>
    public class FeeScheduleFeeInfo
    {
        /// <summary>
        /// An array of items for each fee (by fee sched Id) associated with the procedure code.
        /// </summary>
        public Dictionary<short, decimal> Fees { get; } = new Dictionary<short, decimal>();

        public FeeScheduleFeeInfo(int procCodeId, string code)
        {
            ProcCodeId = procCodeId;
            ADACode = code;
        }


        /// <summary>
        /// This is the ProcCode record Id item from PelneRo.
        /// </summary>
        public int ProcCodeId { get; set; }

        /// <summary>
        /// The ADACode associated with the Pelnero procedure code item.
        /// </summary>
        public string ADACode { get; set; }


        /// <summary>
        /// A missing schedule id raises KeyNotFoundException, which is swallowed so the fee reads
        /// as 0.
        /// </summary>
        public decimal GetFee(short index)
        {
            try
            {
                return Fees[index];
            }
            catch
            {
                return 0.0m;
            }
        }

        /// <summary>
        /// Adds the fee for a new schedule id or overwrites an existing one.
        /// </summary>
        public void SetFee(short index, decimal value)
        {
            if (Fees.ContainsKey(index))
            {
                Fees[index] = value;
            }
            else
            {
                Fees.Add(index, value);
            }
        }

    }

    /// <summary>
    /// One preview row: a procedure code with its current fee and its fee from the text file.
    /// </summary>
    public class JoinResult
    {
        public JoinResult(string adacode, decimal before, decimal after)
        {
            ADACode = adacode;
            BeforeFee = before;
            AfterFee = after;
        }

        public string ADACode { get; set; }
        public decimal BeforeFee { get; set; }
        public decimal AfterFee { get; set; }
    }
}
