/*
 * Dialog for choosing which providers, appointment types, date span and minimum appointment length
 * to search. On load it attaches data providers to the two list controls, asks the view model to
 * load saved options, and copies them into the controls. Choosing a span in the combo box passes
 * the text to the view model, which supplies the From/To dates and whether each picker is
 * editable. OK copies every control back into the view model and calls SaveOptions before closing
 * with DialogResult.OK. Cancel closes without saving.
 */
using System.Windows.Forms;
using System;
using Rallato.Controls.Core;
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;


namespace BlastASAP.Core.Dialogs
{
    /// <summary>
    /// Filters the query based on When (or when range), Who(All or specific provider) and What (Type of appt from type list).
    /// </summary>
    public class BlastAsapListSetupView : Form
    {
        /// <summary>
        /// The view model owns the saved options and the date-range logic; this form only copies
        /// values between it and the controls.
        /// </summary>
        private BlastASAPListSetupViewModel _viewModel;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewModel"></param>
        public BlastAsapListSetupView(BlastASAPListSetupViewModel viewModel)
        {
            _viewModel = viewModel;
            InitializeComponent();
            FromDateCB.Focus();
        }

        #endregion

        #region Event Handlers

        private void FromDateCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRangeCtrls();
        }

        /// <summary>
        /// The order matters: DateRangeSelection is set first so that FromDate, ToDate and the
        /// enabled flags read afterwards reflect the new span.
        /// </summary>
        private void UpdateRangeCtrls()
        {
            _viewModel.DateRangeSelection = (string)FromDateCB.SelectedItem;
            FromDTP.Value = _viewModel.FromDate;
            ToDTP.Value = _viewModel.ToDate;

            FromDTP.Enabled = _viewModel.FromDateEnabled;
            FromLbl.Enabled = _viewModel.FromDateEnabled;

            ToDTP.Enabled = _viewModel.ToDateEnabled;
            ToLbl.Enabled = _viewModel.ToDateEnabled;
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // The combo box item text is passed as-is, so the strings in FromDateCB.Items are the
            // values the view model receives and saves.
            _viewModel.DateRangeSelection = (string)FromDateCB.SelectedItem;
            _viewModel.FromDate = FromDTP.Value;
            _viewModel.ToDate = ToDTP.Value;
            
            // The enabled state of the pickers is saved along with the dates so it can be restored
            // on the next load.
            _viewModel.FromDateEnabled = FromDTP.Enabled;
            _viewModel.ToDateEnabled = ToDTP.Enabled;
            
            _viewModel.ProvIDs = _providerListControl.SelectedItemsAsString();
            _viewModel.ApptTypes = _apptTypeAllListControl.SelectedItemsAsString();

            _viewModel.MinimumLength = (string)LengthCB.SelectedItem;

            // SaveOptions runs before the dialog closes, so a caller that sees DialogResult.OK can
            // rely on the options already being stored.
            _viewModel.SaveOptions();

            this.DialogResult = System.Windows.Forms.DialogResult.OK;

            this.Close();
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Data providers are assigned before LoadOptions and before restoring selections, so the
        /// lists are set up when the saved selection strings are applied.
        /// </summary>
        private void BlastAsapListSetupView_Load(object sender, EventArgs e)
        {
            _providerListControl.DataSourceProvider = new Rallato.Controls.Core.DataProviders.ProviderStaffDataProvider(EUserFilter.PrimarySecondaryStaff);
            _apptTypeAllListControl.DataSourceProvider = new Rallato.Controls.Core.DataProviders.FillAppointmentDataProvider();
            _viewModel.LoadOptions();
            // An empty saved string means no stored choice, so the list falls back to its "<ALL>"
            // entry.
            if (!string.IsNullOrEmpty(_viewModel.ProvIDs))
            {
                _providerListControl.SetSelectedItemsFromString(_viewModel.ProvIDs);
            }
            else
            {
                _providerListControl.SelectedObject = "<ALL>";
            }

            if (!string.IsNullOrEmpty(_viewModel.ApptTypes))
            {
                _apptTypeAllListControl.SetSelectedItemsFromString(_viewModel.ApptTypes);
            }
            else
            {
                _apptTypeAllListControl.SelectedObject = "<ALL>";
            }

            // Setting SelectedItem can raise SelectedIndexChanged and run UpdateRangeCtrls; the
            // assignments below then set the pickers and their enabled state from the view model.
            FromDateCB.SelectedItem = _viewModel.DateRangeSelection;
            FromDTP.Value = _viewModel.FromDate;
            ToDTP.Value = _viewModel.ToDate;

            LengthCB.SelectedItem = _viewModel.MinimumLength;

            FromDTP.Enabled = _viewModel.FromDateEnabled;
            FromLbl.Enabled = _viewModel.FromDateEnabled;

            ToDTP.Enabled = _viewModel.ToDateEnabled;
            ToLbl.Enabled = _viewModel.ToDateEnabled;
        }


        #endregion

        #region Windows Designer Generated Code
        System.ComponentModel.IContainer components = null;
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
            this._labelRelativeDate = new System.Windows.Forms.Label();
            
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OKBtn = new System.Windows.Forms.Button();
            this.FromDateCB = new System.Windows.Forms.ComboBox();
            this.LengthCB = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FromLbl = new System.Windows.Forms.Label();
            this.ToLbl = new System.Windows.Forms.Label();
            this.ToDTP = new Rallato.Controls.RallatoDateTimePicker();
            this.FromDTP = new Rallato.Controls.RallatoDateTimePicker();
            this._apptTypeAllListControl = new Rallato.Controls.Core.List.SimpleAllListControl();
            this._providerListControl = new Rallato.Controls.Core.List.ProviderListControl();
            this.SelectProviderLabel = new System.Windows.Forms.Label();
            this.SelectApptTypeLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // _labelRelativeDate
            this._labelRelativeDate.AutoSize = true;
            this._labelRelativeDate.Location = new System.Drawing.Point(12, 332);
            this._labelRelativeDate.Name = "_labelRelativeDate";
            this._labelRelativeDate.Size = new System.Drawing.Size(84, 13);
            this._labelRelativeDate.TabIndex = 4;
            this._labelRelativeDate.Text = "&Span of Search:";

            // CancelBtn
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(448, 402);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 14;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);

            // OKBtn
            this.OKBtn.Location = new System.Drawing.Point(367, 402);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 13;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);

            // FromDateCB
            this.FromDateCB.FormattingEnabled = true;
            this.FromDateCB.Items.AddRange(new object[] {
            "Custom",
            "Today",
            "Last 1 Month",
            "Last 3 Months",
            "Next 1 Month",
            "Next 3 Months",
            "Last 1 Month to Next 1 Month",
            "Last 3 Months to Next 3 Months"});
            this.FromDateCB.Location = new System.Drawing.Point(100, 329);
            this.FromDateCB.Name = "FromDateCB";
            this.FromDateCB.Size = new System.Drawing.Size(238, 21);
            this.FromDateCB.TabIndex = 5;
            this.FromDateCB.SelectedIndexChanged += new System.EventHandler(this.FromDateCB_SelectedIndexChanged);

            // LengthCB
            this.LengthCB.FormattingEnabled = true;
            this.LengthCB.Items.AddRange(new object[] {
            "All",
            ">15 minutes",
            ">30 minutes",
            ">60 minutes",
            ">90 minutes",
            ">120 minutes"});
            this.LengthCB.Location = new System.Drawing.Point(402, 329);
            this.LengthCB.Name = "LengthCB";
            this.LengthCB.Size = new System.Drawing.Size(121, 21);
            this.LengthCB.TabIndex = 7;

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(351, 332);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "&Length:";

            // FromLbl
            this.FromLbl.AutoSize = true;
            this.FromLbl.Location = new System.Drawing.Point(54, 359);
            this.FromLbl.Name = "FromLbl";
            this.FromLbl.Size = new System.Drawing.Size(33, 13);
            this.FromLbl.TabIndex = 8;
            this.FromLbl.Text = "&From:";

            // ToLbl
            this.ToLbl.AutoSize = true;
            this.ToLbl.Location = new System.Drawing.Point(207, 359);
            this.ToLbl.Name = "ToLbl";
            this.ToLbl.Size = new System.Drawing.Size(23, 13);
            this.ToLbl.TabIndex = 10;
            this.ToLbl.Text = "&To:";

            // ToDTP
            this.ToDTP.Checked = true;
            this.ToDTP.CustomFormat = "";
            this.ToDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.ToDTP.Location = new System.Drawing.Point(238, 356);
            this.ToDTP.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.ToDTP.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.ToDTP.Name = "ToDTP";
            this.ToDTP.ShowCheckBox = false;
            this.ToDTP.Size = new System.Drawing.Size(100, 22);
            this.ToDTP.TabIndex = 11;
            this.ToDTP.Value = new System.DateTime(2017, 6, 1, 14, 41, 11, 765);

            // FromDTP
            this.FromDTP.Checked = true;
            this.FromDTP.CustomFormat = "";
            this.FromDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.FromDTP.Location = new System.Drawing.Point(91, 356);
            this.FromDTP.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.FromDTP.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.FromDTP.Name = "FromDTP";
            this.FromDTP.ShowCheckBox = false;
            this.FromDTP.Size = new System.Drawing.Size(100, 22);
            this.FromDTP.TabIndex = 9;
            this.FromDTP.Value = new System.DateTime(2017, 6, 1, 14, 41, 11, 765);

            // _apptTypeAllListControl
            this._apptTypeAllListControl.AllChecked = true;
            this._apptTypeAllListControl.AllowGroups = false;
            this._apptTypeAllListControl.Location = new System.Drawing.Point(354, 12);
            this._apptTypeAllListControl.Name = "_apptTypeAllListControl";
            this._apptTypeAllListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._apptTypeAllListControl.ShowSearch = false;
            this._apptTypeAllListControl.Size = new System.Drawing.Size(174, 305);
            this._apptTypeAllListControl.SmallImageList = null;
            this._apptTypeAllListControl.TabIndex = 2;

            // _providerListControl
            this._providerListControl.AllChecked = true;
            this._providerListControl.AllowGroups = true;
            this._providerListControl.Location = new System.Drawing.Point(12, 12);
            this._providerListControl.Name = "_providerListControl";
            this._providerListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._providerListControl.ShowInactiveProviderButton = false;
            this._providerListControl.ShowSearch = false;
            this._providerListControl.Size = new System.Drawing.Size(326, 305);
            this._providerListControl.SmallImageList = null;
            this._providerListControl.TabIndex = 0;

            // SelectProviderLabel
            this.SelectProviderLabel.AutoSize = true;
            this.SelectProviderLabel.Location = new System.Drawing.Point(18, 25);
            this.SelectProviderLabel.Name = "SelectProviderLabel";
            this.SelectProviderLabel.Size = new System.Drawing.Size(82, 13);
            this.SelectProviderLabel.TabIndex = 1;
            this.SelectProviderLabel.Text = "Select Provider:";

            // SelectApptTypeLabel
            this.SelectApptTypeLabel.AutoSize = true;
            this.SelectApptTypeLabel.Location = new System.Drawing.Point(360, 25);
            this.SelectApptTypeLabel.Name = "SelectApptTypeLabel";
            this.SelectApptTypeLabel.Size = new System.Drawing.Size(129, 13);
            this.SelectApptTypeLabel.TabIndex = 3;
            this.SelectApptTypeLabel.Text = "Select List Type:";

            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Select Provider:";

            // label
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(18, 25);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(82, 13);
            this.label.TabIndex = 1;
            this.label.Text = "Select Provider:";

            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(360, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Select List Type:";

            // BlastAsapListSetupView
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(538, 442);
            this.ControlBox = false;
            this.Controls.Add(this.SelectApptTypeLabel);
            this.Controls.Add(this.SelectProviderLabel);
            this.Controls.Add(this.ToLbl);
            this.Controls.Add(this.ToDTP);
            this.Controls.Add(this.FromLbl);
            this.Controls.Add(this.FromDTP);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LengthCB);
            this.Controls.Add(this.FromDateCB);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this._labelRelativeDate);
            this.Controls.Add(this._apptTypeAllListControl);
            this.Controls.Add(this._providerListControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "BlastAsapListSetupView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Fill Appointment Setup";
            this.Load += new System.EventHandler(this.BlastAsapListSetupView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label _labelRelativeDate;
        private Rallato.Controls.Core.List.SimpleAllListControl _apptTypeAllListControl;
        private Rallato.Controls.Core.List.ProviderListControl _providerListControl;
        private Button CancelBtn;
        private Button OKBtn;
        private ComboBox FromDateCB;
        private ComboBox LengthCB;
        private Label label1;
        private Rallato.Controls.RallatoDateTimePicker FromDTP;
        private Label FromLbl;
        private Label ToLbl;
        private Rallato.Controls.RallatoDateTimePicker ToDTP;
        private Label SelectProviderLabel;
        private Label SelectApptTypeLabel;
        private Label label2;
        private Label label;
        private Label label3;
        #endregion
    }
}
