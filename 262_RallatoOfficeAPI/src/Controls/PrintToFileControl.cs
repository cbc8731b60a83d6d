/*
 * A Windows Forms user control where the user opts to print to a file and types a file name, with
 * an inline error shown while that choice is incomplete or the name holds an invalid path
 * character. BindViewModel links the check box and text box to an audit report view model's
 * PrintToFile and FileName properties. The view model also rewrites the name once the text box is
 * validated. Each check or text change recomputes ErrorProviderText for the error provider, and
 * IsInValidState reads the same text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Controls.Core.Misc;
using Rallato.Office.API.AuditReport;
using Rallato.SettingsEngine;
using System.Text.RegularExpressions;

namespace Rallato.Office.API.Controls
{
    public class PrintToFileControl : UserControl, ISettingEngineAware
    {
        private IBaseAuditReportViewModel _baseAuditViewModel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox _printToFileCheckBox;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider _rallatoErrorProvider;
        private Rallato.Controls.CueTextBox _fileNameTextBox;
        private System.Windows.Forms.Panel panel1;

        public PrintToFileControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty whenever print-to-file is off, whatever the text box holds. Otherwise the first
        /// failing rule wins: an empty box gives the entry message, then any invalid path character
        /// gives the invalid-name message. The raw text is tested here, untrimmed, unlike
        /// SaveAsFileName.
        /// </summary>
        private string ErrorProviderText
        {
            get
            {
                if (_printToFileCheckBox.Checked)
                {
                    if (string.IsNullOrEmpty(_fileNameTextBox.Text))
                    {
                        return "A File Name must be entered.";
                    }
                    else
                    {
                        if (!IsValidFileName(_fileNameTextBox.Text))
                        {
                            return "Invalid file name.";
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Wraps the characters of Path.GetInvalidPathChars, escaped with Regex.Escape, in a
        /// bracket class, and rejects the name if any one of them occurs anywhere in it.
        /// </summary>
        private bool IsValidFileName(string testName)
        {
            Regex containsABadCharacter = new Regex("[" + Regex.Escape(new string(Path.GetInvalidPathChars())) + "]");
            if (containsABadCharacter.IsMatch(testName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps the view model for the Validated handler and binds both controls with
        /// OnPropertyChanged, so each change reaches the view model at once. Call this before the
        /// text box can be validated, because that handler uses the stored view model. Call it only
        /// once per control, since Windows Forms rejects a second binding to the same property.
        /// </summary>
        public void BindViewModel(IBaseAuditReportViewModel bindMe)
        {
            _baseAuditViewModel = bindMe;

            _printToFileCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", bindMe, "PrintToFile", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            _fileNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", bindMe, "FileName", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        }


        [Bindable(true, BindingDirection.TwoWay)]
        public bool PrintToFileChecked
        {
            get
            {
                return this._printToFileCheckBox.Checked;
            }
            set
            {
                this._printToFileCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// True when ErrorProviderText is empty: print-to-file is off, or the name is non-empty and
        /// has no invalid path character.
        /// </summary>
        public bool IsInValidState
        {
            get
            {
                return ErrorProviderText == string.Empty;
            }
        }

        [Bindable(true, BindingDirection.TwoWay)]
        public string SaveAsFileName
        {
            get
            {
                // The getter trims but the setter stores the value as given, so a value read back
                // can differ from the one that was set.
                return this._fileNameTextBox.Text.Trim();
            }
            set
            {
                this._fileNameTextBox.Text = value;
            }
        }

        /// <summary>
        /// The text box starts disabled in the designer and follows the check box. The error is
        /// refreshed because switching on with an empty name must show the message, and switching
        /// off must clear it.
        /// </summary>
        private void PrintToFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _fileNameTextBox.Enabled = _printToFileCheckBox.Checked;

            this._rallatoErrorProvider.SetError(_fileNameTextBox, ErrorProviderText);
        }

        private void FileNameTextBox_TextChanged(object sender, EventArgs e)
        {
            this._rallatoErrorProvider.SetError(_fileNameTextBox, ErrorProviderText);
        }

        private void FileNameTextBox_Validated(object sender, EventArgs e)
        {
            // Sends the trimmed name through the view model's ValidateFileName and writes the
            // result back into the text box.
            SaveAsFileName = _baseAuditViewModel.ValidateFileName(SaveAsFileName);
        }


        /// <summary>
        /// These keys must match the ones read in ApplySavedSettings.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray array = new SettingsArray();
            array.AddItem("Print2File", PrintToFileChecked, false);
            array.AddItem("FileName", SaveAsFileName, false);
            return array;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            // These locals shadow the properties, hence the this. prefix below. A key missing from
            // settings leaves the current control value unchanged.
            bool PrintToFileChecked = false;
            string SaveAsFileName = "";

            if (settings.TryGetItem("Print2File", ref PrintToFileChecked))
            {
                this.PrintToFileChecked = PrintToFileChecked;
            }

            if (settings.TryGetItem("FileName", ref SaveAsFileName))
            {
                this.SaveAsFileName = SaveAsFileName;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintToFileControl));
            this._printToFileCheckBox = new System.Windows.Forms.CheckBox();
            this._rallatoErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this._fileNameTextBox = new Rallato.Controls.CueTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._rallatoErrorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _printToFileCheckBox
            // 
            this._printToFileCheckBox.AutoSize = true;
            this._printToFileCheckBox.Location = new System.Drawing.Point(4, 4);
            this._printToFileCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._printToFileCheckBox.Name = "_printToFileCheckBox";
            this._printToFileCheckBox.Size = new System.Drawing.Size(101, 21);
            this._printToFileCheckBox.TabIndex = 0;
            this._printToFileCheckBox.Text = "Print to File";
            this._printToFileCheckBox.UseVisualStyleBackColor = true;
            this._printToFileCheckBox.CheckedChanged += new System.EventHandler(this.PrintToFileCheckBox_CheckedChanged);
            // 
            // _rallatoErrorProvider
            // 
            this._rallatoErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._rallatoErrorProvider.ContainerControl = this;
            this._rallatoErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("_rallatoErrorProvider.Icon")));
            // 
            // _fileNameTextBox
            // 
            this._fileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fileNameTextBox.CueText = "Enter File Name";
            this._fileNameTextBox.Enabled = false;
            this._fileNameTextBox.Location = new System.Drawing.Point(4, 32);
            this._fileNameTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._fileNameTextBox.Name = "_fileNameTextBox";
            this._fileNameTextBox.Size = new System.Drawing.Size(314, 22);
            this._fileNameTextBox.TabIndex = 1;
            this._fileNameTextBox.TextChanged += new System.EventHandler(this.FileNameTextBox_TextChanged);
            this._fileNameTextBox.Validated += new System.EventHandler(this.FileNameTextBox_Validated);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._printToFileCheckBox);
            this.panel1.Controls.Add(this._fileNameTextBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(322, 64);
            this.panel1.TabIndex = 2;
            // 
            // PrintToFileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(111, 64);
            this.Name = "PrintToFileControl";
            this.Size = new System.Drawing.Size(322, 64);
            ((System.ComponentModel.ISupportInitialize)(this._rallatoErrorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
