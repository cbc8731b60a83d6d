namespace Rallato.Office.API.AuditReport
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Rallato.Common.Controls.Core;
    using Rallato.Controls.Core.List;
    using Rallato.Controls.Core.Misc;
    using Rallato.Controls.Core.Range;
    using Rallato.Controls.Welvavel;
    using Brivino.Gui.Mvvm.WinForms;
    using Rallato.Office.API.Controls;

    public partial class ProvStaffAuditReportForm : BaseView<IProvStaffAuditReportViewModel>
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///  True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProvStaffAuditReportForm));
            this._cancelButton = new System.Windows.Forms.Button();
            this._okayButton = new System.Windows.Forms.Button();
            this._byActivationUserRadioButton = new System.Windows.Forms.RadioButton();
            this._byReplacementUserRadioButton = new System.Windows.Forms.RadioButton();
            this._includeDetailsCB = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._relativeDateRangeOrSpecficDateControl = new Rallato.Controls.Core.Range.RelativeOrAbsoluteDateRangeControl();
            this._providerListControl = new Rallato.Controls.Core.List.ProviderAndExternalStaffListControl();
            this._rallatoErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this._printToFileControl = new Rallato.Office.API.Controls.PrintToFileControl();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rallatoErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            // 
            // _okayButton
            // 
            resources.ApplyResources(this._okayButton, "_okayButton");
            this._okayButton.Name = "_okayButton";
            this._okayButton.Click += new System.EventHandler(this.OkayButton_Click);
            // 
            // _byActivationUserRadioButton
            // 
            resources.ApplyResources(this._byActivationUserRadioButton, "_byActivationUserRadioButton");
            this._byActivationUserRadioButton.Checked = true;
            this._byActivationUserRadioButton.Name = "_byActivationUserRadioButton";
            this._byActivationUserRadioButton.TabStop = true;
            this._byActivationUserRadioButton.UseVisualStyleBackColor = true;
            // 
            // _byReplacementUserRadioButton
            // 
            resources.ApplyResources(this._byReplacementUserRadioButton, "_byReplacementUserRadioButton");
            this._byReplacementUserRadioButton.Name = "_byReplacementUserRadioButton";
            this._byReplacementUserRadioButton.TabStop = true;
            this._byReplacementUserRadioButton.UseVisualStyleBackColor = true;
            // 
            // _includeDetailsCB
            // 
            resources.ApplyResources(this._includeDetailsCB, "_includeDetailsCB");
            this._rallatoErrorProvider.SetIconAlignment(this._includeDetailsCB, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_includeDetailsCB.IconAlignment"))));
            this._includeDetailsCB.Name = "_includeDetailsCB";
            this._includeDetailsCB.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._relativeDateRangeOrSpecficDateControl);
            this.panel1.Controls.Add(this._includeDetailsCB);
            this.panel1.Controls.Add(this._byActivationUserRadioButton);
            this.panel1.Controls.Add(this._cancelButton);
            this.panel1.Controls.Add(this._okayButton);
            this.panel1.Controls.Add(this._printToFileControl);
            this.panel1.Controls.Add(this._providerListControl);
            this.panel1.Controls.Add(this._byReplacementUserRadioButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // _relativeDateRangeOrSpecficDateControl
            // 
            this._relativeDateRangeOrSpecficDateControl.FromAbsoluteDate = new System.DateTime(2020, 2, 18, 0, 0, 0, 0);
            this._relativeDateRangeOrSpecficDateControl.FromRelativeDateOffset = Rallato.Common.RecurringTasks.ERelativeDateOffset.Months;
            this._relativeDateRangeOrSpecficDateControl.FromUnitValue = 1;
            this._relativeDateRangeOrSpecficDateControl.IncludeFromNext = false;
            this._relativeDateRangeOrSpecficDateControl.IncludeToNext = false;
            resources.ApplyResources(this._relativeDateRangeOrSpecficDateControl, "_relativeDateRangeOrSpecficDateControl");
            this._relativeDateRangeOrSpecficDateControl.Name = "_relativeDateRangeOrSpecficDateControl";
            this._relativeDateRangeOrSpecficDateControl.ToAbsoluteDate = new System.DateTime(2020, 2, 18, 0, 0, 0, 0);
            this._relativeDateRangeOrSpecficDateControl.ToDateOption = Rallato.Common.RecurringTasks.EDateOption.Today;
            // 
            // _providerListControl
            // 
            this._providerListControl.AllowGroups = true;
            resources.ApplyResources(this._providerListControl, "_providerListControl");
            this._providerListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this._providerListControl.Name = "_providerListControl";
            this._providerListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._providerListControl.SmallImageList = null;
            this._providerListControl.SelectionChanged += new System.EventHandler(this.ProviderListControl_SelectionChanged);
            // 
            // _rallatoErrorProvider
            // 
            this._rallatoErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._rallatoErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._rallatoErrorProvider, "_rallatoErrorProvider");
            // 
            // _printToFileControl
            // 
            resources.ApplyResources(this._printToFileControl, "_printToFileControl");
            this._printToFileControl.Name = "_printToFileControl";
            this._printToFileControl.PrintToFileChecked = false;
            this._printToFileControl.SaveAsFileName = "";
            // 
            // ProvStaffAuditReportForm
            // 
            this.AcceptButton = this._okayButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Name = "ProvStaffAuditReportForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AuditBaseForm_FormClosed);
            this.Load += new System.EventHandler(this.AuditBaseForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rallatoErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected RelativeOrAbsoluteDateRangeControl _relativeDateRangeOrSpecficDateControl;
        protected PrintToFileControl _printToFileControl;
        private Button _cancelButton;
        private Button _okayButton;
        private ProviderAndExternalStaffListControl _providerListControl;
        private RadioButton _byActivationUserRadioButton;
        private RadioButton _byReplacementUserRadioButton;
        private RallatoErrorProvider _rallatoErrorProvider;
        private CheckBox _includeDetailsCB;
        private Panel panel1;
    }
}
