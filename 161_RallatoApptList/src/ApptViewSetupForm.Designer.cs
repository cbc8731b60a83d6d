using Rallato.Controls.Core.DateRecurrance;
using Rallato.Controls.Core.List;
using Rallato.Controls.Core.Misc;

namespace Rallato.ApptList
{
	partial class ApptViewSetupForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Rallato.Controls.Core.List.ProviderListControl _providerListControl;
		private SimpleAllListControl _opAllListControl;
		private SimpleAllListControl _apptTypeAllListControl;
		private System.Windows.Forms.CheckBox checkBoxViewProduction;
		private System.Windows.Forms.Button button1;

		private System.Windows.Forms.Label _labelRelativeDate;
		private Rallato.Controls.Core.DateRecurrance.OptionalRelativeDateControl _optionalRelativeDateControl;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider _rallatoErrorProvider;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rallato.ApptList.ApptViewSetupForm));
			this._providerListControl = new Rallato.Controls.Core.List.ProviderListControl();
			this._opAllListControl = new SimpleAllListControl();
			this._apptTypeAllListControl = new SimpleAllListControl();
			this.checkBoxViewProduction = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this._optionalRelativeDateControl = new OptionalRelativeDateControl();
			this._labelRelativeDate = new System.Windows.Forms.Label();
			this._rallatoErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._rallatoErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// comboBoxThemes
			// 
			this.comboBoxThemes.Location = new System.Drawing.Point(75, 12);
			this.comboBoxThemes.Size = new System.Drawing.Size(171, 21);
			this.comboBoxThemes.TabIndex = 8;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(548, 420);
			this.btnOK.TabIndex = 11;
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(466, 420);
			this.saveButton.TabIndex = 10;
			this.saveButton.Text = "&Save List";
			// 
			// _settingsButton
			// 
			this._settingsButton.Location = new System.Drawing.Point(251, 10);
			this._settingsButton.TabIndex = 9;
			// 
			// labelSelectTheme
			// 
			this.labelSelectTheme.Size = new System.Drawing.Size(59, 13);
			this.labelSelectTheme.TabIndex = 7;
			this.labelSelectTheme.Text = "Select &List:";
			// 
			// _providerListControl
			// 
			this._providerListControl.AllowGroups = true;
			this._providerListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this._providerListControl.Location = new System.Drawing.Point(12, 47);
			this._providerListControl.Name = "_providerListControl";
			this._providerListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._providerListControl.Size = new System.Drawing.Size(254, 305);
			this._providerListControl.SmallImageList = null;
			this._providerListControl.TabIndex = 0;
			// 
			// _opAllListControl
			// 
			this._opAllListControl.AllowGroups = false;
			this._opAllListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this._opAllListControl.DataSourceProvider = null;
			this._opAllListControl.Location = new System.Drawing.Point(272, 47);
			this._opAllListControl.Name = "_opAllListControl";
			this._opAllListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._opAllListControl.Size = new System.Drawing.Size(179, 305);
			this._opAllListControl.SmallImageList = null;
			this._opAllListControl.TabIndex = 1;
			// 
			// _apptTypeAllListControl
			// 
			this._apptTypeAllListControl.AllowGroups = false;
			this._apptTypeAllListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this._apptTypeAllListControl.DataSourceProvider = null;
			this._apptTypeAllListControl.Location = new System.Drawing.Point(454, 47);
			this._apptTypeAllListControl.Name = "_apptTypeAllListControl";
			this._apptTypeAllListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this._apptTypeAllListControl.Size = new System.Drawing.Size(174, 305);
			this._apptTypeAllListControl.SmallImageList = null;
			this._apptTypeAllListControl.TabIndex = 2;
			// 
			// checkBoxViewProduction
			// 
			this.checkBoxViewProduction.AutoSize = true;
			this.checkBoxViewProduction.Location = new System.Drawing.Point(15, 420);
			this.checkBoxViewProduction.Name = "checkBoxViewProduction";
			this.checkBoxViewProduction.Size = new System.Drawing.Size(147, 17);
			this.checkBoxViewProduction.TabIndex = 5;
			this.checkBoxViewProduction.Text = "View Production A&mounts";
			this.checkBoxViewProduction.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(341, 420);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(117, 23);
			this.button1.TabIndex = 6;
			this.button1.Text = "&Hover Detail Setup...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.HoverSetup_Click);
			// 
			// _optionalRelativeDateControl
			// 
			this._optionalRelativeDateControl.Location = new System.Drawing.Point(15, 383);
			this._optionalRelativeDateControl.MaxUnitValue = 100;
			this._optionalRelativeDateControl.Name = "_optionalRelativeDateControl";
			this._optionalRelativeDateControl.Size = new System.Drawing.Size(210, 22);
			this._optionalRelativeDateControl.TabIndex = 4;
			this._optionalRelativeDateControl.NextPrevCombo_SelectedIndexChanged += new System.EventHandler(this.OptionalRelativeDateControl_NextPrevCombo_SelectedIndexChanged);
			// 
			// _labelRelativeDate
			// 
			this._labelRelativeDate.AutoSize = true;
			this._labelRelativeDate.Location = new System.Drawing.Point(12, 367);
			this._labelRelativeDate.Name = "_labelRelativeDate";
			this._labelRelativeDate.Size = new System.Drawing.Size(84, 13);
			this._labelRelativeDate.TabIndex = 3;
			this._labelRelativeDate.Text = "S&pan of Search:";
			// 
			// _rallatoErrorProvider
			// 
			this._rallatoErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._rallatoErrorProvider.ContainerControl = this;
			this._rallatoErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("_rallatoErrorProvider.Icon")));
			// 
			// ApptViewSetupForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(638, 454);
			this.Controls.Add(this._labelRelativeDate);
			this.Controls.Add(this._optionalRelativeDateControl);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.checkBoxViewProduction);
			this.Controls.Add(this._apptTypeAllListControl);
			this.Controls.Add(this._opAllListControl);
			this.Controls.Add(this._providerListControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(654, 493);
			this.MinimumSize = new System.Drawing.Size(654, 493);
			this.Name = "ApptViewSetupForm";
			this.Text = "Appointment List Setup";
			this.Load += new System.EventHandler(this.ApptViewSetupForm_Load);
			this.Controls.SetChildIndex(this._settingsButton, 0);
			this.Controls.SetChildIndex(this.labelSelectTheme, 0);
			this.Controls.SetChildIndex(this.saveButton, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this._providerListControl, 0);
			this.Controls.SetChildIndex(this._opAllListControl, 0);
			this.Controls.SetChildIndex(this._apptTypeAllListControl, 0);
			this.Controls.SetChildIndex(this.comboBoxThemes, 0);
			this.Controls.SetChildIndex(this.checkBoxViewProduction, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this._optionalRelativeDateControl, 0);
			this.Controls.SetChildIndex(this._labelRelativeDate, 0);
			((System.ComponentModel.ISupportInitialize)(this._rallatoErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
