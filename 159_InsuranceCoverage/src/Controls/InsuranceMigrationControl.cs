/*
 * Shows one list of migration settings, with each original name beside its destination, and lets
 * the user pick each row's destination from a drop-down. IsDeductibles decides whether the view
 * model's deductible or maximum lists, messages, options and enabled flags are used. Bind must run
 * before any edit, because it stores the view model that the combo box builder and the edit
 * handlers read. An edit starts by single click or by Enter: CellEditStarting places a combo box
 * on the destination column, and then a combo selection change or CellEditFinishing maps the
 * chosen index back into the option list and calls AssignTargetToSource with the selected row's
 * SourceId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Welvavel.Rendering;

namespace InsuranceCoverage.Controls
{
    public class InsuranceMigrationControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Designer-visible switch chosen per instance; set it before Bind, because Bind and every
        /// later edit branch on it.
        /// </summary>
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsDeductibles { get; set; } = true;
        /// <summary>
        /// Set by Bind; the edit handlers read it without a null check, so Bind must come first.
        /// </summary>
        private IInsurancePlanPatientMigratorViewModel ViewModel;
        #endregion
        /// <summary>
        /// True from CellEditStarting until CellEditFinishing or a failed start, so the KeyPress
        /// handler does not open a second editor while one is open.
        /// </summary>
        private bool InEdit;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private Rallato.Controls.Welvavel.WelvavelControl welvavelControl1;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnDescription;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnDestination;

        #region Events

        #endregion

        #region "Constructors"
        public InsuranceMigrationControl()
        {
            InitializeComponent();
            // Owner drawing lets the destination column use its combo box renderer.
            welvavelControl1.OwnerDraw = true;
            olvColumnDestination.Renderer = new OlvComboBoxRenderer();
            welvavelControl1.UseTempTextBoxForCellEditting = false;
            // Overrides the designer's -1 so each row is 22 pixels, which fits the editor combo
            // box's 21-pixel minimum height.
            welvavelControl1.RowHeight = 22;
        }

        #endregion //Constructors
        
        
        /// <summary>
        /// Items are the ToString text of each option in list order, so a combo index equals the
        /// index in DeductibleOptions or MaximumOptions; both edit handlers rely on that mapping.
        /// </summary>
        private ComboBox CreateNewComboBox(string defaultSelection, Rectangle bounds)
        {
            var combo = new ComboBox() { MaxLength= 9, MinimumSize = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList, Bounds = bounds };
            if( IsDeductibles)
            {
                combo.Items.AddRange(ViewModel.DeductibleOptions.Select(o=>o.ToString()).ToArray());
            }
            else
            {
                combo.Items.AddRange(ViewModel.MaximumOptions.Select(o => o.ToString()).ToArray());
            }
            // FindStringExact gives -1 when no option's text matches the row's text, which leaves
            // nothing selected. The handler is attached afterwards, so this initial selection does
            // not assign a target.
            combo.SelectedIndex = combo.FindStringExact(defaultSelection);
            combo.SelectedIndexChanged += ComboBoxTypeSelector_SelectedIndexChanged;
            return combo;
        }

        private void ComboBoxTypeSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cmbSender = (ComboBox)sender;
            var selectedMigrationSource = (InsMigrationSetting)welvavelControl1.SelectedObject;
            InsMigrationSetting newMigrationTarget = null;
            // A target is taken here only when the last item is chosen: with options A, B, C,
            // picking C (index 2 of 3) assigns it at once, while picking A or B assigns nothing
            // here and is left to CellEditFinishing.
            if (cmbSender.SelectedIndex == cmbSender.Items.Count - 1)
            {
                newMigrationTarget = IsDeductibles ? ViewModel.DeductibleOptions[cmbSender.SelectedIndex] : ViewModel.MaximumOptions[cmbSender.SelectedIndex];
            }

            if (selectedMigrationSource != null && newMigrationTarget != null)
            {
                ViewModel.AssignTargetToSource(selectedMigrationSource.SourceId, newMigrationTarget);
                // Once applied, the editor shows the assigned target and is hidden.
                cmbSender.Text = newMigrationTarget.ToString();
                cmbSender.Visible = false;
            }
        }

        /// <summary>
        /// Shows and enables the control only if its section is enabled in the view model, then
        /// loads the message, the rows and the column headings.
        /// </summary>
        public void Bind(IInsurancePlanPatientMigratorViewModel viewModel)
        {
            ViewModel = viewModel;
            if (IsDeductibles)
            {
                this.Visible =ViewModel.DeductiblesEnabled;
                this.Enabled = ViewModel.DeductiblesEnabled;
            }
            else
            {
                this.Visible = ViewModel.MaximumsEnabled;
                this.Enabled = ViewModel.MaximumsEnabled;
            }
            SetWelvavelControlObjects();
        }

        private void SetWelvavelControlObjects()
        {
            if (IsDeductibles)
            {
                label1.Text = ViewModel.DeductibleMessage;
                welvavelControl1.SetObjects(ViewModel.DeductibleResults);
                this.olvColumnDescription.Text = "Original Deductibles";
                this.olvColumnDestination.Text = "Destination Deductibles";
            }
            else
            {
                label1.Text = ViewModel.MaximumMessage;
                welvavelControl1.SetObjects(ViewModel.MaximumResults);
                this.olvColumnDescription.Text = "Original Max Benefits";
                this.olvColumnDestination.Text = "Destination Max Benefits";
            }
        }
        #region Event Handling
        /// <summary>
        /// Only the destination column gets the option combo box, preselected by the row's current
        /// text; any other column gets an empty TextBox. On an exception InEdit is cleared so Enter
        /// can start an edit again.
        /// </summary>
        private void welvavelControl1_CellEditStarting(object sender, CellEditEventArgs e)
        {
            try
            {
                InEdit = true;
                var args = e;
                var control = args.Column.AspectName == "TargetTypeDisplayText"
                    ? CreateNewComboBox(((InsMigrationSetting)args.RowObject).ToString(), args.CellBounds)
                    : (Control)new TextBox();
                args.Control = control;
                
                control.Bounds = args.CellBounds;
                args.Control.Visible = true;
                
            }
            catch(Exception ex)
            {
                Console.WriteLine("An error occured editing the cell: " + ex.Message);
                InEdit = false;
            }
        }

        /// <summary>
        /// Assumes the editor is the combo box; a TextBox editor would throw at this cast. The
        /// target is applied only when the edit is not cancelled and something is selected, and only
        /// when its TargetType is 0 or it has a non-blank name.
        /// </summary>
        private void welvavelControl1_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            //if we hit enter this prevents us from assigning the wrong value
            var combo = (ComboBox)e.Control;
            var selectedMigrationSource = (InsMigrationSetting)welvavelControl1.SelectedObject;
            InsMigrationSetting newMigrationTarget = null;
            // The combo index maps straight into the options list as built by CreateNewComboBox;
            // -1 (no selection) leaves the target null.
            if (combo.SelectedIndex >= 0)
            {
                newMigrationTarget = IsDeductibles ? ViewModel.DeductibleOptions[combo.SelectedIndex] : ViewModel.MaximumOptions[combo.SelectedIndex];
            }
            
            if (newMigrationTarget != null && !e.Cancel)
            {
                if (newMigrationTarget.TargetType == 0 || !string.IsNullOrWhiteSpace(newMigrationTarget.Name))
                {
                    ViewModel.AssignTargetToSource(selectedMigrationSource.SourceId, newMigrationTarget);
                    combo.Text = newMigrationTarget.ToString();
                    combo.Visible = false;
                }
            }
            // Cleared in every case, including cancelled or rejected edits, so Enter can reopen
            // the editor.
            InEdit = false;
        }
        #endregion //Event Handling
        
        private void welvavelControl1_Enter(object sender, EventArgs e)
        {
            // Selecting the first row on focus gives the Enter key a row to edit; with no rows
            // nothing is selected.
            if (welvavelControl1.ListViewItems.Count > 0)
            {
                welvavelControl1.SelectedIndex = 0;
            }
        }

        private void welvavelControl1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // base.OnKeyPress raises this user control's own KeyPress with the same arguments
            // before the list's key is handled.
            base.OnKeyPress(e);
            // Enter outside an edit opens the destination editor on the selected row; during an
            // edit, Enter is left to the list's edit key engine.
            if (!InEdit && e.KeyChar == '\r')//enter key
            {
                this.welvavelControl1.EditSubItem(welvavelControl1.SelectedItem, this.olvColumnDestination.Index);
            }
            
        }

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
            Rallato.Controls.Welvavel.CellEditKeyEngine cellEditKeyEngine1 = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            this.label1 = new System.Windows.Forms.Label();
            this.welvavelControl1 = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColumnDescription = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnDestination = new Rallato.Controls.Welvavel.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(6, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(244, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // welvavelControl1
            // 
            this.welvavelControl1.AllColumns.Add(this.olvColumnDescription);
            this.welvavelControl1.AllColumns.Add(this.olvColumnDestination);
            this.welvavelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.welvavelControl1.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.SingleClick;
            this.welvavelControl1.CellEditEnterChangesRows = true;
            this.welvavelControl1.CellEditKeyEngine = cellEditKeyEngine1;
            this.welvavelControl1.CheckBoxes = false;
            this.welvavelControl1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnDescription,
            this.olvColumnDestination});
            this.welvavelControl1.FocusedItem = null;
            this.welvavelControl1.FullRowSelect = true;
            this.welvavelControl1.GrandTotalTextDefault = null;
            this.welvavelControl1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.welvavelControl1.Location = new System.Drawing.Point(3, 48);
            this.welvavelControl1.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.welvavelControl1.MultiRowSelect = true;
            this.welvavelControl1.Name = "welvavelControl1";
            this.welvavelControl1.RowHeight = -1;
            this.welvavelControl1.ShowCommandMenuOnRightClick = true;
            this.welvavelControl1.ShowGroups = false;
            this.welvavelControl1.Size = new System.Drawing.Size(264, 132);
            this.welvavelControl1.SubTotalTextDefault = null;
            this.welvavelControl1.TabIndex = 1;
            this.welvavelControl1.TileSize = new System.Drawing.Size(0, 0);
            this.welvavelControl1.View = System.Windows.Forms.View.Details;
            this.welvavelControl1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.welvavelControl1_KeyPress);
            this.welvavelControl1.CellEditFinishing += new Rallato.Controls.Welvavel.CellEditEventHandler(this.welvavelControl1_CellEditFinishing);
            this.welvavelControl1.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.welvavelControl1_CellEditStarting);
            this.welvavelControl1.Enter += new System.EventHandler(this.welvavelControl1_Enter);
            // 
            // olvColumnDescription
            // 
            this.olvColumnDescription.AspectName = "SourceName";
            this.olvColumnDescription.Groupable = false;
            this.olvColumnDescription.IsEditable = false;
            this.olvColumnDescription.MinimumWidth = 130;
            this.olvColumnDescription.Text = "Description";
            this.olvColumnDescription.Width = 130;
            // 
            // olvColumnDestination
            // 
            this.olvColumnDestination.AspectName = "TargetTypeDisplayText";
            this.olvColumnDestination.FillsFreeSpace = true;
            this.olvColumnDestination.Groupable = false;
            this.olvColumnDestination.MinimumWidth = 130;
            this.olvColumnDestination.Text = "Destination";
            this.olvColumnDestination.Width = 130;
            // 
            // InsuranceMigrationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.welvavelControl1);
            this.Controls.Add(this.label1);
            this.Name = "InsuranceMigrationControl";
            this.Size = new System.Drawing.Size(270, 183);
            ((System.ComponentModel.ISupportInitialize)(this.welvavelControl1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
