/*
 * A fixed-size dialog collects an image filter: a type chosen from a row of radio buttons drawn as
 * push buttons, plus a date range and a source from two drop-down lists. The caller passes source
 * items to the constructor, presets the properties, shows the dialog, then reads the properties
 * back after OK closes it. All the radio buttons sit on the form itself, so checking one unchecks
 * the rest.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Automator.Dialogs
{
	public class FilterDialog : Form
	{
		/// <summary>
		/// Index into the fixed date list, from 0 for "&lt;All&gt;" to 5 for "&gt;24 months", or -1
		/// when nothing is selected.
		/// </summary>
		public int SelectedDate
		{
			get { return comboBoxDate.SelectedIndex; }
			set { comboBoxDate.SelectedIndex = value; }
		}

		public int SelectedSource
		{
			get { return comboBoxSource.SelectedIndex; }
			set { comboBoxSource.SelectedIndex = value; }
		}

		public bool AllButtonChecked
		{
			get { return radioButtonAll.Checked; }
			set { radioButtonAll.Checked = value; }
		}

		public bool IoxButtonChecked
		{
			get { return radioButtonIntraoralXray.Checked; }
			set { radioButtonIntraoralXray.Checked = value; }
		}

		public bool EoxButtonChecked
		{
			get { return radioButtonExtraoralXray.Checked; }
			set { radioButtonExtraoralXray.Checked = value; }
		}

		public bool IocButtonChecked
		{
			get { return radioButtonIntraoralColor.Checked; }
			set { radioButtonIntraoralColor.Checked = value; }
		}

		public bool EocButtonChecked
		{
			get { return radioButtonExtraoralColor.Checked; }
			set { radioButtonExtraoralColor.Checked = value; }
		}

		public bool ModelButtonChecked
		{
			get { return radioButtonModel.Checked; }
			set { radioButtonModel.Checked = value; }
		}

		public bool VolumeButtonChecked
		{
			get { return radioButtonVolume.Checked; }
			set { radioButtonVolume.Checked = value; }
		}

		public bool AIButtonChecked
		{
			get { return radioButtonAI.Checked; }
			set { radioButtonAI.Checked = value; }
		}

		/// <summary>
		/// Write-only; the AI button starts hidden, so it is offered only after a caller sets this
		/// to true.
		/// </summary>
		public bool ShowAIButton
		{
			set { radioButtonAI.Visible = value; }
		}

		public FilterDialog(ComboBox.ObjectCollection sourceItems)
		{
			InitializeComponent();
			// The source list starts empty, so SelectedSource reads -1 until it is set.
			foreach (var o in sourceItems)
				comboBoxSource.Items.Add(o);
		}

		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			var radioButton = sender as RadioButton;
			// A change of selection raises this for both buttons, so the newly checked one turns
			// light blue and the old one returns to the default Control colour.
			if (radioButton != null)
				radioButton.BackColor = radioButton.Checked ? Color.LightBlue : System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
		}

		protected override void Dispose(bool disposing)
		{
			if ((disposing) && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private IContainer components;
		private Button buttonOk;
		private RadioButton radioButtonVolume;
		private RadioButton radioButtonModel;
		private RadioButton radioButtonExtraoralColor;
		private RadioButton radioButtonIntraoralColor;
		private RadioButton radioButtonExtraoralXray;
		private RadioButton radioButtonIntraoralXray;
		private RadioButton radioButtonAll;
		private Label labelDate;
		private ComboBox comboBoxDate;
		private Label labelSource;
		private ComboBox comboBoxSource;
		private ToolTip toolTip;
		private RadioButton radioButtonAI;

		private void InitializeComponent()
		{
			this.components = new Container();
			this.buttonOk = new Button();
			this.radioButtonVolume = new RadioButton();
			this.radioButtonModel = new RadioButton();
			this.radioButtonExtraoralColor = new RadioButton();
			this.radioButtonIntraoralColor = new RadioButton();
			this.radioButtonExtraoralXray = new RadioButton();
			this.radioButtonIntraoralXray = new RadioButton();
			this.radioButtonAll = new RadioButton();
			this.labelDate = new Label();
			this.comboBoxDate = new ComboBox();
			this.labelSource = new Label();
			this.comboBoxSource = new ComboBox();
			this.toolTip = new ToolTip(this.components);
			this.radioButtonAI = new RadioButton();
			base.SuspendLayout();
			this.buttonOk.DialogResult = DialogResult.OK;
			this.buttonOk.Location = new Point(545, 39);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new Size(75, 23);
			this.buttonOk.TabIndex = 12;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.radioButtonVolume.Appearance = Appearance.Button;
			this.radioButtonVolume.Location = new Point(558, 12);
			this.radioButtonVolume.Margin = new Padding(0, 3, 0, 3);
			this.radioButtonVolume.Name = "radioButtonVolume";
			this.radioButtonVolume.Size = new Size(31, 23);
			this.radioButtonVolume.TabIndex = 6;
			this.radioButtonVolume.Text = "3D";
			this.radioButtonVolume.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.radioButtonVolume, "Show 3D volumes only");
			this.radioButtonVolume.UseVisualStyleBackColor = false;
			this.radioButtonVolume.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			this.radioButtonModel.Appearance = Appearance.Button;
			this.radioButtonModel.Location = new Point(491, 12);
			this.radioButtonModel.Margin = new Padding(0, 3, 0, 3);
			this.radioButtonModel.Name = "radioButtonModel";
			this.radioButtonModel.Size = new Size(67, 23);
			this.radioButtonModel.TabIndex = 5;
			this.radioButtonModel.Text = "CAD/CAM";
			this.radioButtonModel.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.radioButtonModel, "Show CAD/CAM models only");
			this.radioButtonModel.UseVisualStyleBackColor = false;
			this.radioButtonModel.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			this.radioButtonExtraoralColor.Appearance = Appearance.Button;
			this.radioButtonExtraoralColor.Location = new Point(370, 12);
			this.radioButtonExtraoralColor.Margin = new Padding(0, 3, 0, 3);
			this.radioButtonExtraoralColor.Name = "radioButtonExtraoralColor";
			this.radioButtonExtraoralColor.Size = new Size(121, 23);
			this.radioButtonExtraoralColor.TabIndex = 4;
			this.radioButtonExtraoralColor.Text = "Extraoral Photographs";
			this.radioButtonExtraoralColor.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.radioButtonExtraoralColor, "Show extraoral photographs only");
			this.radioButtonExtraoralColor.UseVisualStyleBackColor = false;
			this.radioButtonExtraoralColor.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			this.radioButtonIntraoralColor.Appearance = Appearance.Button;
			this.radioButtonIntraoralColor.Location = new Point(252, 12);
			this.radioButtonIntraoralColor.Margin = new Padding(0, 3, 0, 3);
			this.radioButtonIntraoralColor.Name = "radioButtonIntraoralColor";
			this.radioButtonIntraoralColor.Size = new Size(118, 23);
			this.radioButtonIntraoralColor.TabIndex = 3;
			this.radioButtonIntraoralColor.Text = "Intraoral Photographs";
			this.radioButtonIntraoralColor.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.radioButtonIntraoralColor, "Show intraoral photographs only");
			this.radioButtonIntraoralColor.UseVisualStyleBackColor = false;
			this.radioButtonIntraoralColor.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			this.radioButtonExtraoralXray.Appearance = Appearance.Button;
			this.radioButtonExtraoralXray.Location = new Point(162, 12);
			this.radioButtonExtraoralXray.Margin = new Padding(0, 3, 0, 3);
			this.radioButtonExtraoralXray.Name = "radioButtonExtraoralXray";
			this.radioButtonExtraoralXray.Size = new Size(90, 23);
			this.radioButtonExtraoralXray.TabIndex = 2;
			this.radioButtonExtraoralXray.Text = "Extraoral X-rays";
			this.radioButtonExtraoralXray.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.radioButtonExtraoralXray, "Show extraoral x-rays only");
			this.radioButtonExtraoralXray.UseVisualStyleBackColor = false;
			this.radioButtonExtraoralXray.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			this.radioButtonIntraoralXray.Appearance = Appearance.Button;
			this.radioButtonIntraoralXray.Location = new Point(75, 12);
			this.radioButtonIntraoralXray.Margin = new Padding(0, 3, 0, 3);
			this.radioButtonIntraoralXray.Name = "radioButtonIntraoralXray";
			this.radioButtonIntraoralXray.Size = new Size(87, 23);
			this.radioButtonIntraoralXray.TabIndex = 1;
			this.radioButtonIntraoralXray.Text = "Intraoral X-rays";
			this.radioButtonIntraoralXray.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.radioButtonIntraoralXray, "Show intraoral x-rays only");
			this.radioButtonIntraoralXray.UseVisualStyleBackColor = false;
			this.radioButtonIntraoralXray.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			this.radioButtonAll.Appearance = Appearance.Button;
			this.radioButtonAll.BackColor = Color.LightBlue;
			this.radioButtonAll.Checked = true;
			this.radioButtonAll.Location = new Point(12, 12);
			this.radioButtonAll.Name = "radioButtonAll";
			this.radioButtonAll.Size = new Size(60, 23);
			this.radioButtonAll.TabIndex = 0;
			this.radioButtonAll.TabStop = true;
			this.radioButtonAll.Text = "All Types";
			this.radioButtonAll.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.radioButtonAll, "Show all types of images, models and volumes");
			this.radioButtonAll.UseVisualStyleBackColor = false;
			this.radioButtonAll.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			this.labelDate.Location = new Point(9, 45);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new Size(33, 13);
			this.labelDate.TabIndex = 8;
			this.labelDate.Text = "Date:";
			this.labelDate.TextAlign = ContentAlignment.MiddleCenter;
			this.comboBoxDate.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxDate.FormattingEnabled = true;
			this.comboBoxDate.Items.AddRange(new object[]
			{
				"<All>",
				"<3 months",
				"<6 months",
				"<12 months",
				"<24 months",
				">24 months"
			});
			this.comboBoxDate.Location = new Point(48, 41);
			this.comboBoxDate.Name = "comboBoxDate";
			this.comboBoxDate.Size = new Size(91, 21);
			this.comboBoxDate.TabIndex = 9;
			this.toolTip.SetToolTip(this.comboBoxDate, "Filter preview images by acquisition date");
			this.labelSource.Location = new Point(145, 45);
			this.labelSource.Name = "labelSource";
			this.labelSource.Size = new Size(44, 13);
			this.labelSource.TabIndex = 10;
			this.labelSource.Text = "Source:";
			this.labelSource.TextAlign = ContentAlignment.MiddleCenter;
			this.comboBoxSource.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSource.FormattingEnabled = true;
			this.comboBoxSource.Location = new Point(195, 41);
			this.comboBoxSource.Name = "comboBoxSource";
			this.comboBoxSource.Size = new Size(91, 21);
			this.comboBoxSource.TabIndex = 11;
			this.toolTip.SetToolTip(this.comboBoxSource, "Filter preview images by imaging software source");
			this.radioButtonAI.Appearance = Appearance.Button;
			this.radioButtonAI.Location = new Point(589, 12);
			this.radioButtonAI.Margin = new Padding(0, 3, 3, 3);
			this.radioButtonAI.Name = "radioButtonAI";
			this.radioButtonAI.Size = new Size(31, 23);
			this.radioButtonAI.TabIndex = 7;
			this.radioButtonAI.Text = "AI";
			this.radioButtonAI.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.radioButtonAI, "Show AI results only");
			this.radioButtonAI.UseVisualStyleBackColor = false;
			this.radioButtonAI.Visible = false;
			this.radioButtonAI.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			this.AcceptButton = this.buttonOk;
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size(630, 74);
			this.Controls.Add(this.radioButtonAI);
			this.Controls.Add(this.labelSource);
			this.Controls.Add(this.comboBoxSource);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.comboBoxDate);
			this.Controls.Add(this.radioButtonVolume);
			this.Controls.Add(this.radioButtonModel);
			this.Controls.Add(this.radioButtonExtraoralColor);
			this.Controls.Add(this.radioButtonIntraoralColor);
			this.Controls.Add(this.radioButtonExtraoralXray);
			this.Controls.Add(this.radioButtonIntraoralXray);
			this.Controls.Add(this.radioButtonAll);
			this.Controls.Add(this.buttonOk);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.Name = "FilterDialog";
			this.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Smart Image";
			base.ResumeLayout(false);
		}
	}
}
