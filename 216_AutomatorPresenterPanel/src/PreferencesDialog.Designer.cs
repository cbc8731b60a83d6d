using Automator.Utility;
using Automator.Connector;
using Automator.PresenterPanel.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Automator.PresenterPanel
{
    public partial class PreferencesDialog : Form
    {
        #region Windows Designer

        private System.ComponentModel.IContainer components = default;
        private ToolTip toolTip;

        #endregion

        #region Standard Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && components is object)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Control Events

        #endregion

        #region Initialize Component

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip = new ToolTip(components);
            buttonCancel = new System.Windows.Forms.Button();
            buttonOk = new System.Windows.Forms.Button();
            buttonShowLogs = new System.Windows.Forms.Button();
            checkBoxAllowSampleConnector = new System.Windows.Forms.CheckBox();
            comboBoxFilterCategory = new System.Windows.Forms.ComboBox();
            tabPageGeneral = new System.Windows.Forms.TabPage();
            labelFilterDefaults = new System.Windows.Forms.Label();
            labelVersion = new System.Windows.Forms.Label();
            tabControl = new System.Windows.Forms.TabControl();
            comboBoxFilterConnector = new System.Windows.Forms.ComboBox();
            tabPageGeneral.SuspendLayout();
            tabControl.SuspendLayout();
            SuspendLayout();
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(262, 286);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Cancel";
            toolTip.SetToolTip(buttonCancel, "Do not save preferences");
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            buttonOk.Location = new System.Drawing.Point(181, 286);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 23);
            buttonOk.TabIndex = 3;
            buttonOk.Text = "OK";
            toolTip.SetToolTip(buttonOk, "Save preferences and close");
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;
            // 
            // buttonShowLogs
            // 
            buttonShowLogs.Location = new System.Drawing.Point(239, 211);
            buttonShowLogs.Name = "buttonShowLogs";
            buttonShowLogs.Size = new System.Drawing.Size(75, 23);
            buttonShowLogs.TabIndex = 5;
            buttonShowLogs.Text = "Show Logs";
            toolTip.SetToolTip(buttonShowLogs, "Click to show the Smart Image log files");
            buttonShowLogs.UseVisualStyleBackColor = true;
            buttonShowLogs.Click += buttonShowLogs_Click;
            // 
            // checkBoxAllowSampleConnector
            // 
            checkBoxAllowSampleConnector.AutoSize = true;
            checkBoxAllowSampleConnector.Location = new System.Drawing.Point(6, 56);
            checkBoxAllowSampleConnector.Name = "checkBoxAllowSampleConnector";
            checkBoxAllowSampleConnector.Size = new System.Drawing.Size(167, 17);
            checkBoxAllowSampleConnector.TabIndex = 3;
            checkBoxAllowSampleConnector.Text = "Enable the Sample Connector";
            toolTip.SetToolTip(checkBoxAllowSampleConnector, "When enabled Smart Image will provide sample images for all patients.");
            checkBoxAllowSampleConnector.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilterCategory
            // 
            comboBoxFilterCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxFilterCategory.FormattingEnabled = true;
            comboBoxFilterCategory.Items.AddRange(new object[]
            {
            "All Types",
            "Intraoral X-rays",
            "Extraoral X-rays",
            "Intraoral Photographs",
            "Extraoral Photographs",
            "CAD/CAM",
            "3D"
            });
            comboBoxFilterCategory.Location = new System.Drawing.Point(6, 29);
            comboBoxFilterCategory.Name = "comboBoxFilterCategory";
            comboBoxFilterCategory.Size = new System.Drawing.Size(152, 21);
            comboBoxFilterCategory.TabIndex = 1;
            toolTip.SetToolTip(comboBoxFilterCategory, "Choose the default image type to show in the preview panel.");
            // 
            // tabPageGeneral
            // 
            tabPageGeneral.Controls.Add(comboBoxFilterConnector);
            tabPageGeneral.Controls.Add(labelFilterDefaults);
            tabPageGeneral.Controls.Add(comboBoxFilterCategory);
            tabPageGeneral.Controls.Add(checkBoxAllowSampleConnector);
            tabPageGeneral.Controls.Add(buttonShowLogs);
            tabPageGeneral.Controls.Add(labelVersion);
            tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            tabPageGeneral.Name = "tabPageGeneral";
            tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            tabPageGeneral.Size = new System.Drawing.Size(320, 240);
            tabPageGeneral.TabIndex = 0;
            tabPageGeneral.Text = "General";
            tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // labelFilterDefaults
            // 
            labelFilterDefaults.Location = new System.Drawing.Point(6, 3);
            labelFilterDefaults.Name = "labelFilterDefaults";
            labelFilterDefaults.Size = new System.Drawing.Size(245, 23);
            labelFilterDefaults.TabIndex = 0;
            labelFilterDefaults.Text = "Default preview filter category and connector:";
            labelFilterDefaults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelVersion
            // 
            labelVersion.Location = new System.Drawing.Point(6, 207);
            labelVersion.Name = "labelVersion";
            labelVersion.Size = new System.Drawing.Size(227, 30);
            labelVersion.TabIndex = 4;
            labelVersion.Text = "Pelnero Smart Image 1.0\r\n(01)00864058000319(10)";
            labelVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabPageGeneral);
            tabControl.Location = new System.Drawing.Point(13, 14);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(328, 266);
            tabControl.TabIndex = 5;
            // 
            // comboBoxFilterConnector
            // 
            comboBoxFilterConnector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxFilterConnector.FormattingEnabled = true;
            comboBoxFilterConnector.Items.AddRange(new object[]
            {
            "All Connectors"
            });
            comboBoxFilterConnector.Location = new System.Drawing.Point(164, 29);
            comboBoxFilterConnector.Name = "comboBoxFilterConnector";
            comboBoxFilterConnector.Size = new System.Drawing.Size(150, 21);
            comboBoxFilterConnector.TabIndex = 2;
            toolTip.SetToolTip(comboBoxFilterConnector, "Choose the default connector to be selected in the preview panel.");
            // 
            // PreferencesDialog
            // 
            AcceptButton = buttonOk;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(355, 322);
            Controls.Add(tabControl);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PreferencesDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Smart Image Preferences";
            tabPageGeneral.ResumeLayout(false);
            tabPageGeneral.PerformLayout();
            tabControl.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Constructor, Destructor

        public PreferencesDialog(IConnector[] connectors)
        {
            //This call is required by the designer.
            InitializeComponent();

            // Show the version information in labelVersion
            string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            labelVersion.Text = Resources.StringSmartImageVersion + Environment.NewLine +
                                Resources.StringUDI + assemblyVersion;

            comboBoxFilterCategory.SelectedIndex = AutomatorSettings.DefaultFilterCategory;

            _filterConnectors.Add(comboBoxFilterConnector.Items.Count - 1, string.Empty);
            foreach (var connector in connectors)
            {
                comboBoxFilterConnector.Items.Add(connector.LongName);
                _filterConnectors.Add(comboBoxFilterConnector.Items.Count - 1, connector.Guid);
                if (connector.Guid == AutomatorSettings.DefaultFilterConnector)
                {
                    comboBoxFilterConnector.SelectedIndex = comboBoxFilterConnector.Items.Count - 1;
                }
            }
            if (comboBoxFilterConnector.SelectedIndex == -1)
            {
                comboBoxFilterConnector.SelectedIndex = 0;
            }

            checkBoxAllowSampleConnector.Checked = AutomatorSettings.AllowSampleConnector;
        }

        private TabControl tabControl;
        private Button buttonCancel;
        private Button buttonOk;
        private TabPage tabPageGeneral;
        private CheckBox checkBoxAllowSampleConnector;
        private Button buttonShowLogs;
        private Label labelVersion;
        private Label labelFilterDefaults;
        private ComboBox comboBoxFilterCategory;
        private ComboBox comboBoxFilterConnector;

        #endregion
    }
}
