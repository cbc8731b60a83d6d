/*
 * Editor for one attachment requirement: a procedure picker and a requirement combo box that write
 * their choices into the view model's attachment and revalidate it. Both handlers dereference the
 * view model, and Bind is where it is set. Bind fills the lists, picks initial selections from the
 * attachment and only then subscribes the handlers. It then pushes the current procedure code once
 * and validates.
 */
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;
using Pelnero.Common.Entities;
using Rallato.Common.Broker;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static Rallato.Controls.Selection.SelectProcedureControl;

namespace Rallato.AttachmentAPI.UI
{
    public class AttachmentRequirementInfoControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set by Bind. The handlers are subscribed only in Bind, after this is assigned.
        /// </summary>
        private EditAttachmentRequirementViewModel viewModel;
        private System.ComponentModel.IContainer components;
        private Rallato.Controls.Selection.SelectProcedureControl selectProcedureControl;
        private ComboBox requirementComboBox;
        private Label label1;
        private Panel panel1;

        public AttachmentRequirementInfoControl()
        {
            InitializeComponent();
        }

        #region Event Handlers

        private void SelectProcedureControl_SelectedValueChanged(object sender, EventArgs e)
        {
            viewModel.Attachment.AdaCode = selectProcedureControl.AdaCode;
            viewModel.ValidateAttachment();
        }
        private void RequirementComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // For a plain string list, SelectedValue is the string itself, so Description holds
            // the requirement text shown.
            viewModel.Attachment.Description = requirementComboBox.SelectedValue.ToString();
            viewModel.ValidateAttachment();
        }

        #endregion

        #region Construction and Destruction
        internal void Bind(EditAttachmentRequirementViewModel vm)
        {
            viewModel = vm;

            var list = vm.Data.GetRequirementList();
            // These two entries are removed from the list returned by GetRequirementList before it
            // is shown, so neither can be picked.
            list.Remove("Invalid");
            list.Remove("None");

            requirementComboBox.DataSource = list;
            // Tries to reselect the attachment's current description. If it is not in the list, s
            // is null and nothing is selected.
            var s = list.FirstOrDefault(r => r == viewModel.Attachment.Description);
            requirementComboBox.SelectedItem = s;
            // Subscribed after the first selection, so reselecting an existing description does
            // not rewrite it, but the fallback below does. For example, with list A, B, C and
            // description X, C is selected and the handler sets Description to C.
            requirementComboBox.SelectedIndexChanged += RequirementComboBox_SelectedValueChanged;
            if (requirementComboBox.SelectedItem == null)
            {
                requirementComboBox.SelectedItem = list.LastOrDefault();
            }
            // The first procedure is passed as the initial selection, and the lines below then
            // override it.
            selectProcedureControl.SetDataSource(vm.Data.Procedures, "ADACode", "Category", "DisplayDescription", vm.Data.Procedures.FirstOrDefault());
            selectProcedureControl.DescriptionDisplayMember = "Description";

            ProcedureCode pc = null;
            if(vm.Attachment.AdaCode != null)
            {
                // Matches by substring: the first procedure whose ADACode contains the
                // attachment's code is chosen, so a shorter code can match a longer one.
                pc = (ProcedureCode)vm.Data.Procedures.FirstOrDefault(p => (p as ProcedureCode).ADACode.Contains(vm.Attachment.AdaCode));
            }
            // Falls back to the first procedure when no code is set or nothing matches.
            selectProcedureControl.SelectedValue = pc ?? vm.Data.Procedures.FirstOrDefault();
            selectProcedureControl.SelectedValueChanged += SelectProcedureControl_SelectedValueChanged;

            // Runs the handler once by hand so the attachment's AdaCode is replaced by the
            // selected procedure's code, for example the first procedure's when nothing matched.
            SelectProcedureControl_SelectedValueChanged(null, null);

            viewModel.ValidateAttachment();
        }

        #region Component Designer generated code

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
            this.requirementComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.selectProcedureControl = new Rallato.Controls.Selection.SelectProcedureControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // requirementComboBox
            // 
            this.requirementComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.requirementComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.requirementComboBox.FormattingEnabled = true;
            this.requirementComboBox.Location = new System.Drawing.Point(140, 0);
            this.requirementComboBox.Name = "requirementComboBox";
            this.requirementComboBox.Size = new System.Drawing.Size(171, 21);
            this.requirementComboBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(10, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.label1.Size = new System.Drawing.Size(130, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Attachment &Requirement:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.requirementComboBox);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 28);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.panel1.Size = new System.Drawing.Size(314, 23);
            this.panel1.TabIndex = 2;
            // 
            // selectProcedureControl
            // 
            this.selectProcedureControl.Description = null;
            this.selectProcedureControl.DescriptionDisplayMember = null;
            this.selectProcedureControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.selectProcedureControl.DropText = "";
            this.selectProcedureControl.Location = new System.Drawing.Point(0, 0);
            this.selectProcedureControl.Name = "selectProcedureControl";
            this.selectProcedureControl.SelectedValue = null;
            this.selectProcedureControl.Size = new System.Drawing.Size(314, 28);
            this.selectProcedureControl.TabIndex = 0;
            // 
            // AttachmentRequirementInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.selectProcedureControl);
            this.Name = "AttachmentRequirementInfoControl";
            this.Size = new System.Drawing.Size(314, 51);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
        #endregion
    }
}
