/*
 * Shows configured devices in a read-only grid bound to a list of DeviceViewModel items and
 * forwards user actions to a WorldpayMerchantAccountSettingsViewModel. SetViewModel must run
 * before the grid raises events, before the buttons are clicked and before BindEditButtonEnabled,
 * because each of these dereferences the stored view model. Selecting a row copies its LaneId into
 * CurrentSelectedLaneId. Clicking the image in the Remove column runs DeleteDeviceCommand with
 * that row's LaneId. The Add and Edit buttons run their commands with this control as the
 * parameter.
 */
namespace Brivino.Pos.Worldpay.Gui.WinForms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Core.Settings;
    using Entities;
    using Brivino.Gui.Mvvm.WinForms;

    public class ConfiguredCloudDevices : UserControl
    {
        /// <summary>
        /// Read by every handler; it stays null until SetViewModel is called.
        /// </summary>
        private WorldpayMerchantAccountSettingsViewModel viewModel;

        public ConfiguredCloudDevices()
        {
            this.InitializeComponent();
            // With auto-generation off, only the four designer columns appear: the text columns
            // fill from Device, Description and Status through their DataPropertyName, and the
            // Remove column has no bound property.
            this.dataGridViewConfiguredDevices.AutoGenerateColumns = false;
        }

        public void SetViewModel(WorldpayMerchantAccountSettingsViewModel settingsViewModel)
        {
            this.viewModel = settingsViewModel;
        }

        public void BindConfiguredDevices(BindingList<DeviceViewModel> devices)
        {
            // A null data member binds the list itself, and a BindingList reports additions and
            // removals, so the grid rows follow later changes to the same list.
            BindingSource bindingSource = new BindingSource(devices, null);
            this.dataGridViewConfiguredDevices.DataSource = bindingSource;

            // Gives the grid an initial selection; an empty list has no row 0, so the step is
            // skipped.
            if (this.dataGridViewConfiguredDevices.RowCount > 0)
            {
                this.dataGridViewConfiguredDevices.Rows[0].Selected = true;
            }
        }

        private void dataGridViewConfiguredDevices_SelectionChanged(object sender, EventArgs e)
        {
            var dataGridView = sender as DataGridView;

            // CurrentRow is null when the grid has no rows, and in that case the view model keeps
            // its previous lane id.
            if (dataGridView?.CurrentRow != null)
            {
                this.viewModel.CurrentSelectedLaneId = ((DeviceViewModel)dataGridView.CurrentRow.DataBoundItem)
                    .LaneId;
            }
        }

        private void dataGridViewConfiguredDevices_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The index is null if no column has that name, and comparing an int with null is
            // false, so nothing is deleted; RowIndex -1 is a header click, which has no bound
            // item.
            var remove = (this.dataGridViewConfiguredDevices.Columns["columnRemove"]?.Index); // column name
            // = "columnRemove"
            if ((e.ColumnIndex == remove) && (e.RowIndex != -1))
            {
                var laneId =
                    ((DeviceViewModel)this.dataGridViewConfiguredDevices.Rows[e.RowIndex].DataBoundItem).LaneId;
                this.viewModel.DeleteDeviceCommand.Execute(laneId);
            }
        }

        public void BindEditButtonEnabled()
        {
            // Reads this.viewModel at call time, so calling this before SetViewModel passes null;
            // the button's Enabled then follows EnableEditButton.
            BindingHelper.CreateBinding(
                this.buttonEditDevice.DataBindings,
                "Enabled",
                this.viewModel,
                nameof(this.viewModel.EnableEditButton),
                true,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        private void buttonAddDevice_Click(object sender, EventArgs e)
        {
            this.viewModel.AddConnectedDeviceCommand.Execute(this);
        }

        private void buttonEditDevice_Click(object sender, EventArgs e)
        {
            this.viewModel.EditConnectedDeviceCommand.Execute(this);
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
            this.buttonEditDevice = new System.Windows.Forms.Button();
            this.buttonAddDevice = new System.Windows.Forms.Button();
            this.dataGridViewConfiguredDevices = new System.Windows.Forms.DataGridView();
            this.deviceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnRemove = new System.Windows.Forms.DataGridViewImageColumn();
            this.groupBoxExistingDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConfiguredDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxExistingDevices
            // 
            this.groupBoxExistingDevices.Controls.Add(this.buttonEditDevice);
            this.groupBoxExistingDevices.Controls.Add(this.buttonAddDevice);
            this.groupBoxExistingDevices.Controls.Add(this.dataGridViewConfiguredDevices);
            this.groupBoxExistingDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxExistingDevices.Location = new System.Drawing.Point(0, 0);
            this.groupBoxExistingDevices.Name = "groupBoxExistingDevices";
            this.groupBoxExistingDevices.Size = new System.Drawing.Size(439, 133);
            this.groupBoxExistingDevices.TabIndex = 5;
            this.groupBoxExistingDevices.TabStop = false;
            this.groupBoxExistingDevices.Text = "Connected Devices";
            // 
            // buttonEditDevice
            // 
            this.buttonEditDevice.Location = new System.Drawing.Point(91, 103);
            this.buttonEditDevice.Name = "buttonEditDevice";
            this.buttonEditDevice.Size = new System.Drawing.Size(78, 23);
            this.buttonEditDevice.TabIndex = 2;
            this.buttonEditDevice.Text = "&Edit...";
            this.buttonEditDevice.UseVisualStyleBackColor = true;
            this.buttonEditDevice.Click += new System.EventHandler(this.buttonEditDevice_Click);
            // 
            // buttonAddDevice
            // 
            this.buttonAddDevice.Location = new System.Drawing.Point(8, 103);
            this.buttonAddDevice.Name = "buttonAddDevice";
            this.buttonAddDevice.Size = new System.Drawing.Size(78, 23);
            this.buttonAddDevice.TabIndex = 1;
            this.buttonAddDevice.Text = "&Add...";
            this.buttonAddDevice.UseVisualStyleBackColor = true;
            this.buttonAddDevice.Click += new System.EventHandler(this.buttonAddDevice_Click);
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
            this.columnRemove});
            this.dataGridViewConfiguredDevices.Location = new System.Drawing.Point(8, 19);
            this.dataGridViewConfiguredDevices.MultiSelect = false;
            this.dataGridViewConfiguredDevices.Name = "dataGridViewConfiguredDevices";
            this.dataGridViewConfiguredDevices.ReadOnly = true;
            this.dataGridViewConfiguredDevices.RowHeadersVisible = false;
            this.dataGridViewConfiguredDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewConfiguredDevices.Size = new System.Drawing.Size(422, 77);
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
            // columnRemove
            // 
            this.columnRemove.HeaderText = "Remove";
            this.columnRemove.Image = global::Brivino.Pos.Worldpay.Gui.WinForms.Properties.Resources.unlink;
            this.columnRemove.Name = "columnRemove";
            this.columnRemove.ReadOnly = true;
            this.columnRemove.Width = 50;
            // 
            // ConfiguredCloudDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxExistingDevices);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ConfiguredCloudDevices";
            this.Size = new System.Drawing.Size(439, 133);
            this.groupBoxExistingDevices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConfiguredDevices)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxExistingDevices;
        private System.Windows.Forms.Button buttonAddDevice;
        private System.Windows.Forms.DataGridView dataGridViewConfiguredDevices;
        private System.Windows.Forms.Button buttonEditDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn deviceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusColumn;
        /// <summary>
        /// The click handler finds this column by the string "columnRemove", so its Name must keep
        /// that value.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn columnRemove;
    }
}
