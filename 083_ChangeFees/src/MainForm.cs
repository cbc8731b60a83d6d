/*
 * Lets the user pick a fee table text file from the database folder, parses its tab-separated rows
 * into per-procedure fee arrays, and maps each fee schedule to one column of that file through an
 * editable grid. The constructor lists the files, selects the first one, opens DatabaseData,
 * parses the file, builds the column choices and default mappings, then overlays mappings saved as
 * JSON in the options store. OK saves the mappings, exports a CSV backup of the fee schedules, and
 * runs UpdateData inside a ProgressForm, which updates fee schedules, payment tables or both
 * according to the radio buttons. Choosing another file re-parses it and resets the mappings to
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Helpers;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.Shared.Nondb;
using Rallato.POAssist;
using Rallato.Splash;
using Pelnero.DataAccess.Faircom;
using Rallato.PORep.ViewModels;
using Brivino.Core;
using System.Linq.Expressions;
using FeeSchedule;

namespace ChangeFees
{
    public class MainForm : Form
    {
        private IContainer components = null;
        private Label feeLabel;
        private ComboBox feeComboBox;
        private Label label2;
        private Button cancelButton;
        private Button okButton;
        private GroupBox groupBox1;
        private RadioButton btnBoth;
        private RadioButton btnPayTables;
        private RadioButton btnFeeSched;
        private DataGridView FeeGuidesDataGridView;
        private Button PreviewBtn;
        private Button ClearButton;
        private Button ResetButton;
        private Label CopyrightLabel;
        private DatabaseData m_databaseData;
        /// <summary>
        /// One entry per fee schedule in m_databaseData.FeeScheduleNames, in that list's order. The
        /// grid binds to this list directly, so Clear and Add here redraw the rows. A
        /// ColumnFeeNumber of 0 selects the "No Data" choice.
        /// </summary>
        public BindingList<ColumnFeeToPelneroMapping> Mappings { get; set; } = new BindingList<ColumnFeeToPelneroMapping>();
        private ProgressForm m_progressForm;
        /// <summary>
        /// Passed to GetReportData; nothing in this form changes it from 1.
        /// </summary>
        private short m_feeScheduleNumber = 1;
        /// <summary>
        /// Set only in OK, just before the progress dialog runs, so UpdateFeeSchedules uses the
        /// file selected at that moment. It holds a bare file name, not a path.
        /// </summary>
        private string m_feeDataFileName;
        /// <summary>
        /// Either the fields of the file's NAMES line, where index 0 holds "NAMES" itself, or an
        /// array of columnCount entries that SetupFeeScheduleLists fills with placeholder names.
        /// </summary>
        private string[] columnNames;
        /// <summary>
        /// Field count of the first non-empty line, including the procedure code field, so usable
        /// fee columns are 1 to columnCount - 1.
        /// </summary>
        private int columnCount;
        private bool columnNamesFound;
        /// <summary>
        /// One entry per data row whose padded code resolves to a nonzero procedure code id;
        /// rebuilt on each parse and handed to PreviewForm.
        /// </summary>
        private List<TextFileFeeInfo> m_feeInfo = new List<TextFileFeeInfo>();
        /// <summary>
        /// Suppresses FeeComboBox_SelectedIndexChanged during the constructor's first selection.
        /// That handler parses the file through m_databaseData, which does not exist yet at that
        /// point.
        /// </summary>
        private bool bFeeFileSetByCode;
        /// <summary>
        /// ColumnFee choices for the grid's combo column: entry 0 is "No Data", then one entry per
        /// fee column of the file.
        /// </summary>
        public BindingSource CanadaFees { get; set; } = new BindingSource();
        
        public MainForm()
        {
            InitializeComponent();
            FeeGuidesDataGridView.AutoGenerateColumns = false;
            this.btnBoth.Select();
            GetFeeGuideNames();
            // With no fee files found, the form opens with an empty grid and a null
            // m_databaseData; Clear and Reset guard against that null.
            if (feeComboBox.Items.Count <= 0)
            {
                return;
            }
            bFeeFileSetByCode = true;
            if (feeComboBox.Items.Count != 0)
            {
                feeComboBox.SelectedIndex = 0;
            }
            bFeeFileSetByCode = false;
            // Close() here does not stop the constructor, so it returns at once; the calls that
            // follow use m_databaseData.
            if (!LoadFeeNamesData())
            {
                Close();
                return;
            }
            // Order matters here. GetFeeScheduleData sets columnCount and columnNames, which
            // SetupFeeScheduleLists needs. RestoreMappingSettings checks saved columns against
            // columnCount and replaces the defaults, so it must run last.
            GetFeeScheduleData();
            SetupFeeScheduleLists();
            // Columns are added only here; later file changes just refill CanadaFees and Mappings,
            // which the grid is already bound to.
            InitializeDataGridView();
            RestoreMappingSettings();
            if(FeeGuidesDataGridView.RowCount > 0)
            {
                FeeGuidesDataGridView.Rows[0].Selected = true;
                FeeGuidesDataGridView.Select();
            }
            // Any failure in GetReportData is shown as a message and the form stays open.
            GetProcedureCodeAmounts();
        }

        /// <summary>
        /// The combo column stores ColumnFeeNumber in each mapping and displays the matching
        /// ColumnFee name from CanadaFees. Because AutoGenerateColumns is off, binding Mappings
        /// adds no further columns.
        /// </summary>
        private void InitializeDataGridView()
        {
            this.FeeGuidesDataGridView.ReadOnly = false;
            DataGridViewColumn idCol = new DataGridViewTextBoxColumn
            {
                DataPropertyName = "PelneroFeeId",
                Name = "#",
                Width = 25,
                ReadOnly = true
            };
            FeeGuidesDataGridView.Columns.Add(idCol);
            DataGridViewColumn feeNameCol = new DataGridViewTextBoxColumn
            {
                DataPropertyName = "PelneroFeeName",
                Name = "Pelnero Fee Schedule",
                Width = 210,
                ReadOnly = true
            };
            FeeGuidesDataGridView.Columns.Add(feeNameCol);
            DataGridViewComboBoxColumn comboBoxColumn = new DataGridViewComboBoxColumn
            {
                DataSource = CanadaFees,
                DataPropertyName = "ColumnFeeNumber",
                Name = "Canada Fee",
                DisplayMember = "ColumnFeeName",
                ValueMember = "ColumnFeeNumber",
                ReadOnly = false,
                Width = 150,
            };
            FeeGuidesDataGridView.Columns.Add(comboBoxColumn);
            FeeGuidesDataGridView.DataSource = Mappings;
        }

        public void GetProcedureCodeAmounts()
        {
            try
            {
                m_databaseData.GetReportData(this, m_feeScheduleNumber);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Constructing DatabaseData is the connection attempt. Any exception becomes a message and
        /// a false result, and the exception details are not shown.
        /// </summary>
        private bool LoadFeeNamesData()
        {
            bool bRetValue = true;
            try
            {
                m_databaseData = new DatabaseData();
            }
            catch 
            {
                MessageBox.Show("Unable to connect to the database.");
                bRetValue = false;
            }

            return bRetValue;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (feeComboBox.Items.Count == 0)
            {
                MessageBox.Show("No Fee Schedule Tables");
                Close();
                return;
            }
            // Only these three file names require a provincial password; any other file leaves
            // province Unknown and skips the check. If the check does not return true, nothing is
            // saved and the form stays open.
            eProvince province = eProvince.Unknown;
            string selection = feeComboBox.SelectedItem.ToString();
            if (selection == "FeeON.txt")
            {
                province = eProvince.Ontario;
            }
            else if (selection == "FeeBC.txt")
            {
                province = eProvince.BritishColumbia;
            }
            else if (selection == "FeePE.txt")
            {
                province = eProvince.PrinceEdwardIsland;
            }

            if (province != eProvince.Unknown)
            {
                if (ProvincialPswdController.Factory.Make().Execute(province) != true)
                {
                    return;
                }
            }

            // Mappings are saved before the backup, so they persist even if the user then declines
            // to continue without a backup.
            SaveMappingSettings();

            FeeScheduleListViewModel feeScheduleList = new FeeScheduleListViewModel(new ConnectionDao());
            feeScheduleList.LoadData();
            var allIds = new List<int>();
            // The ids are sorted ascending and exported together with the loaded schedule list to
            // a timestamped CSV file.
            GetFeeSchedIds(allIds);
            var backupFilename = GetBackupFileName();
            FeeSchedule.ImporterExporter.ExportFSGroup(feeScheduleList, allIds, backupFilename);

            // Export success is judged only by whether the file exists afterwards.
            var backupFileInfo = new FileInfo(backupFilename);
            if (!backupFileInfo.Exists)
            {
                var result = MessageBox.Show("Unable to create backup of fee schedules.  Do you want to continue without a backup?", "Canada Update Fees Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                {
                    return;
                }
            }

            m_feeDataFileName = feeComboBox.SelectedItem.ToString();
            // ShowDialog blocks while ProgressForm runs UpdateData. m_progressForm is cleared
            // afterwards, which turns UpdateProgressText into a no-op.
            m_progressForm = new ProgressForm("Updating all Fee Schedules with " + feeComboBox.SelectedItem.ToString() + " tables...", UpdateData);
            m_progressForm.ShowDialog();
            m_progressForm = null;

            Close();
        }
        /// <summary>
        /// An empty list is stored as "", which RestoreMappingSettings then skips.
        /// </summary>
        private void SaveMappingSettings()
        {
            if (Mappings.Count > 0)
            {
                var json = "";
                json = JsonHelper.ToJson(Mappings);
                OptionsRecord.SetOptionsValue("ChangeFees", "Mapping", json);
            }
            else
            {
                OptionsRecord.SetOptionsValue("ChangeFees", "Mapping", "");
            }
        }

        /// <summary>
        /// The list is rebuilt from the current fee schedule names, not from the saved entries.
        /// Saved entries for schedules that no longer exist are dropped, and schedules with no
        /// saved entry get column 0. A saved column of 7, for example, when the file has 5 fields
        /// (columns 1 to 4), falls back to 0. When nothing is stored, Mappings keeps its current
        /// contents.
        /// </summary>
        private void RestoreMappingSettings()
        {
            var storedString = OptionsRecord.GetOptionsValue("ChangeFees", "Mapping", "");
            if(storedString.Length > 0)
            {
                var loadedMappings = JsonHelper.FromString<BindingList<ColumnFeeToPelneroMapping>>(storedString);
                if (loadedMappings != null)
                {
                    Mappings.Clear();
                    foreach(var feeName in m_databaseData.FeeScheduleNames)
                    {
                        int columnNum = 0;
                        // SingleOrDefault throws if the saved JSON has two entries with the same
                        // PelneroFeeId.
                        var loadedFee = loadedMappings.DefaultIfEmpty(null).SingleOrDefault(p => p.PelneroFeeId == feeName.FeeScheduleId);
                        if(loadedFee is object)
                        {
                            columnNum = loadedFee.ColumnFeeNumber;
                        }
                        if (columnNum < this.columnCount)
                        {
                            Mappings.Add(new ColumnFeeToPelneroMapping(columnNum, feeName.FeeScheduleId, feeName.Name));
                        }
                        else
                            Mappings.Add(new ColumnFeeToPelneroMapping(0, feeName.FeeScheduleId, feeName.Name));
                    }
                }
            }
        }

        private string GetBackupFileName()
        {
            // Timestamp to the second, with a literal T between date and time, so two backups made
            // in the same second share a file name. The exports path is concatenated directly with
            // the name.
            string timeStr = DateTime.Now.ToString("yyyyMMddTHHmmss");
            string fileName = string.Format("{0}FeeSchedBackup_{1}.csv", RegFuncs.GetExportsPath(), timeStr);
            return fileName;
        }

        /// <summary>
        /// Appends to the caller's list rather than replacing it, then sorts the result ascending.
        /// </summary>
        private void GetFeeSchedIds(List<int> allIds)
        {
            foreach (var item in m_databaseData.FeeScheduleNames)
            {
                allIds.Add(item.FeeScheduleId);
            }

            allIds.Sort();

        }

        /// <summary>
        /// Passed to DatabaseData as the progress callback.
        /// </summary>
        public void UpdateProgressText(string sMessage)
        {
            if (m_progressForm != null)
            {
                m_progressForm.UpdateProgressText(sMessage);
            }
        }

        /// <summary>
        /// Runs inside ProgressForm. With Both checked, fee schedules are updated before payment
        /// tables.
        /// </summary>
        public void UpdateData(Form progressForm)
        {
            if (this.btnFeeSched.Checked || this.btnBoth.Checked)
            {
                UpdateFeeSchedules(UpdateProgressText);
            }

            if (this.btnPayTables.Checked || this.btnBoth.Checked)
            {
                UpdatePaymentTables(UpdateProgressText);
            }

            UpdateProgressText("Update complete.");            
        }

        /// <summary>
        /// Entry i has value i, which matches the index into each row's fee array and into
        /// columnNames. With columnCount 4, for example, the entries are No Data (0) and columns 1
        /// to 3. Placeholders are written into columnNames itself, so Preview shows the same names.
        /// If the file was missing, only "No Data" is added.
        /// </summary>
        public void SetupFeeScheduleLists()
        {
            CanadaFees.Clear();
            CanadaFees.Add(new ColumnFee("No Data", 0));

            for (int i = 1; i < columnCount; i++)
            {
                if (!columnNamesFound)
                {
                    columnNames[i] = "Table Column " + i.ToString();
                }

                CanadaFees.Add(new ColumnFee(columnNames[i], i));
            }

            // Only the constructor and Reset reapply saved mappings; a file change leaves just
            // these defaults.
            SetDefaultMappings();
        }

        /// <summary>
        /// The nth schedule in FeeScheduleNames order gets column n while n &lt; columnCount, and
        /// column 0 after that. With columnCount 4, for example, schedules 1 to 3 get columns 1 to
        /// 3 and the rest get 0.
        /// </summary>
        private void SetDefaultMappings()
        {
            short tableColumn = 1;
            Mappings.Clear();
            foreach (var feeName in m_databaseData.FeeScheduleNames)
            {
                if (tableColumn < this.columnCount)
                {
                    Mappings.Add(new ColumnFeeToPelneroMapping(tableColumn, feeName.FeeScheduleId, feeName.Name));
                }
                else
                    Mappings.Add(new ColumnFeeToPelneroMapping(0, feeName.FeeScheduleId, feeName.Name));
                tableColumn++;
            }
        }

        /// <summary>
        /// Outputs are zero and the result is empty when no row is selected. MultiSelect is off, so
        /// index 0 is the only selected row. The description has the form "3. Name".
        /// </summary>
        public string GetSelectedFeeSchedule(out short FeeSchedNum, out short ColumnNumber)
        {
            string description = string.Empty;
            FeeSchedNum = 0;
            ColumnNumber = 0;
            if (FeeGuidesDataGridView.SelectedRows.Count > 0)
            {
                var row = FeeGuidesDataGridView.SelectedRows[0].DataBoundItem as ColumnFeeToPelneroMapping;
                FeeSchedNum = (short)row.PelneroFeeId;
                ColumnNumber = (short)row.ColumnFeeNumber;
                description = FeeSchedNum.ToString() + ". " + row.PelneroFeeName;
            }
            return description;
        }

        private void UpdateFeeSchedules(UpdateProgressTextCallback progressCallback)
        {
            m_databaseData.UpdateDatabaseFeeSchedules(m_feeDataFileName, Mappings.ToList(), progressCallback);
        }
        private void UpdatePaymentTables(UpdateProgressTextCallback progressCallback)
        {
            // Deletion runs before the rebuild, with the same progress callback.
            m_databaseData.DeleteDatabasePaymentTables(progressCallback);
            m_databaseData.UpdateDatabasePaymentTables(progressCallback);
        }

        /// <summary>
        /// Files are added in a fixed order, and the constructor selects the first one found. Each
        /// name is appended directly to the database path, so that path is expected to end with a
        /// separator.
        /// </summary>
        private void GetFeeGuideNames()
        {
            string pathName = RegFuncs.GetDatabasePath();
            string fileName = string.Empty;

            fileName = "FeeAB.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }
                
            fileName = "FeeBC.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeeMB.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeeNB.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeeNF.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeeNS.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeeNT.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeeON.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeePE.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeePQ.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeeSK.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }

            fileName = "FeeYK.txt";
            if (File.Exists(pathName + fileName))
            {
                feeComboBox.Items.Add(fileName);
            }
        }

        /// <summary>
        /// Blank lines are skipped. Each remaining line is split on tabs with empty entries
        /// dropped, so field positions count only non-empty cells.
        /// </summary>
        private void GetFeeScheduleData()
        {
            string logText = string.Empty;
            string pathName = RegFuncs.GetDatabasePath();
            string fileName = feeComboBox.SelectedItem.ToString();
            columnNamesFound = false;

            m_feeInfo.Clear();

            columnNamesFound = false;
            this.columnNames = null;
            this.columnCount = 0;

            if (File.Exists(pathName + fileName))
            {
                // Output1.log in the database folder is overwritten on each parse. It records the
                // NAMES line, each procedure code read and each raw value.
                using (StreamWriter log = new StreamWriter(pathName + "Output1.log"))
                using (StreamReader sr = new StreamReader(pathName + fileName))
                {
                    string sFeeInfo;
                    bool bFirstRecord = false;

                    while ((sFeeInfo = sr.ReadLine()) != null)
                    {
                        if (sFeeInfo.Length > 0)
                        {
                            char[] delimiterChars = { '\t' };
                            string[] fields;

                            fields = sFeeInfo.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                            string sPCode = fields[0];
                            // "123" becomes "00123"; codes of five or more characters are
                            // unchanged.
                            string sExtPCode = sPCode.PadLeft(5, '0');

                            if (bFirstRecord == false)
                            {
                                // Set from the first non-empty line whether or not that line is a
                                // NAMES line; without one, the first line is also read as data.
                                columnCount = fields.Length;

                                // First line is fee names
                                bFirstRecord = true;
                                if (sPCode == "NAMES")
                                {
                                    columnNamesFound = true;
                                    this.columnNames = fields;
                                    log.WriteLine(sFeeInfo);
                                    continue;
                                }
                            }                        

                            logText = "Reading -- Procedure Code " + sExtPCode;
                            log.WriteLine(logText);

                            // Rows whose code lookup returns 0 are logged but not stored.
                            int procCodeId = m_databaseData.GetProcCodeId(sExtPCode);
                            if (procCodeId != 0)
                            {
                                // Index 0 (the code field) stays 0, and values that fail
                                // decimal.Parse become 0. For example, "123\t45.00\tx" gives code
                                // "00123" and fees [0, 45.00, 0].
                                decimal[] fee = new decimal[fields.Length];
                                for (int i = 1; i < fields.Length; i++)
                                {
                                    log.WriteLine(fields[i]);
                                    try
                                    {
                                        fee[i] = decimal.Parse(fields[i]);
                                    }
                                    catch
                                    {
                                        fee[i] = 0;
                                    }
                                }

                                TextFileFeeInfo tffi = new TextFileFeeInfo(procCodeId, sExtPCode, fee);
                                m_feeInfo.Add(tffi);
                            }
                        }
                    }
                    sr.Close();
                }
            }
            else
                MessageBox.Show("Filename " + feeComboBox.SelectedItem.ToString() + " does not exist");
            // Without a NAMES line this allocates a null-filled array for SetupFeeScheduleLists to
            // fill. For a missing file, columnCount stays 0 and columnNames stays null.
            if (columnNames == null && columnCount > 0)
            {
                columnNames = new string[columnCount];
            }
        }

        private void PreviewBtn_Click(object sender, EventArgs e)
        {
            // Preview receives a copy of the mapping list plus columnNames and m_feeInfo from the
            // last parse.
            PreviewForm formPreview = new PreviewForm(m_databaseData, Mappings.ToList(), columnNames, m_feeInfo);
            formPreview.ShowDialog(this);
        }

        private void FeeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bFeeFileSetByCode == false)
            {
                GetFeeScheduleData();
                SetupFeeScheduleLists();
                if (FeeGuidesDataGridView.RowCount > 0)
                {
                    FeeGuidesDataGridView.Rows[0].Selected = true;
                    FeeGuidesDataGridView.Select();
                }
                var selection = feeComboBox.SelectedItem.ToString();
                // The label text is set for one file only and cleared for every other file.
                CopyrightLabel.Text = selection == "FeeNS.txt" ? $"Copyright, the Dental Association of Nova Scotia, 2022 - {DateTime.Now.Year}" : "";
            }
        }

        /// <summary>
        /// Points every schedule at column 0 ("No Data").
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            if (m_databaseData == null)
            {
                return;
            }
            Mappings.Clear();
            foreach (var feeName in m_databaseData.FeeScheduleNames)
            {
                Mappings.Add(new ColumnFeeToPelneroMapping(0, feeName.FeeScheduleId, feeName.Name));
            }
        }

        /// <summary>
        /// Rebuilds the default n-to-n mapping, then overlays any saved mappings; with nothing
        /// saved, the defaults remain.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            if (m_databaseData == null)
            {
                return;
            }
            SetDefaultMappings();
            RestoreMappingSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is off, so the form closes only through Cancel, OK or code.
        /// </summary>
        private void InitializeComponent()
        {
            this.feeLabel = new Label();
            this.feeComboBox = new ComboBox();
            this.label2 = new Label();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.groupBox1 = new GroupBox();
            this.btnBoth = new RadioButton();
            this.btnPayTables = new RadioButton();
            this.btnFeeSched = new RadioButton();
            this.FeeGuidesDataGridView = new DataGridView();
            this.PreviewBtn = new Button();
            this.ClearButton = new Button();
            this.ResetButton = new Button();
            this.CopyrightLabel = new Label();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.FeeGuidesDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // feeLabel
            // 
            this.feeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.feeLabel.AutoSize = true;
            this.feeLabel.Location = new Point(198, 17);
            this.feeLabel.Name = "feeLabel";
            this.feeLabel.Size = new Size(77, 13);
            this.feeLabel.TabIndex = 1;
            this.feeLabel.Text = "Fee Table File:";
            // 
            // feeComboBox
            // 
            this.feeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.feeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.feeComboBox.FormattingEnabled = true;
            this.feeComboBox.Location = new Point(281, 14);
            this.feeComboBox.Name = "feeComboBox";
            this.feeComboBox.Size = new Size(121, 21);
            this.feeComboBox.TabIndex = 2;
            this.feeComboBox.SelectedIndexChanged += new EventHandler(this.FeeComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(11, 115);
            this.label2.Name = "label2";
            this.label2.Size = new Size(101, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Canada Fee Guides";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.Location = new Point(334, 478);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(68, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new Point(260, 478);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(68, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnBoth);
            this.groupBox1.Controls.Add(this.btnPayTables);
            this.groupBox1.Controls.Add(this.btnFeeSched);
            this.groupBox1.Location = new Point(15, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(139, 92);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Update";
            // 
            // btnBoth
            // 
            this.btnBoth.AutoSize = true;
            this.btnBoth.Location = new Point(6, 69);
            this.btnBoth.Name = "btnBoth";
            this.btnBoth.Size = new Size(47, 17);
            this.btnBoth.TabIndex = 2;
            this.btnBoth.TabStop = true;
            this.btnBoth.Text = "Both";
            this.btnBoth.UseVisualStyleBackColor = true;
            // 
            // btnPayTables
            // 
            this.btnPayTables.AutoSize = true;
            this.btnPayTables.Location = new Point(6, 45);
            this.btnPayTables.Name = "btnPayTables";
            this.btnPayTables.Size = new Size(101, 17);
            this.btnPayTables.TabIndex = 1;
            this.btnPayTables.TabStop = true;
            this.btnPayTables.Text = "Payment Tables";
            this.btnPayTables.UseVisualStyleBackColor = true;
            // 
            // btnFeeSched
            // 
            this.btnFeeSched.AutoSize = true;
            this.btnFeeSched.Location = new Point(6, 21);
            this.btnFeeSched.Name = "btnFeeSched";
            this.btnFeeSched.Size = new Size(96, 17);
            this.btnFeeSched.TabIndex = 0;
            this.btnFeeSched.TabStop = true;
            this.btnFeeSched.Text = "Fee Schedules";
            this.btnFeeSched.UseVisualStyleBackColor = true;
            // 
            // FeeGuidesDataGridView
            // 
            this.FeeGuidesDataGridView.AllowUserToAddRows = false;
            this.FeeGuidesDataGridView.AllowUserToDeleteRows = false;
            this.FeeGuidesDataGridView.AllowUserToResizeRows = false;
            this.FeeGuidesDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.FeeGuidesDataGridView.BackgroundColor = SystemColors.Window;
            this.FeeGuidesDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FeeGuidesDataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this.FeeGuidesDataGridView.Location = new Point(12, 138);
            this.FeeGuidesDataGridView.MultiSelect = false;
            this.FeeGuidesDataGridView.Name = "FeeGuidesDataGridView";
            this.FeeGuidesDataGridView.RowHeadersVisible = false;
            this.FeeGuidesDataGridView.RowHeadersWidth = 51;
            this.FeeGuidesDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.FeeGuidesDataGridView.Size = new Size(390, 305);
            this.FeeGuidesDataGridView.TabIndex = 4;
            // 
            // PreviewBtn
            // 
            this.PreviewBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.PreviewBtn.Location = new Point(12, 478);
            this.PreviewBtn.Name = "PreviewBtn";
            this.PreviewBtn.Size = new Size(97, 23);
            this.PreviewBtn.TabIndex = 5;
            this.PreviewBtn.Text = "Preview...";
            this.PreviewBtn.UseVisualStyleBackColor = true;
            this.PreviewBtn.Click += new EventHandler(this.PreviewBtn_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Location = new Point(281, 110);
            this.ClearButton.Margin = new Padding(2);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new Size(56, 23);
            this.ClearButton.TabIndex = 8;
            this.ClearButton.Text = "Clear";
            this.ClearButton.UseVisualStyleBackColor = true;
            this.ClearButton.Click += new EventHandler(this.ClearButton_Click);
            // 
            // ResetButton
            // 
            this.ResetButton.Location = new Point(345, 110);
            this.ResetButton.Margin = new Padding(2);
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new Size(56, 23);
            this.ResetButton.TabIndex = 8;
            this.ResetButton.Text = "Reset";
            this.ResetButton.UseVisualStyleBackColor = true;
            this.ResetButton.Click += new EventHandler(this.ResetButton_Click);
            // 
            // CopyrightLabel
            // 
            this.CopyrightLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.CopyrightLabel.AutoSize = true;
            this.CopyrightLabel.Location = new Point(58, 446);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new Size(0, 13);
            this.CopyrightLabel.TabIndex = 9;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(417, 513);
            this.ControlBox = false;
            this.Controls.Add(this.CopyrightLabel);
            this.Controls.Add(this.ResetButton);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.PreviewBtn);
            this.Controls.Add(this.FeeGuidesDataGridView);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.feeComboBox);
            this.Controls.Add(this.feeLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Fee Guide Update";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.FeeGuidesDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
