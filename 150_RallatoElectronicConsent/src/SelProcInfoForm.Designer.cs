using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist.Progress.TxCases;
using Infragistics.Win.UltraWinListView;

namespace Rallato.ElectronicConsent
{
    public partial class SelProcInfoForm : Form
    {
        private bool _changingCheckStateProgramitically;
        private IContainer components;
        private CheckBox AllCheckBox;
        private Label label1;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private UltraListView OptionsListView;

        private SelProcInfoForm()
        {
            this.InitializeComponent();
        }

        public static DialogResult Launch()
        {
            SelProcInfoForm form = new SelProcInfoForm();
            return form.ShowDialog();
        }

        public static DialogResult Launch(IWin32Window win)
        {
            SelProcInfoForm form = new SelProcInfoForm();
            return form.ShowDialog(win);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            UltraListViewItem item = new UltraListViewItem("Entry Date");
            UltraListViewItem item2 = new UltraListViewItem("Procedure Date");
            UltraListViewItem item3 = new UltraListViewItem("Visit");
            UltraListViewItem item4 = new UltraListViewItem("Provider");
            UltraListViewItem item5 = new UltraListViewItem("Fee");
            UltraListViewItem item6 = new UltraListViewItem("Other Fee");
            UltraListViewItem item7 = new UltraListViewItem("Patient Portion");
            UltraListViewItem item8 = new UltraListViewItem("Primary Dental Insurance Estimate");
            UltraListViewItem item9 = new UltraListViewItem("Secondary Dental Insurance Estimate ");
            this.AllCheckBox = new CheckBox();
            this.label1 = new Label();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.OptionsListView = new UltraListView();
            ((ISupportInitialize)(this.OptionsListView)).BeginInit();
            base.SuspendLayout();
            this.AllCheckBox.AutoSize = true;
            this.AllCheckBox.Location = new Point(12, 0xba);
            this.AllCheckBox.Name = "AllCheckBox";
            this.AllCheckBox.Size = new Size(0x25, 0x11);
            this.AllCheckBox.TabIndex = 2;
            this.AllCheckBox.Text = "All";
            this.AllCheckBox.UseVisualStyleBackColor = true;
            this.AllCheckBox.CheckedChanged += new EventHandler(this.AllCheckBox_CheckedChanged);
            this.label1.Location = new Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(160, 0x1c);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Include Selected Procedure Information on Consent Form:";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(0x54, 0xcc);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0xa5, 0xcc);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.OptionsListView.GroupHeadersVisible = Infragistics.Win.DefaultableBoolean.False;
            item.Key = "EntryDate";
            item2.Key = "ProcDate";
            item3.Key = "Visit";
            item4.Key = "Prov";
            item5.Key = "Fee";
            item6.Key = "OtherFee";
            item7.Key = "PatPortion";
            item8.Key = "PriDentInsEst";
            item9.Key = "SecDenInsEst";
            this.OptionsListView.Items.AddRange(new UltraListViewItem[] { item, item2, item3, item4, item5, item6, item7, item8, item9 });
            this.OptionsListView.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.OptionsListView.Location = new Point(12, 40);
            this.OptionsListView.Name = "OptionsListView";
            this.OptionsListView.ShowGroups = false;
            this.OptionsListView.Size = new Size(0xe4, 0x8b);
            this.OptionsListView.TabIndex = 4;
            this.OptionsListView.Text = "ultraListView1";
            this.OptionsListView.View = UltraListViewStyle.Details;
            this.OptionsListView.ViewSettingsDetails.AllowColumnMoving = false;
            this.OptionsListView.ViewSettingsDetails.AllowColumnSizing = false;
            this.OptionsListView.ViewSettingsDetails.AllowColumnSorting = false;
            this.OptionsListView.ViewSettingsDetails.CheckBoxStyle = CheckBoxStyle.CheckBox;
            this.OptionsListView.ViewSettingsDetails.ImageSize = new Size(0, 0);
            this.OptionsListView.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;
            this.OptionsListView.ViewSettingsList.ColumnWidth = -1;
            this.OptionsListView.ViewSettingsList.ImageSize = new Size(0, 0);
            this.OptionsListView.ViewSettingsList.MultiColumn = false;
            this.OptionsListView.ItemCheckStateChanged += new ItemCheckStateChangedEventHandler(this.OptionsListView_ItemCheckStateChanged);
            base.AcceptButton = this.btnOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0xfe, 0xee);
            base.ControlBox = false;
            base.Controls.Add(this.OptionsListView);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.AllCheckBox);
            base.Controls.Add(this.label1);
            base.Name = "SelProcInfoForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Procedure Information";
            base.Load += new EventHandler(this.SelProcInfoForm_Load);
            ((ISupportInitialize)(this.OptionsListView)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
