/*
 * Lists devices in a read-only grid bound to DeviceViewModel items and routes user actions to a
 * WorldpayMerchantAccountSettingsViewModel, which SetViewModel must supply before any event fires.
 * Selecting a row writes that row's LaneId to CurrentSelectedLaneId. Clicking the Unlink image
 * runs DeleteDeviceCommand with the row's LaneId. The Manage Device button runs
 * ManageConnectedDeviceCommand with this control as its parameter.
 */
namespace Brivino.Pos.Worldpay.Gui.WinForms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Core.Settings;
    using Entities;

    public class ConfiguredDevices : UserControl
    {
        private WorldpayMerchantAccountSettingsViewModel viewModel;

        public ConfiguredDevices()
        {
            this.InitializeComponent();
            // Keeps only the designer columns, which fill through their DataPropertyName values.
            this.dataGridViewConfiguredDevices.AutoGenerateColumns = false;
        }

        public void SetViewModel(WorldpayMerchantAccountSettingsViewModel settingsViewModel)
        {
            this.viewModel = settingsViewModel;
        }

        public void BindConfiguredDevices(BindingList<DeviceViewModel> devices)
        {
            // Binding does not select a row here; the lane id reaches the view model only when
            // SelectionChanged finds a current row.
            BindingSource bindingSource = new BindingSource(devices, null);
            this.dataGridViewConfiguredDevices.DataSource = bindingSource;
        }

        private void buttonManageDevice_Click(object sender, EventArgs e)
        {
            this.viewModel.ManageConnectedDeviceCommand.Execute(this);
        }

        private void dataGridViewConfiguredDevices_SelectionChanged(object sender, EventArgs e)
        {
            var dataGridView = sender as DataGridView;

            // Guards the empty grid, where CurrentRow is null.
            if (dataGridView?.CurrentRow != null)
            {
                this.viewModel.CurrentSelectedLaneId = ((DeviceViewModel)dataGridView.CurrentRow.DataBoundItem)
                    .LaneId;
            }
        }

        private void dataGridViewConfiguredDevices_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // This is null when no column is named columnUnlink.
            int? unlink = this.dataGridViewConfiguredDevices.Columns["columnUnlink"]?.Index;
            // GetValueOrDefault turns a missing column into 0, so HasValue is also required: for
            // example, a click in the Device column (index 0) gives 0 == 0 but HasValue is false,
            // so nothing is deleted. A RowIndex of -1 is a header click.
            if ((e.ColumnIndex == unlink.GetValueOrDefault()) && unlink.HasValue && (e.RowIndex != -1))
            {
                var laneId =
                    ((DeviceViewModel)this.dataGridViewConfiguredDevices.Rows[e.RowIndex].DataBoundItem).LaneId;
                this.viewModel.DeleteDeviceCommand.Execute(laneId);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBoxExistingDevices = new System.Windows.Forms.GroupBox();
            this.buttonManageDevice = new System.Windows.Forms.Button();
            this.dataGridViewConfiguredDevices = new System.Windows.Forms.DataGridView();
            this.deviceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnUnlink = new System.Windows.Forms.DataGridViewImageColumn();
            this.groupBoxExistingDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConfiguredDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxExistingDevices
            // 
            this.groupBoxExistingDevices.Controls.Add(this.buttonManageDevice);
            this.groupBoxExistingDevices.Controls.Add(this.dataGridViewConfiguredDevices);
            this.groupBoxExistingDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxExistingDevices.Location = new System.Drawing.Point(0, 0);
            this.groupBoxExistingDevices.Name = "groupBoxExistingDevices";
            this.groupBoxExistingDevices.Size = new System.Drawing.Size(439, 133);
            this.groupBoxExistingDevices.TabIndex = 4;
            this.groupBoxExistingDevices.TabStop = false;
            this.groupBoxExistingDevices.Text = "Existing Devices Connected to this PC";
            // 
            // buttonManageDevice
            // 
            this.buttonManageDevice.Location = new System.Drawing.Point(8, 85);
            this.buttonManageDevice.Name = "buttonManageDevice";
            this.buttonManageDevice.Size = new System.Drawing.Size(104, 23);
            this.buttonManageDevice.TabIndex = 1;
            this.buttonManageDevice.Text = "&Manage Device...";
            this.buttonManageDevice.UseVisualStyleBackColor = true;
            this.buttonManageDevice.Click += new System.EventHandler(this.buttonManageDevice_Click);
            // 
            // dataGridViewConfiguredDevices
            // 
            this.dataGridViewConfiguredDevices.AllowUserToAddRows = false;
            this.dataGridViewConfiguredDevices.AllowUserToDeleteRows = false;
            this.dataGridViewConfiguredDevices.AllowUserToResizeColumns = false;
            this.dataGridViewConfiguredDevices.AllowUserToResizeRows = false;
            this.dataGridViewConfiguredDevices.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewConfiguredDevices.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewConfiguredDevices.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewConfiguredDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewConfiguredDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.deviceColumn,
            this.descriptionColumn,
            this.statusColumn,
            this.columnUnlink});
            this.dataGridViewConfiguredDevices.Location = new System.Drawing.Point(8, 19);
            this.dataGridViewConfiguredDevices.MultiSelect = false;
            this.dataGridViewConfiguredDevices.Name = "dataGridViewConfiguredDevices";
            this.dataGridViewConfiguredDevices.ReadOnly = true;
            this.dataGridViewConfiguredDevices.RowHeadersVisible = false;
            this.dataGridViewConfiguredDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewConfiguredDevices.Size = new System.Drawing.Size(422, 59);
            this.dataGridViewConfiguredDevices.TabIndex = 0;
            this.dataGridViewConfiguredDevices.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewConfiguredDevices_CellContentClick);
            this.dataGridViewConfiguredDevices.SelectionChanged += new System.EventHandler(this.dataGridViewConfiguredDevices_SelectionChanged);
            // 
            // deviceColumn
            // 
            this.deviceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.deviceColumn.DataPropertyName = "Device";
            this.deviceColumn.HeaderText = "Device";
            this.deviceColumn.Name = "deviceColumn";
            this.deviceColumn.ReadOnly = true;
            this.deviceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descriptionColumn.DataPropertyName = "Description";
            this.descriptionColumn.HeaderText = "Description";
            this.descriptionColumn.Name = "descriptionColumn";
            this.descriptionColumn.ReadOnly = true;
            this.descriptionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // statusColumn
            // 
            this.statusColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.statusColumn.DataPropertyName = "Status";
            this.statusColumn.HeaderText = "Status";
            this.statusColumn.Name = "statusColumn";
            this.statusColumn.ReadOnly = true;
            this.statusColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.statusColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnUnlink
            // 
            this.columnUnlink.HeaderText = "Unlink";
            this.columnUnlink.Image = global::Brivino.Pos.Worldpay.Gui.WinForms.Properties.Resources.unlink;
            this.columnUnlink.Name = "columnUnlink";
            this.columnUnlink.ReadOnly = true;
            this.columnUnlink.Width = 43;
            // 
            // ConfiguredDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxExistingDevices);
            this.Name = "ConfiguredDevices";
            this.Size = new System.Drawing.Size(439, 133);
            this.groupBoxExistingDevices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConfiguredDevices)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxExistingDevices;
        private System.Windows.Forms.DataGridView dataGridViewConfiguredDevices;
        private System.Windows.Forms.Button buttonManageDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn deviceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusColumn;
        /// <summary>
        /// The click handler looks up this column by the name "columnUnlink".
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn columnUnlink;
    }
}
