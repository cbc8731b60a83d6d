/*
 * Shows a fixed-size modal dialog that gathers chart print choices and exposes them as read-only
 * properties for the caller to read after the dialog closes. The choices are the top margin, which
 * sections to print, the graphic chart and print preview. Column visibility choices are held by a
 * SelectColumnsDlg owned by this form and are read through the show* pass-through properties. On
 * Load the form asks SettingsEngine to apply the user's saved setting file, and on Closed it
 * writes one if Save as Default is checked. Both calls pass this form, whose GetSaveSettings and
 * ApplySavedSettings methods decide what is stored and restored, so the keys used in those two
 * methods must match.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.RptArchitect.Chart
{
	public class PrintChartOptions : System.Windows.Forms.Form, Rallato.SettingsEngine.ISettingEngineAware
	{
		private System.Windows.Forms.Label label1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxTodaysWork;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxTreatmentPlan;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxEstimateDetail;
        private Infragistics.Win.Misc.UltraButton buttonSelectColumns;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkSaveAsDefault;
        private Infragistics.Win.Misc.UltraButton buttonOK;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxGraphicChart;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxPrintPreview;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit numericTopMargin;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;

		/// <summary>
		/// Created once in the constructor and reused on every Select Columns click, so its show*
		/// flags persist for the life of this form. It is where every column preference read by
		/// GetSaveSettings and the show* properties comes from.
		/// </summary>
		private SelectColumnsDlg _selColumnsDlg;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor/Destructor
		public PrintChartOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// nake sure check boxes can return a boolean value
			this.checkBoxTodaysWork.CheckedValue = true;
			this.checkBoxTreatmentPlan.CheckedValue = true;
			this.checkBoxEstimateDetail.CheckedValue = true;
			this.checkBoxGraphicChart.CheckedValue = true;

			// nake sure the margin editor is initialized to 0.00
			this.numericTopMargin.Value = 0.00D;
			this.numericTopMargin.Update();

			// create columns selection form
			this._selColumnsDlg = new SelectColumnsDlg();
		}
		#endregion Constructor/Destructor

		#region Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{ 
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintChartOptions));
			this.label1 = new System.Windows.Forms.Label();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.buttonSelectColumns = new Infragistics.Win.Misc.UltraButton();
			this.checkBoxEstimateDetail = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxTreatmentPlan = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxTodaysWork = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxGraphicChart = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkSaveAsDefault = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.buttonOK = new Infragistics.Win.Misc.UltraButton();
			this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
			this.CheckBoxPrintPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numericTopMargin = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "&Top Margin (in Inches):";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.buttonSelectColumns);
			this.ultraGroupBox1.Controls.Add(this.checkBoxEstimateDetail);
			this.ultraGroupBox1.Controls.Add(this.checkBoxTreatmentPlan);
			this.ultraGroupBox1.Controls.Add(this.checkBoxTodaysWork);
			this.ultraGroupBox1.Location = new System.Drawing.Point(8, 48);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(184, 136);
			this.ultraGroupBox1.SupportThemes = false;
			this.ultraGroupBox1.TabIndex = 4;
			this.ultraGroupBox1.Text = "Today\'s Work and Tx Plan";
			// 
			// buttonSelectColumns
			// 
			this.buttonSelectColumns.Location = new System.Drawing.Point(24, 104);
			this.buttonSelectColumns.Name = "buttonSelectColumns";
			this.buttonSelectColumns.Size = new System.Drawing.Size(104, 23);
			this.buttonSelectColumns.TabIndex = 4;
			this.buttonSelectColumns.Text = "&Select Columns...";
			this.buttonSelectColumns.Click += new System.EventHandler(this.buttonSelectColumns_Click);
			// 
			// checkBoxEstimateDetail
			// 
			this.checkBoxEstimateDetail.Location = new System.Drawing.Point(24, 72);
			this.checkBoxEstimateDetail.Name = "checkBoxEstimateDetail";
			this.checkBoxEstimateDetail.Size = new System.Drawing.Size(144, 20);
			this.checkBoxEstimateDetail.TabIndex = 2;
			this.checkBoxEstimateDetail.Text = "Print &Estimate Detail";
			this.checkBoxEstimateDetail.UseMnemonics = true;
			// 
			// checkBoxTreatmentPlan
			// 
			this.checkBoxTreatmentPlan.Location = new System.Drawing.Point(16, 48);
			this.checkBoxTreatmentPlan.Name = "checkBoxTreatmentPlan";
			this.checkBoxTreatmentPlan.Size = new System.Drawing.Size(160, 20);
			this.checkBoxTreatmentPlan.TabIndex = 1;
			this.checkBoxTreatmentPlan.Text = "Print Treatment &Plan";
			this.checkBoxTreatmentPlan.UseMnemonics = true;
			this.checkBoxTreatmentPlan.CheckedChanged += new System.EventHandler(this.checkBoxTreatmentPlan_CheckedChanged);
			// 
			// checkBoxTodaysWork
			// 
			this.checkBoxTodaysWork.Location = new System.Drawing.Point(16, 24);
			this.checkBoxTodaysWork.Name = "checkBoxTodaysWork";
			this.checkBoxTodaysWork.Size = new System.Drawing.Size(160, 20);
			this.checkBoxTodaysWork.TabIndex = 0;
			this.checkBoxTodaysWork.Text = "Print Today\'s &Work";
			this.checkBoxTodaysWork.UseMnemonics = true;
			this.checkBoxTodaysWork.CheckedChanged += new System.EventHandler(this.checkBoxTodaysWork_CheckedChanged);
			// 
			// checkBoxGraphicChart
			// 
			this.checkBoxGraphicChart.Location = new System.Drawing.Point(16, 192);
			this.checkBoxGraphicChart.Name = "checkBoxGraphicChart";
			this.checkBoxGraphicChart.Size = new System.Drawing.Size(176, 20);
			this.checkBoxGraphicChart.TabIndex = 5;
			this.checkBoxGraphicChart.Text = "Print &Graphic Chart";
			this.checkBoxGraphicChart.UseMnemonics = true;
			// 
			// checkSaveAsDefault
			// 
			this.checkSaveAsDefault.Location = new System.Drawing.Point(16, 240);
			this.checkSaveAsDefault.Name = "checkSaveAsDefault";
			this.checkSaveAsDefault.Size = new System.Drawing.Size(176, 20);
			this.checkSaveAsDefault.TabIndex = 7;
			this.checkSaveAsDefault.Text = "Sa&ve as Default";
			this.checkSaveAsDefault.UseMnemonics = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(20, 272);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(108, 272);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// CheckBoxPrintPreview
			// 
			this.CheckBoxPrintPreview.Location = new System.Drawing.Point(16, 216);
			this.CheckBoxPrintPreview.Name = "CheckBoxPrintPreview";
			this.CheckBoxPrintPreview.Size = new System.Drawing.Size(176, 20);
			this.CheckBoxPrintPreview.TabIndex = 6;
			this.CheckBoxPrintPreview.Text = "P&rint Preview";
			this.CheckBoxPrintPreview.UseMnemonics = true;
			// 
			// numericTopMargin
			// 
			this.numericTopMargin.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Double;
			this.numericTopMargin.InputMask = "9.99";
			this.numericTopMargin.Location = new System.Drawing.Point(128, 16);
			this.numericTopMargin.MaxValue = 9.99;
			this.numericTopMargin.MinValue = 0;
			this.numericTopMargin.Name = "numericTopMargin";
			this.numericTopMargin.PromptChar = ' ';
			this.numericTopMargin.Size = new System.Drawing.Size(64, 20);
			this.numericTopMargin.TabIndex = 3;
			this.numericTopMargin.Text = "0.";
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Location = new System.Drawing.Point(22, 22);
			this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.TransparencyKey = System.Drawing.Color.Empty;
			this.printPreviewDialog1.Visible = false;
			// 
			// PrintChartOptions
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(202, 303);
			this.ControlBox = false;
			this.Controls.Add(this.numericTopMargin);
			this.Controls.Add(this.CheckBoxPrintPreview);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkSaveAsDefault);
			this.Controls.Add(this.checkBoxGraphicChart);
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintChartOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print Options";
			this.Load += new System.EventHandler(this.PrintChartOptions_Load);
			this.Closed += new System.EventHandler(this.PrintChartOptions_Closed);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Methods

		#region User interface properties
		/// <summary>
		/// Get the chart top margin setting
		/// </summary>
		public double TopMargin
		{
			// The editor is set to edit as Double with a "9.99" mask and a 0 to 9.99 range, so the
			// boxed value is cast to double; for example, typing 1.25 yields 1.25 inches.
			get
			{
				return (double)this.numericTopMargin.Value;
			}
		}

		/// <summary>
		/// Determine if tx plan estimate detail should be printed
		/// </summary>
		public bool EstimateDetail
		{
			get
			{
				// Reports the check state even when EnableTxPlan has disabled the box, so a
				// disabled but checked box still returns true.
				return this.checkBoxEstimateDetail.Checked;
			}
		}

		/// <summary>
		/// Determine if tx plan should be printed
		/// </summary>
		public bool TreatmentPlan
		{
			get
			{
				return this.checkBoxTreatmentPlan.Checked;
			}
		}

		/// <summary>
		/// Determine if today's work should be printed
		/// </summary>
		public bool TodaysWork
		{
			get
			{
				return this.checkBoxTodaysWork.Checked;
			}
		}

		/// <summary>
		/// Determine if graphic chart should be printed
		/// </summary>
		public bool GraphicChart
		{
			get
			{
				return this.checkBoxGraphicChart.Checked;
			}
		}

		/// <summary>
		/// Determine if the print should be previewed first
		/// before being printed.
		/// </summary>
		public bool PrintPreview
		{
			get
			{
				return this.CheckBoxPrintPreview.Checked;
			}
		}
		#endregion User interface properties

		#region Private utility methods
		/// <summary>
		/// Estimate detail and column selection only matter when today's work or the treatment plan
		/// is printed. With both unchecked, for example, the estimate box and the Select Columns
		/// button are disabled, and checking either one re-enables both. This runs only from the
		/// two CheckedChanged handlers, so the enabled state changes only when one of those boxes
		/// raises that event.
		/// </summary>
		private void EnableTxPlan()
		{
			// if neither of the prints are checked, then disable the controls
			if ( (! this.checkBoxTodaysWork.Checked) &&
				(! this.checkBoxTreatmentPlan.Checked) )
			{
				this.checkBoxEstimateDetail.Enabled = false;
				this.buttonSelectColumns.Enabled = false;
			}
			else
			{
				this.checkBoxEstimateDetail.Enabled = true;
				this.buttonSelectColumns.Enabled = true;
			}
		}
		#endregion Private utility methods

		#region Event handlers
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Ends the modal loop with OK. Closing raises Closed, which may save defaults before
			// the caller reads the properties.
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel also passes through PrintChartOptions_Closed, so a checked Save as Default
			// still saves the current state.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void checkBoxTodaysWork_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableTxPlan();
		}

		private void checkBoxTreatmentPlan_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableTxPlan();
		}

		private void buttonSelectColumns_Click(object sender, System.EventArgs e)
		{
			// The dialog's result is not checked; whatever show* values the dialog holds
			// afterwards are what GetSaveSettings and the show* properties read.
			this._selColumnsDlg.ShowDialog();
		}

		private void PrintChartOptions_Load(object sender, System.EventArgs e)
		{
			// Settings are looked up by this form's full type name in the user-level file, so
			// every instance of this dialog shares one saved default.
			Rallato.SettingsEngine.SettingsEngine.ApplySettingFile( this, this.GetType().ToString(), Rallato.SettingsEngine.ESettingFileType.User, "");
		}

		private void PrintChartOptions_Closed(object sender, System.EventArgs e)
		{
			// user wants settings saved?
			if ( this.checkSaveAsDefault.Checked )
			{
				// Saves the state of the controls as they stand at close, including changes made
				// before Cancel was pressed.
				Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile( this, this.GetType().ToString(), Rallato.SettingsEngine.ESettingFileType.User, "");
			}
		}
		#endregion Event handlers

		#region Rallato.SettingsEngine.ISettingEngineAware implementation
		/// <summary>
		/// Builds the list SettingsEngine persists: the margin as a plain value, the five print
		/// check boxes through AddControlState, and nine column flags from the column dialog. Save
		/// as Default itself is not stored, so it starts unchecked each time the form is opened.
		/// </summary>
		public Rallato.SettingsEngine.SettingsArray GetSaveSettings()
		{
			// render the settings array for this 'form'
			Rallato.SettingsEngine.SettingsArray result = new Rallato.SettingsEngine.SettingsArray();

			// for top margin, the value stored in the serializable is not encrypted since it is not sensitive
			result.AddItem("TOP_MARGIN", this.numericTopMargin.Value, false);
			
			// for all the check controls, don't serialize the value directly but store
			// the persistable control state via the AddControlState method
			result.AddControlState(checkBoxTodaysWork);
			result.AddControlState(checkBoxTreatmentPlan);
			result.AddControlState(checkBoxEstimateDetail);
			result.AddControlState(checkBoxGraphicChart);
			result.AddControlState(CheckBoxPrintPreview);

			// now include columns display preference
			result.AddItem ("TOOTH", this._selColumnsDlg.showTooth, false);
			result.AddItem ("SURFACE", this._selColumnsDlg.showSurface, false);
			result.AddItem ("PROCCODE", this._selColumnsDlg.showProcCode, false);
			result.AddItem ("PROVIDER", this._selColumnsDlg.showProvider, false);
			result.AddItem ("DESCRIPTION", this._selColumnsDlg.showDescription, false);
			result.AddItem ("AMOUNT", this._selColumnsDlg.showAmount, false);
			result.AddItem ("PORTION", this._selColumnsDlg.showPatPortion, false);
			result.AddItem ("PRIMARYINS", this._selColumnsDlg.showPrimaryIns, false);
			result.AddItem ("SECONDARYINS", this._selColumnsDlg.showSecondaryIns, false);

			// return the collection of settings
			return result;
		}

		public void ApplySavedSettings( Rallato.SettingsEngine.SettingInfo info, Rallato.SettingsEngine.SettingsArray settings)
		{
			// try and retrieve the top margin setting
			double topMargin = 0.0D;
			// TryGetItem returns false when the key is missing, for example in a file saved before
			// the margin existed; the editor then keeps the 0.00 set in the constructor.
			if ( settings.TryGetItem("TOP_MARGIN", ref topMargin) )
			{
				this.numericTopMargin.Value = topMargin;
			}

			// try and retrieve the rest of the controls
			settings.ApplyControlState(this.checkBoxTodaysWork);
			settings.ApplyControlState(this.checkBoxTreatmentPlan);
			settings.ApplyControlState(this.checkBoxEstimateDetail);
			settings.ApplyControlState(this.checkBoxGraphicChart);
			settings.ApplyControlState(this.CheckBoxPrintPreview);
	
			// One variable is reused for all nine keys, but each assignment is guarded by its own
			// TryGetItem. A missing key therefore leaves that column flag at its current value
			// instead of copying the value from the previous key.
			bool pref = false;
			if (settings.TryGetItem ("TOOTH", ref pref)) this._selColumnsDlg.showTooth = pref;
			if (settings.TryGetItem ("SURFACE", ref pref)) this._selColumnsDlg.showSurface = pref;
			if (settings.TryGetItem ("PROCCODE", ref pref)) this._selColumnsDlg.showProcCode = pref;
			if (settings.TryGetItem ("PROVIDER", ref pref)) this._selColumnsDlg.showProvider = pref;
			if (settings.TryGetItem ("DESCRIPTION", ref pref)) this._selColumnsDlg.showDescription = pref;
			if (settings.TryGetItem ("AMOUNT", ref pref)) this._selColumnsDlg.showAmount = pref;
			if (settings.TryGetItem ("PORTION", ref pref)) this._selColumnsDlg.showPatPortion = pref;
			if (settings.TryGetItem ("PRIMARYINS", ref pref)) this._selColumnsDlg.showPrimaryIns = pref;
			if (settings.TryGetItem ("SECONDARYINS", ref pref)) this._selColumnsDlg.showSecondaryIns = pref;
		}
		#endregion Rallato.SettingsEngine.ISettingEngineAware implementation

        /// <summary>
        /// These getters forward to the column dialog, so they reflect the most recent
        /// ApplySavedSettings call or Select Columns session.
        /// </summary>
        public bool showTooth
        {
            get
            {
                return this._selColumnsDlg.showTooth;
            }
        }

        public bool showSurface
        {
            get
            {
                return this._selColumnsDlg.showSurface;
            }
        }

        public bool showProcCode
        {
            get
            {
                return this._selColumnsDlg.showProcCode;
            }
        }

        public bool showProvider
        {
            get
            {
                return this._selColumnsDlg.showProvider;
            }
        }

        public bool showDescription
        {
            get
            {
                return this._selColumnsDlg.showDescription;
            }
        }

        public bool showAmount
        {
            get
            {
                return this._selColumnsDlg.showAmount;
            }
        }

        public bool showPatPortion
        {
            get
            {
                return this._selColumnsDlg.showPatPortion;
            }
        }

        public bool showPrimaryIns
        {
            get
            {
                return this._selColumnsDlg.showPrimaryIns;
            }
        }

        public bool showSecondaryIns
        {
            get
            {
                return this._selColumnsDlg.showSecondaryIns;
            }
        }
    }
}
