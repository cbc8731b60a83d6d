using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Themes;
using Rallato.Shared.Settings.Chart;

namespace Rallato.Chart.DisplaySetup
{
	public class SetupChartDisplayForm : Rallato.SettingsEngine.Themes.ThemeFormBaseEx, ISettingEngineAware
	{
		private const string CUSTOMCOLORS = "CustomColors";

		#region Control Declarations

		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ginigivaCheck;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker txColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker completedColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker existingColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker conditionColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker existingOtherColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker backgroundColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker gingivaColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker selectedColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker ToothNumberColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker clinicalColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraColorPicker examColorPicker;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor usePNColorCheck;
		private System.Windows.Forms.ComboBox TeethStyleComboBox;
		private Infragistics.Win.Misc.UltraLabel ultraLabel12;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor BackgroundCheck;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor legendCheck;
		private System.ComponentModel.Container components = null;

		#endregion Control Declarations

		#region Initialization and Disposal

		private SetupChartDisplayForm(Common.Interfaces.Settings.ISettingsManagerEx loadedThemeManager) 
			: base(loadedThemeManager)
		{
			InitializeComponent();
			PopulateTeethStyleComboBox();
		}

		private void PopulateTeethStyleComboBox()
		{
			TeethStyleComboBox.Items.Add(new TeethStyleTuple(EToothSets.Shaded, "Shaded"));
			TeethStyleComboBox.Items.Add(new TeethStyleTuple(EToothSets.LightShaded, "Lightly Shaded"));
			TeethStyleComboBox.Items.Add(new TeethStyleTuple(EToothSets.ShadeGray, "Shaded Gray"));
			TeethStyleComboBox.Items.Add(new TeethStyleTuple(EToothSets.Outline, "Outline"));
			TeethStyleComboBox.Items.Add(new TeethStyleTuple(EToothSets.ColoredOutline, "Colored Outline"));
		}

		public static void Launch(Common.Interfaces.Settings.ISettingsManagerEx loadedThemeManager)
		{
			SetupChartDisplayForm form = new SetupChartDisplayForm(loadedThemeManager);
			form.ShowDialog();
		}

		protected override void ApplyThemeToDialog(Common.Interfaces.Settings.ITheme theme)
		{
			ApplyDisplayTheme((XMLDisplayTheme)theme);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion Initialization and Disposal

		#region Theme Mangement

		private void ApplyDisplayTheme(XMLDisplayTheme applyMe)
		{
			ginigivaCheck.Checked = applyMe.ShowGingivaLines;
			txColorPicker.Color = applyMe.TreatmentPlanColor;
			completedColorPicker.Color = applyMe.CompletedWorkColor;
			existingColorPicker.Color = applyMe.ExistingWorkColor;
			conditionColorPicker.Color = applyMe.ConditionColor;
			existingOtherColorPicker.Color = applyMe.ExistingOtherWorkColor;
			backgroundColorPicker.Color = applyMe.InnerColor;
			gingivaColorPicker.Color = applyMe.GingivaColor;
			selectedColorPicker.Color = applyMe.SelectionColor;
			ToothNumberColorPicker.Color = applyMe.NumberColor;
			clinicalColorPicker.Color = applyMe.ClinicalNotesColor;
			examColorPicker.Color = applyMe.ExamsColor;
			usePNColorCheck.Checked = applyMe.UseColorsInProgressNotes;
			for (int i=0;i<TeethStyleComboBox.Items.Count; ++i)
			{
				if ( ((TeethStyleTuple)TeethStyleComboBox.Items[i]).TeethSet == applyMe.TeethSet )
				{
					TeethStyleComboBox.SelectedIndex = i;
					break;
				}
			}
			if (applyMe.BackgroundStyle.Equals(EBackgroundStyle.Radial))
				BackgroundCheck.Checked = true;
			else
				BackgroundCheck.Checked = false;
			legendCheck.Checked = applyMe.ShowLandRLegend;
			ginigivaCheck.Checked = applyMe.ShowGingivaLines;
		}

		private XMLDisplayTheme SelectedDisplayTheme
		{
			get { return CurrentlySelectedTheme as XMLDisplayTheme; }
		}

		#endregion Theme Management

		#region Controls

		private void txColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.TreatmentPlanColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void completedColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.CompletedWorkColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void existingColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.ExistingWorkColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}
		private void existingOtherColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.ExistingOtherWorkColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void conditionColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.ConditionColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void backgroundColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.InnerColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void gingivaColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.GingivaColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void selectedColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.SelectionColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void ToothNumberColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.NumberColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void clinicalColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.ClinicalNotesColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void examColorPicker_ColorChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.ExamsColor = (sender as Infragistics.Win.UltraWinEditors.UltraColorPicker).Color;
		}

		private void usePNColorCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.UseColorsInProgressNotes = (sender as Infragistics.Win.UltraWinEditors.UltraCheckEditor).Checked;
		}

		private void ginigivaCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.ShowGingivaLines = ginigivaCheck.Checked;
		}

		private void BackgroundCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( BackgroundCheck.Checked ) 
				SelectedDisplayTheme.BackgroundStyle = EBackgroundStyle.Radial;
			else
				SelectedDisplayTheme.BackgroundStyle = EBackgroundStyle.Flat;
		}

		private void legendCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.ShowLandRLegend = legendCheck.Checked;
		}

		private void TeethStyleComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectedDisplayTheme.TeethSet = ((TeethStyleTuple)TeethStyleComboBox.SelectedItem).TeethSet;
		}

		private void SetupChartDisplayForm_Load(object sender, System.EventArgs e)
		{
			SettingsEngine.SettingsEngine.ApplySettingFile(this, "ChartDisplay", ESettingFileType.User, "");
		}

		private void SetupChartDisplayForm_Closed(object sender, System.EventArgs e)
		{
			SettingsEngine.SettingsEngine.GenerateSettingFile(this, "ChartDisplay", ESettingFileType.User, "");
		}

		private void txColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref txColorPicker);
		}

		private void txColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref txColorPicker);
		}

		private void completedColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref completedColorPicker);
		}

		private void completedColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref completedColorPicker);
		}

		private void existingColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref existingColorPicker);
		}

		private void existingColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref existingColorPicker);
		}

		private void existingOtherColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref existingOtherColorPicker);
		}

		private void existingOtherColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref existingOtherColorPicker);
		}

		private void conditionColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref conditionColorPicker);
		}

		private void conditionColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref conditionColorPicker);
		}

		private void backgroundColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref backgroundColorPicker);
		}

		private void backgroundColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref backgroundColorPicker);
		}

		private void gingivaColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref gingivaColorPicker);
		}

		private void gingivaColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref gingivaColorPicker);
		}

		private void selectedColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref selectedColorPicker);
		}

		private void selectedColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref selectedColorPicker);
		}

		private void ToothNumberColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref ToothNumberColorPicker);
		}

		private void ToothNumberColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref ToothNumberColorPicker);
		}

		private void clinicalColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref clinicalColorPicker);
		}

		private void clinicalColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref clinicalColorPicker);
		}

		private void examColorPicker_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LoadColorPickerCustomColors(ref examColorPicker);
		}

		private void examColorPicker_AfterCloseUp(object sender, System.EventArgs e)
		{
			SaveColorPickerCustomColors(ref examColorPicker);
		}

		#endregion Controls

		#region Custom Color handlers
		private System.Collections.Generic.List<System.Drawing.Color> customColors = new System.Collections.Generic.List<System.Drawing.Color>();

		private void LoadColorPickerCustomColors(ref Infragistics.Win.UltraWinEditors.UltraColorPicker cpe)
		{
			int i = 0;
			foreach (System.Drawing.Color cpeColor in customColors)
			{
				cpe.CustomColors[i].Color = cpeColor;
				i++;
			}
		}

		private void SaveColorPickerCustomColors(ref Infragistics.Win.UltraWinEditors.UltraColorPicker cpe)
		{
			customColors.Clear();
			for (int i = 0; i < cpe.CustomColors.Length; i++)
				customColors.Add(cpe.CustomColors[i].Color);
		}

		#endregion Custom Color handlers

		#region Interface Implementations

		public SettingsArray GetSaveSettings()
		{
			SettingsArray setting = new SettingsArray();

			setting.AddFormInfo(this, true, false);

			//CustomerColors (count and values)
			int idx = customColors.Count;
			setting.AddItem("ColorCount", idx, false);

			while (idx-- > 0)
			{
				setting.AddItem("CC" + idx.ToString(), customColors[idx], false);
			}
			
			return setting;
		}

		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			settings.ApplyFormInfo(this);

			int k = customColors.Count;
			k = settings.GetItem<int>("ColorCount");
			for (int i = 0; i < k; i++)
			{
				customColors.Add(settings.GetItem<System.Drawing.Color>("CC" + i.ToString()));
			}
		}

		#endregion Interface Implementations

		#region Windows Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.existingOtherColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.conditionColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.existingColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.completedColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.txColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.ToothNumberColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.selectedColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.gingivaColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.backgroundColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
			this.usePNColorCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
			this.examColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.clinicalColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.ginigivaCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.TeethStyleComboBox = new System.Windows.Forms.ComboBox();
			this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
			this.BackgroundCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.legendCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.existingOtherColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.existingColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.completedColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ToothNumberColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectedColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gingivaColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
			this.ultraGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.examColorPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clinicalColorPicker)).BeginInit();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(218, 424);
			this.OKButton.TabIndex = 0;
			// 
			// themesLabel
			// 
			this.themesLabel.Location = new System.Drawing.Point(13, 8);
			// 
			// themeComboBox
			// 
			this.themeComboBox.Location = new System.Drawing.Point(11, 25);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(298, 424);
			this.cancelButton.TabIndex = 1;
			// 
			// manageThemeButton
			// 
			this.manageThemeButton.Location = new System.Drawing.Point(107, 424);
			this.manageThemeButton.Size = new System.Drawing.Size(108, 24);
			// 
			// saveThemeButton
			// 
			this.saveThemeButton.Location = new System.Drawing.Point(16, 424);
			this.saveThemeButton.Size = new System.Drawing.Size(88, 24);
			this.saveThemeButton.TabIndex = 19;
			this.saveThemeButton.Text = "S&ave Theme...";
			// 
			// manageReserveButton
			// 
			this.manageReserveButton.Location = new System.Drawing.Point(108, 407);
			this.manageReserveButton.Size = new System.Drawing.Size(33, 17);
			// 
			// saveReserveButton
			// 
			this.saveReserveButton.Location = new System.Drawing.Point(71, 407);
			this.saveReserveButton.Size = new System.Drawing.Size(33, 17);
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
			this.ultraGroupBox1.Controls.Add(this.existingOtherColorPicker);
			this.ultraGroupBox1.Controls.Add(this.conditionColorPicker);
			this.ultraGroupBox1.Controls.Add(this.existingColorPicker);
			this.ultraGroupBox1.Controls.Add(this.completedColorPicker);
			this.ultraGroupBox1.Controls.Add(this.txColorPicker);
			this.ultraGroupBox1.Location = new System.Drawing.Point(8, 48);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(176, 256);
			this.ultraGroupBox1.TabIndex = 3;
			this.ultraGroupBox1.Text = "Paint Colors:";
			// 
			// ultraLabel5
			// 
			this.ultraLabel5.Location = new System.Drawing.Point(16, 208);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(128, 16);
			this.ultraLabel5.TabIndex = 7;
			this.ultraLabel5.Text = "&Conditions/Diagnoses:";
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.Location = new System.Drawing.Point(16, 160);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel4.TabIndex = 6;
			this.ultraLabel4.Text = "Existing &Other:";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(16, 112);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel3.TabIndex = 5;
			this.ultraLabel3.Text = "&Existing:";
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(16, 64);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel2.TabIndex = 4;
			this.ultraLabel2.Text = "Completed &Work:";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(16, 16);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel1.TabIndex = 3;
			this.ultraLabel1.Text = "&Treatment Plan:";
			// 
			// existingOtherColorPicker
			// 
			this.existingOtherColorPicker.Location = new System.Drawing.Point(16, 176);
			this.existingOtherColorPicker.Name = "existingOtherColorPicker";
			this.existingOtherColorPicker.Size = new System.Drawing.Size(144, 21);
			this.existingOtherColorPicker.TabIndex = 6;
			this.existingOtherColorPicker.Text = "Control";
			this.existingOtherColorPicker.ColorChanged += new System.EventHandler(this.existingOtherColorPicker_ColorChanged);
			this.existingOtherColorPicker.AfterCloseUp += new System.EventHandler(this.existingOtherColorPicker_AfterCloseUp);
			this.existingOtherColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.existingOtherColorPicker_BeforeDropDown);
			// 
			// conditionColorPicker
			// 
			this.conditionColorPicker.Location = new System.Drawing.Point(16, 224);
			this.conditionColorPicker.Name = "conditionColorPicker";
			this.conditionColorPicker.Size = new System.Drawing.Size(144, 21);
			this.conditionColorPicker.TabIndex = 7;
			this.conditionColorPicker.Text = "Control";
			this.conditionColorPicker.ColorChanged += new System.EventHandler(this.conditionColorPicker_ColorChanged);
			this.conditionColorPicker.AfterCloseUp += new System.EventHandler(this.conditionColorPicker_AfterCloseUp);
			this.conditionColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.conditionColorPicker_BeforeDropDown);
			// 
			// existingColorPicker
			// 
			this.existingColorPicker.Location = new System.Drawing.Point(16, 128);
			this.existingColorPicker.Name = "existingColorPicker";
			this.existingColorPicker.Size = new System.Drawing.Size(144, 21);
			this.existingColorPicker.TabIndex = 5;
			this.existingColorPicker.Text = "Control";
			this.existingColorPicker.ColorChanged += new System.EventHandler(this.existingColorPicker_ColorChanged);
			this.existingColorPicker.AfterCloseUp += new System.EventHandler(this.existingColorPicker_AfterCloseUp);
			this.existingColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.existingColorPicker_BeforeDropDown);
			// 
			// completedColorPicker
			// 
			this.completedColorPicker.Location = new System.Drawing.Point(16, 80);
			this.completedColorPicker.Name = "completedColorPicker";
			this.completedColorPicker.Size = new System.Drawing.Size(144, 21);
			this.completedColorPicker.TabIndex = 4;
			this.completedColorPicker.Text = "Control";
			this.completedColorPicker.ColorChanged += new System.EventHandler(this.completedColorPicker_ColorChanged);
			this.completedColorPicker.AfterCloseUp += new System.EventHandler(this.completedColorPicker_AfterCloseUp);
			this.completedColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.completedColorPicker_BeforeDropDown);
			// 
			// txColorPicker
			// 
			this.txColorPicker.Location = new System.Drawing.Point(16, 32);
			this.txColorPicker.Name = "txColorPicker";
			this.txColorPicker.Size = new System.Drawing.Size(144, 21);
			this.txColorPicker.TabIndex = 3;
			this.txColorPicker.Text = "Control";
			this.txColorPicker.ColorChanged += new System.EventHandler(this.txColorPicker_ColorChanged);
			this.txColorPicker.AfterCloseUp += new System.EventHandler(this.txColorPicker_AfterCloseUp);
			this.txColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.txColorPicker_BeforeDropDown);
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Controls.Add(this.ultraLabel9);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel8);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel7);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
			this.ultraGroupBox2.Controls.Add(this.ToothNumberColorPicker);
			this.ultraGroupBox2.Controls.Add(this.selectedColorPicker);
			this.ultraGroupBox2.Controls.Add(this.gingivaColorPicker);
			this.ultraGroupBox2.Controls.Add(this.backgroundColorPicker);
			this.ultraGroupBox2.Location = new System.Drawing.Point(192, 48);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(184, 208);
			this.ultraGroupBox2.TabIndex = 12;
			this.ultraGroupBox2.Text = "Screen Colors:";
			// 
			// ultraLabel9
			// 
			this.ultraLabel9.Location = new System.Drawing.Point(16, 160);
			this.ultraLabel9.Name = "ultraLabel9";
			this.ultraLabel9.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel9.TabIndex = 15;
			this.ultraLabel9.Text = "Tooth &Numbers:";
			// 
			// ultraLabel8
			// 
			this.ultraLabel8.Location = new System.Drawing.Point(16, 112);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel8.TabIndex = 14;
			this.ultraLabel8.Text = "Se&lection:";
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.Location = new System.Drawing.Point(16, 64);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel7.TabIndex = 13;
			this.ultraLabel7.Text = "&Gingiva:";
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.Location = new System.Drawing.Point(16, 16);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel6.TabIndex = 12;
			this.ultraLabel6.Text = "&Background:";
			// 
			// ToothNumberColorPicker
			// 
			this.ToothNumberColorPicker.Location = new System.Drawing.Point(16, 176);
			this.ToothNumberColorPicker.Name = "ToothNumberColorPicker";
			this.ToothNumberColorPicker.Size = new System.Drawing.Size(152, 21);
			this.ToothNumberColorPicker.TabIndex = 15;
			this.ToothNumberColorPicker.Text = "Control";
			this.ToothNumberColorPicker.ColorChanged += new System.EventHandler(this.ToothNumberColorPicker_ColorChanged);
			this.ToothNumberColorPicker.AfterCloseUp += new System.EventHandler(this.ToothNumberColorPicker_AfterCloseUp);
			this.ToothNumberColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.ToothNumberColorPicker_BeforeDropDown);
			// 
			// selectedColorPicker
			// 
			this.selectedColorPicker.Location = new System.Drawing.Point(16, 128);
			this.selectedColorPicker.Name = "selectedColorPicker";
			this.selectedColorPicker.Size = new System.Drawing.Size(152, 21);
			this.selectedColorPicker.TabIndex = 14;
			this.selectedColorPicker.Text = "Control";
			this.selectedColorPicker.ColorChanged += new System.EventHandler(this.selectedColorPicker_ColorChanged);
			this.selectedColorPicker.AfterCloseUp += new System.EventHandler(this.selectedColorPicker_AfterCloseUp);
			this.selectedColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.selectedColorPicker_BeforeDropDown);
			// 
			// gingivaColorPicker
			// 
			this.gingivaColorPicker.Location = new System.Drawing.Point(16, 80);
			this.gingivaColorPicker.Name = "gingivaColorPicker";
			this.gingivaColorPicker.Size = new System.Drawing.Size(152, 21);
			this.gingivaColorPicker.TabIndex = 13;
			this.gingivaColorPicker.Text = "Control";
			this.gingivaColorPicker.ColorChanged += new System.EventHandler(this.gingivaColorPicker_ColorChanged);
			this.gingivaColorPicker.AfterCloseUp += new System.EventHandler(this.gingivaColorPicker_AfterCloseUp);
			this.gingivaColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.gingivaColorPicker_BeforeDropDown);
			// 
			// backgroundColorPicker
			// 
			this.backgroundColorPicker.Location = new System.Drawing.Point(16, 32);
			this.backgroundColorPicker.Name = "backgroundColorPicker";
			this.backgroundColorPicker.Size = new System.Drawing.Size(152, 21);
			this.backgroundColorPicker.TabIndex = 12;
			this.backgroundColorPicker.Text = "Control";
			this.backgroundColorPicker.ColorChanged += new System.EventHandler(this.backgroundColorPicker_ColorChanged);
			this.backgroundColorPicker.AfterCloseUp += new System.EventHandler(this.backgroundColorPicker_AfterCloseUp);
			this.backgroundColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.backgroundColorPicker_BeforeDropDown);
			// 
			// ultraGroupBox3
			// 
			this.ultraGroupBox3.Controls.Add(this.usePNColorCheck);
			this.ultraGroupBox3.Controls.Add(this.ultraLabel11);
			this.ultraGroupBox3.Controls.Add(this.ultraLabel10);
			this.ultraGroupBox3.Controls.Add(this.examColorPicker);
			this.ultraGroupBox3.Controls.Add(this.clinicalColorPicker);
			this.ultraGroupBox3.Location = new System.Drawing.Point(192, 256);
			this.ultraGroupBox3.Name = "ultraGroupBox3";
			this.ultraGroupBox3.Size = new System.Drawing.Size(184, 152);
			this.ultraGroupBox3.TabIndex = 16;
			this.ultraGroupBox3.Text = "Progress Note Colors:";
			// 
			// usePNColorCheck
			// 
			this.usePNColorCheck.Location = new System.Drawing.Point(16, 24);
			this.usePNColorCheck.Name = "usePNColorCheck";
			this.usePNColorCheck.Size = new System.Drawing.Size(144, 24);
			this.usePNColorCheck.TabIndex = 16;
			this.usePNColorCheck.Text = "Use &Paint Colors for Progress Notes";
			this.usePNColorCheck.UseMnemonics = true;
			this.usePNColorCheck.CheckedChanged += new System.EventHandler(this.usePNColorCheck_CheckedChanged);
			// 
			// ultraLabel11
			// 
			this.ultraLabel11.Location = new System.Drawing.Point(16, 104);
			this.ultraLabel11.Name = "ultraLabel11";
			this.ultraLabel11.Size = new System.Drawing.Size(152, 16);
			this.ultraLabel11.TabIndex = 18;
			this.ultraLabel11.Text = "E&xams ( Perio, CR, Images):";
			// 
			// ultraLabel10
			// 
			this.ultraLabel10.Location = new System.Drawing.Point(16, 56);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.Size = new System.Drawing.Size(120, 16);
			this.ultraLabel10.TabIndex = 17;
			this.ultraLabel10.Text = "Gene&ral Clinical Notes:";
			// 
			// examColorPicker
			// 
			this.examColorPicker.Location = new System.Drawing.Point(16, 120);
			this.examColorPicker.Name = "examColorPicker";
			this.examColorPicker.Size = new System.Drawing.Size(152, 21);
			this.examColorPicker.TabIndex = 18;
			this.examColorPicker.Text = "Control";
			this.examColorPicker.ColorChanged += new System.EventHandler(this.examColorPicker_ColorChanged);
			this.examColorPicker.AfterCloseUp += new System.EventHandler(this.examColorPicker_AfterCloseUp);
			this.examColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.examColorPicker_BeforeDropDown);
			// 
			// clinicalColorPicker
			// 
			this.clinicalColorPicker.Location = new System.Drawing.Point(16, 72);
			this.clinicalColorPicker.Name = "clinicalColorPicker";
			this.clinicalColorPicker.Size = new System.Drawing.Size(152, 21);
			this.clinicalColorPicker.TabIndex = 17;
			this.clinicalColorPicker.Text = "Control";
			this.clinicalColorPicker.ColorChanged += new System.EventHandler(this.clinicalColorPicker_ColorChanged);
			this.clinicalColorPicker.AfterCloseUp += new System.EventHandler(this.clinicalColorPicker_AfterCloseUp);
			this.clinicalColorPicker.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.clinicalColorPicker_BeforeDropDown);
			// 
			// ginigivaCheck
			// 
			this.ginigivaCheck.Location = new System.Drawing.Point(24, 325);
			this.ginigivaCheck.Name = "ginigivaCheck";
			this.ginigivaCheck.Size = new System.Drawing.Size(152, 20);
			this.ginigivaCheck.TabIndex = 9;
			this.ginigivaCheck.Text = "&Show Lines on Gingiva";
			this.ginigivaCheck.UseMnemonics = true;
			this.ginigivaCheck.CheckedChanged += new System.EventHandler(this.ginigivaCheck_CheckedChanged);
			// 
			// TeethStyleComboBox
			// 
			this.TeethStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TeethStyleComboBox.Location = new System.Drawing.Point(22, 384);
			this.TeethStyleComboBox.Name = "TeethStyleComboBox";
			this.TeethStyleComboBox.Size = new System.Drawing.Size(121, 21);
			this.TeethStyleComboBox.TabIndex = 11;
			this.TeethStyleComboBox.SelectedIndexChanged += new System.EventHandler(this.TeethStyleComboBox_SelectedIndexChanged);
			// 
			// ultraLabel12
			// 
			this.ultraLabel12.Location = new System.Drawing.Point(20, 368);
			this.ultraLabel12.Name = "ultraLabel12";
			this.ultraLabel12.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel12.TabIndex = 11;
			this.ultraLabel12.Text = "Tooth St&yle";
			// 
			// BackgroundCheck
			// 
			this.BackgroundCheck.Location = new System.Drawing.Point(24, 305);
			this.BackgroundCheck.Name = "BackgroundCheck";
			this.BackgroundCheck.Size = new System.Drawing.Size(168, 20);
			this.BackgroundCheck.TabIndex = 8;
			this.BackgroundCheck.Text = "&Use Gradient on Background";
			this.BackgroundCheck.UseMnemonics = true;
			this.BackgroundCheck.CheckedChanged += new System.EventHandler(this.BackgroundCheck_CheckedChanged);
			// 
			// legendCheck
			// 
			this.legendCheck.Location = new System.Drawing.Point(24, 345);
			this.legendCheck.Name = "legendCheck";
			this.legendCheck.Size = new System.Drawing.Size(160, 20);
			this.legendCheck.TabIndex = 10;
			this.legendCheck.Text = "S&how L and R Legend";
			this.legendCheck.UseMnemonics = true;
			this.legendCheck.CheckedChanged += new System.EventHandler(this.legendCheck_CheckedChanged);
			// 
			// SetupChartDisplayForm
			// 
			this.ClientSize = new System.Drawing.Size(383, 456);
			this.ControlBox = false;
			this.Controls.Add(this.legendCheck);
			this.Controls.Add(this.BackgroundCheck);
			this.Controls.Add(this.ultraLabel12);
			this.Controls.Add(this.TeethStyleComboBox);
			this.Controls.Add(this.ginigivaCheck);
			this.Controls.Add(this.ultraGroupBox3);
			this.Controls.Add(this.ultraGroupBox2);
			this.Controls.Add(this.ultraGroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SetupChartDisplayForm";
			this.Text = "Chart Display Setup";
			this.Load += new System.EventHandler(this.SetupChartDisplayForm_Load);
			this.Closed += new System.EventHandler(this.SetupChartDisplayForm_Closed);
			this.Controls.SetChildIndex(this.manageThemeButton, 0);
			this.Controls.SetChildIndex(this.saveThemeButton, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox3, 0);
			this.Controls.SetChildIndex(this.OKButton, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.ginigivaCheck, 0);
			this.Controls.SetChildIndex(this.saveReserveButton, 0);
			this.Controls.SetChildIndex(this.manageReserveButton, 0);
			this.Controls.SetChildIndex(this.TeethStyleComboBox, 0);
			this.Controls.SetChildIndex(this.ultraLabel12, 0);
			this.Controls.SetChildIndex(this.BackgroundCheck, 0);
			this.Controls.SetChildIndex(this.legendCheck, 0);
			this.Controls.SetChildIndex(this.themeComboBox, 0);
			this.Controls.SetChildIndex(this.themesLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.existingOtherColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.conditionColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.existingColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.completedColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			this.ultraGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ToothNumberColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectedColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gingivaColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
			this.ultraGroupBox3.ResumeLayout(false);
			this.ultraGroupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.examColorPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clinicalColorPicker)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region ProcessMnemonic Key Handling
		
		private class TeethStyleTuple
		{
			public EToothSets TeethSet;
			public string DisplayString;

			public TeethStyleTuple(EToothSets tset, string display)
			{
				TeethSet = tset;
				DisplayString = display;
			}
			
			public override string ToString()
			{
				return DisplayString;
			}
		}

		
		protected override bool ProcessMnemonic(char charCode)
		{
			bool retVal = true;
			switch (charCode)
			{
				case 'D':
				case 'd':
					// Theme combo box
					this.themeComboBox.Focus();
					break;
				case 'T':
				case 't':
					// Treatment Plan color picker
					this.txColorPicker.Focus();
					break;
				case 'W':
				case 'w':
					// Completed Work color picker
					this.completedColorPicker.Focus();
					break;
				case 'E':
				case 'e':
					// Existing color picker
					this.existingColorPicker.Focus();
					break;
				case 'O':
				case 'o':
					// Existing Other picker
					this.existingOtherColorPicker.Focus();
					break;
				case 'C':
				case 'c':
					// Conditions/Diagnoses color picker
					this.conditionColorPicker.Focus();
					break;
				case 'U':
				case 'u':
					// Use Gradient on Background
					if (this.BackgroundCheck.Checked)
						this.BackgroundCheck.Checked = false;
					else
						this.BackgroundCheck.Checked = true;
					this.BackgroundCheck.Focus();
					break;
				case 'S':
				case 's':
					// Show Lines on Gingiva
					if (this.ginigivaCheck.Checked)
						this.ginigivaCheck.Checked = false;
					else
						this.ginigivaCheck.Checked = true;
					this.ginigivaCheck.Focus();
					break;
				case 'H':
				case 'h':
					// Show L and R Legend
					if (this.legendCheck.Checked)
						this.legendCheck.Checked = false;
					else
						this.legendCheck.Checked = true;
					this.legendCheck.Focus();
					break;
				case 'Y':
				case 'y':
					// Teeth Style combo box
					this.TeethStyleComboBox.Focus();
					break;
				case 'A':
				case 'a':
					// Save Theme button
					this.saveThemeButton.Focus();
					break;
				case 'B':
				case 'b':
					// Background color picker
					this.backgroundColorPicker.Focus();
					break;
				case 'G':
				case 'g':
					// Gingiva color picker
					this.gingivaColorPicker.Focus();
					break;
				case 'L':
				case 'l':
					// Selection color picker
					this.selectedColorPicker.Focus();
					break;
				case 'N':
				case 'n':
					// Tooth Number color picker
					this.ToothNumberColorPicker.Focus();
					break;
				case 'P':
				case 'p':
					// Use Paint Colors for Progress Notes
					if (this.usePNColorCheck.Checked)
						this.usePNColorCheck.Checked = false;
					else
						this.usePNColorCheck.Checked = true;
					this.usePNColorCheck.Focus();
					break;
				case 'R':
				case 'r':
					// Clinical Notes color picker
					this.clinicalColorPicker.Focus();
					break;
				case 'X':
				case 'x':
					// Exams color picker
					this.examColorPicker.Focus();
					break;
				default:
					retVal = false;
					break;
			}
			return retVal;
		}
		#endregion

		
	}
}
