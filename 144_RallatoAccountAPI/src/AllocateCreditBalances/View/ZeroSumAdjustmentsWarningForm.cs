using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.Controls;
using Rallato.Controls.Welvavel;

namespace Rallato.AccountAPI.AllocateCreditBalances.View
{
    /// <summary>
    /// A confirmation dialog listing related offsetting adjustments before they are deleted. The
    /// caller fills the grid and can optionally switch the dialog to its allocate-credit-balances
    /// wording, which is the only way the checkbox becomes visible. Delete closes with Yes when the
    /// box is checked and OK otherwise. Cancel closes with Cancel through the button's designer-set
    /// DialogResult.
    /// </summary>
    public class ZeroSumAdjustmentsWarningForm : Form
    {
        private IContainer components;
        private OLVColumn  olvColumnProv;
        private OLVColumn  olvColumnDescription;
        private OLVColumn  olvColumnCode;
        private OLVColumn  olvColumnName;
        private OLVColumn  olvColumnDate;
        private OLVColumn  olvColumnAmount;
        private Label      AttemptingLbl;
        private WelvavelControl welvavelControlAdjustments;
        private Button      buttonCancel;
        private Button      buttonOK;
        private Label       WarningLbl;
        private CheckBox    checkBoxAllocateCreditBal;

        public ZeroSumAdjustmentsWarningForm()
        {
            InitializeComponent();
            // The checkbox stays hidden unless SetLablesToAllocateCreditBalances is called, so by
            // default Delete always returns OK.
            checkBoxAllocateCreditBal.Visible = false;
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (checkBoxAllocateCreditBal.Checked)
            {
                DialogResult = DialogResult.Yes;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        /// <summary>
        /// The designer sets this button's DialogResult to Cancel, so clicking it closes the dialog
        /// with Cancel even though this handler does nothing.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
        }

        public void FillAdjustmentListView(List<IAdjustmentModel> adjustments)
        {
            // Rows are sorted by the Name column. Columns read the row objects' properties by
            // AspectName.
            welvavelControlAdjustments.PrimarySortColumn = olvColumnName;
            welvavelControlAdjustments.SetObjects(adjustments);
        }

        public void SetLablesToAllocateCreditBalances()
        {
            // The warning label grows by 45 pixels, and the grid moves down and shrinks by the
            // same amount. The grid's bottom edge stays in place above the checkbox, while the
            // longer text has room.
            var moveControlValue = 45;
            AttemptingLbl.Text = "Offsetting Adjustments";
            WarningLbl.Height  += moveControlValue;
            WarningLbl.Text    = "You can choose to delete this offsetting adjustment, which will delete all offsetting adjustments listed below\n\nIf you want to edit the offsetting adjustments, select \"Open Allocate Credit Balances after delete.\" This will allow you to make changes to offsetting adjustments and post new ones.";
            welvavelControlAdjustments.Top += moveControlValue;
            welvavelControlAdjustments.Height -= moveControlValue;
            checkBoxAllocateCreditBal.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Date shows as a short date, Amount as currency, and the grid uses the
        /// details view with grouping off.
        /// </summary>
        private void InitializeComponent()
        {
            CellEditKeyEngine cellEditKeyEngine1 = new CellEditKeyEngine();
            olvColumnProv = new OLVColumn();
            olvColumnDescription = new OLVColumn();
            olvColumnCode = new OLVColumn();
            olvColumnName = new OLVColumn();
            olvColumnDate = new OLVColumn();
            olvColumnAmount = new OLVColumn();
            AttemptingLbl = new Label();
            welvavelControlAdjustments = new WelvavelControl();
            buttonCancel = new Button();
            buttonOK = new Button();
            WarningLbl = new Label();
            checkBoxAllocateCreditBal = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)welvavelControlAdjustments).BeginInit();
            SuspendLayout();
            // 
            // olvColumnProv
            // 
            olvColumnProv.AspectName = "Prov";
            olvColumnProv.MinimumWidth = 3;
            olvColumnProv.Text = "Prov";
            olvColumnProv.Width = 50;
            // 
            // olvColumnDescription
            // 
            olvColumnDescription.AspectName = "Description";
            olvColumnDescription.MinimumWidth = 3;
            olvColumnDescription.Text = "Description";
            olvColumnDescription.Width = 140;
            // 
            // olvColumnCode
            // 
            olvColumnCode.AspectName = "Code";
            olvColumnCode.MinimumWidth = 3;
            olvColumnCode.Text = "Code";
            olvColumnCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            olvColumnCode.Width = 40;
            // 
            // olvColumnName
            // 
            olvColumnName.AspectName = "Name";
            olvColumnName.MinimumWidth = 3;
            olvColumnName.Text = "Name";
            olvColumnName.Width = 90;
            // 
            // olvColumnDate
            // 
            olvColumnDate.AspectName = "Date";
            olvColumnDate.AspectToStringFormat = "{0:d}";
            olvColumnDate.MinimumWidth = 3;
            olvColumnDate.Text = "Date";
            olvColumnDate.Width = 80;
            // 
            // olvColumnAmount
            // 
            olvColumnAmount.AspectName = "Amount";
            olvColumnAmount.AspectToStringFormat = "{0:C}";
            olvColumnAmount.MinimumWidth = 3;
            olvColumnAmount.Text = "Amount";
            olvColumnAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AttemptingLbl
            // 
            AttemptingLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            AttemptingLbl.Location = new System.Drawing.Point(48, 9);
            AttemptingLbl.Name = "AttemptingLbl";
            AttemptingLbl.Size = new System.Drawing.Size(454, 34);
            AttemptingLbl.TabIndex = 18;
            AttemptingLbl.Text = "Offsetting Adjustment Split Between Two Families";
            // 
            // welvavelControlAdjustments
            // 
            welvavelControlAdjustments.AllColumns.Add(olvColumnDate);
            welvavelControlAdjustments.AllColumns.Add(olvColumnName);
            welvavelControlAdjustments.AllColumns.Add(olvColumnCode);
            welvavelControlAdjustments.AllColumns.Add(olvColumnDescription);
            welvavelControlAdjustments.AllColumns.Add(olvColumnAmount);
            welvavelControlAdjustments.AllColumns.Add(olvColumnProv);
            welvavelControlAdjustments.CellEditEnterChangesRows = true;
            welvavelControlAdjustments.CellEditKeyEngine = cellEditKeyEngine1;
            welvavelControlAdjustments.CheckBoxes = false;
            welvavelControlAdjustments.Columns.AddRange(new ColumnHeader[] {
            olvColumnDate,
            olvColumnName,
            olvColumnCode,
            olvColumnDescription,
            olvColumnAmount,
            olvColumnProv});
            welvavelControlAdjustments.FocusedItem = null;
            welvavelControlAdjustments.FullRowSelect = true;
            welvavelControlAdjustments.GrandTotalTextDefault = null;
            welvavelControlAdjustments.HeaderStyle = ColumnHeaderStyle.Clickable;
            welvavelControlAdjustments.LastColumnFillsFreeSpace = true;
            welvavelControlAdjustments.Location = new System.Drawing.Point(32, 98);
            welvavelControlAdjustments.LowLevelScroll = new System.Drawing.Point(0, 0);
            welvavelControlAdjustments.Margin = new Padding(4);
            welvavelControlAdjustments.MultiRowSelect = true;
            welvavelControlAdjustments.Name = "welvavelControlAdjustments";
            welvavelControlAdjustments.PrintGrandTotals = true;
            welvavelControlAdjustments.RowHeight = -1;
            welvavelControlAdjustments.ShowCommandMenuOnRightClick = true;
            welvavelControlAdjustments.ShowGroups = false;
            welvavelControlAdjustments.Size = new System.Drawing.Size(488, 231);
            welvavelControlAdjustments.SubTotalTextDefault = null;
            welvavelControlAdjustments.TabIndex = 17;
            welvavelControlAdjustments.TileSize = new System.Drawing.Size(0, 0);
            welvavelControlAdjustments.View = System.Windows.Forms.View.Details;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(428, 380);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(92, 23);
            buttonCancel.TabIndex = 16;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonOK.Location = new System.Drawing.Point(330, 380);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(92, 23);
            buttonOK.TabIndex = 15;
            buttonOK.Text = "Delete";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // WarningLbl
            // 
            WarningLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            WarningLbl.Location = new System.Drawing.Point(48, 43);
            WarningLbl.Name = "WarningLbl";
            WarningLbl.Size = new System.Drawing.Size(454, 51);
            WarningLbl.TabIndex = 13;
            WarningLbl.Text = "Deleting this offsetting adjustment will delete all related offsetting adjustments listed below.";
            // 
            // checkBoxAllocateCreditBal
            // 
            checkBoxAllocateCreditBal.AutoSize = true;
            checkBoxAllocateCreditBal.Location = new System.Drawing.Point(32, 347);
            checkBoxAllocateCreditBal.Name = "checkBoxAllocateCreditBal";
            checkBoxAllocateCreditBal.Size = new System.Drawing.Size(229, 17);
            checkBoxAllocateCreditBal.TabIndex = 19;
            checkBoxAllocateCreditBal.Text = "&Open Allocate Credit Balances after delete.";
            checkBoxAllocateCreditBal.UseVisualStyleBackColor = true;
            // 
            // ZeroSumAdjustmentsWarningForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(546, 408);
            ControlBox = false;
            Controls.Add(checkBoxAllocateCreditBal);
            Controls.Add(AttemptingLbl);
            Controls.Add(welvavelControlAdjustments);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(WarningLbl);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(2);
            Name = "ZeroSumAdjustmentsWarningForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Warning";
            ((System.ComponentModel.ISupportInitialize)welvavelControlAdjustments).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
