#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Snapshot.Properties;

#endregion

namespace Rallato.Snapshot
{
    partial class SShotDelete
    {
        private IContainer components;
        private Button CancelSShotButton;
        private Button DeleteSShotButton;
        private TextBox passkey;
        private Label label3;
        private Label label2;
        private PictureBox pictureBox1;
        private GroupBox SIgroupBox;
        private ListView SShotListView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private Label label1;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Builds the form's controls and layout.
        /// </summary>
        private void InitializeComponent()
        {
            var listViewItem1 = new ListViewItem(new[] {"item1", "subitem-1", "subitem-2", "subitem-3", "subitem-4", "subitem-5"}, -1);
            CancelSShotButton = new Button();
            DeleteSShotButton = new Button();
            passkey = new TextBox();
            label3 = new Label();
            label2 = new Label();
            pictureBox1 = new PictureBox();
            SIgroupBox = new GroupBox();
            SShotListView = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            columnHeader6 = new ColumnHeader();
            label1 = new Label();
            ((ISupportInitialize) pictureBox1).BeginInit();
            SIgroupBox.SuspendLayout();
            SuspendLayout();

            // CancelSShotButton
            CancelSShotButton.DialogResult = DialogResult.Cancel;
            CancelSShotButton.Location = new Point(351, 233);
            CancelSShotButton.Name = "CancelSShotButton";
            CancelSShotButton.Size = new Size(75, 23);
            CancelSShotButton.TabIndex = 3;
            CancelSShotButton.Text = "&Cancel";
            CancelSShotButton.UseVisualStyleBackColor = true;
            CancelSShotButton.Click += CancelSShotButton_Click;

            // DeleteSShotButton
            DeleteSShotButton.Enabled = false;
            DeleteSShotButton.Location = new Point(216, 233);
            DeleteSShotButton.Name = "DeleteSShotButton";
            DeleteSShotButton.Size = new Size(75, 23);
            DeleteSShotButton.TabIndex = 2;
            DeleteSShotButton.Text = "&Delete";
            DeleteSShotButton.UseVisualStyleBackColor = true;
            DeleteSShotButton.Click += DeleteSShotButton_Click;

            // passkey
            passkey.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            passkey.Location = new Point(259, 202);
            passkey.Name = "passkey";
            passkey.Size = new Size(181, 23);
            passkey.TabIndex = 0;
            passkey.Text = "MMMMMMMM";
            passkey.TextChanged += Passkey_TextChanged;

            // label3
            label3.AutoSize = true;
            label3.Location = new Point(203, 207);
            label3.Name = "label3";
            label3.Size = new Size(50, 13);
            label3.TabIndex = 7;
            label3.Text = "Passkey:";

            // label2
            label2.AutoSize = true;
            label2.Location = new Point(112, 176);
            label2.Name = "label2";
            label2.Size = new Size(448, 13);
            label2.TabIndex = 6;
            label2.Text = "A passkey is required to use this utility.  Please contact Pelnero Support at 1-800-555-0100";

            // pictureBox1
            pictureBox1.Image = Resources.warning;
            pictureBox1.Location = new Point(12, 28);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(50, 50);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 16;
            pictureBox1.TabStop = false;

            // SIgroupBox
            SIgroupBox.Controls.Add(SShotListView);
            SIgroupBox.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            SIgroupBox.Location = new Point(77, 59);
            SIgroupBox.Name = "SIgroupBox";
            SIgroupBox.Size = new Size(561, 94);
            SIgroupBox.TabIndex = 5;
            SIgroupBox.TabStop = false;
            SIgroupBox.Text = "Snapshot Information";

            // SShotListView
            SShotListView.BackColor = SystemColors.Control;
            SShotListView.Columns.AddRange(new[] {columnHeader1, columnHeader2, columnHeader3, columnHeader4, columnHeader5, columnHeader6});
            SShotListView.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            SShotListView.FullRowSelect = true;
            SShotListView.Items.AddRange(new[] {listViewItem1});
            SShotListView.Location = new Point(9, 27);
            SShotListView.MultiSelect = false;
            SShotListView.Name = "SShotListView";
            SShotListView.ShowItemToolTips = true;
            SShotListView.Size = new Size(545, 46);
            SShotListView.Sorting = SortOrder.Ascending;
            SShotListView.TabIndex = 0;
            SShotListView.UseCompatibleStateImageBehavior = false;
            SShotListView.View = View.Details;

            // columnHeader1
            columnHeader1.Text = "Date";
            columnHeader1.Width = 80;

            // columnHeader2
            columnHeader2.Text = "Time";
            columnHeader2.Width = 80;

            // columnHeader3
            columnHeader3.Text = "Version";
            columnHeader3.TextAlign = HorizontalAlignment.Center;

            // columnHeader4
            columnHeader4.Text = "Reason";
            columnHeader4.Width = 150;

            // columnHeader5
            columnHeader5.Text = "AES";

            // columnHeader6
            columnHeader6.Text = "Uncompressed Size";
            columnHeader6.TextAlign = HorizontalAlignment.Right;
            columnHeader6.Width = 110;

            // label1
            label1.AutoSize = true;
            label1.Location = new Point(83, 28);
            label1.Name = "label1";
            label1.Size = new Size(272, 13);
            label1.TabIndex = 4;
            label1.Text = "WARNING:  This will delete the Snapshot shown below.";

            // SShotDelete
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CancelSShotButton;
            ClientSize = new Size(642, 266);
            ControlBox = false;
            Controls.Add(pictureBox1);
            Controls.Add(SIgroupBox);
            Controls.Add(label1);
            Controls.Add(CancelSShotButton);
            Controls.Add(DeleteSShotButton);
            Controls.Add(passkey);
            Controls.Add(label3);
            Controls.Add(label2);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SShotDelete";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Pelnero Snapshot - Delete";
            TextChanged += Passkey_TextChanged;
            ((ISupportInitialize) pictureBox1).EndInit();
            SIgroupBox.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
