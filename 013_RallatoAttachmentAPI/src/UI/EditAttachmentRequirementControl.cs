/*
 * Row in an attachment requirement list: the requirement editor beside a delete button. Bind
 * passes the view model down to the inner editor, exposes its attachment through Requirement and
 * enables the delete button from the view model's flag. Clicking the button raises RemoveClicked
 * with this control as sender, leaving the removal itself to the listener.
 */
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;
using Pelnero.Common.Entities;
using System;
using System.ComponentModel;
using Rallato.Controls.Core.Buttons;

namespace Rallato.AttachmentAPI.UI
{
    public class EditAttachmentRequirementControl : System.Windows.Forms.UserControl, INotifyPropertyChanged
    {
        internal EditAttachmentRequirementViewModel viewModel;
        private System.ComponentModel.IContainer components;
        internal AttachmentRequirementInfoControl attachmentRequirementInfoControl;
        private Rallato.Controls.Core.Buttons.DeleteButton buttonRemove;
        private System.Windows.Forms.ToolTip toolTip1;

        public event EventHandler RemoveClicked;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts as a new RequiredAttachment until Bind replaces it with the view model's
        /// attachment.
        /// </summary>
        private RequiredAttachment requirement { get; set; } = new RequiredAttachment();
        public RequiredAttachment Requirement
        {
            get => requirement;
            set
            {
                // An unchanged value raises no PropertyChanged.
                if(requirement != value)
                {
                    requirement = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Requirement)));
                }
            }
        }
        public EditAttachmentRequirementControl()
        {
            InitializeComponent();
            Load += EditAttachmentRequirementControl_Load;
        }

        private void EditAttachmentRequirementControl_Load(object sender, EventArgs e)
        {
        }

        private void RemoveButton_Clicked(object sender, EventArgs e)
        {
            RemoveClicked?.Invoke(this, EventArgs.Empty);
        }

        internal void Bind(EditAttachmentRequirementViewModel vm)
        {
            viewModel = vm;
            // Requirement is set to the object held in vm.Attachment, which the inner editor then
            // edits field by field.
            Requirement = vm.Attachment;
            attachmentRequirementInfoControl.Bind(vm);
            // Read once at bind time, so later changes to DeletedEnabled do not reach the button.
            buttonRemove.Enabled = vm.DeletedEnabled;
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.attachmentRequirementInfoControl = new AttachmentRequirementInfoControl();
            this.buttonRemove = new Rallato.Controls.Core.Buttons.DeleteButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // attachmentRequirementInfoControl
            // 
            this.attachmentRequirementInfoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.attachmentRequirementInfoControl.Location = new System.Drawing.Point(3, 3);
            this.attachmentRequirementInfoControl.Name = "attachmentRequirementInfoControl";
            this.attachmentRequirementInfoControl.Size = new System.Drawing.Size(321, 51);
            this.attachmentRequirementInfoControl.TabIndex = 0;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonRemove.Location = new System.Drawing.Point(324, 3);
            this.buttonRemove.Margin = new System.Windows.Forms.Padding(0);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(30, 51);
            this.buttonRemove.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonRemove, "Delete");
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.RemoveButton_Clicked);
            // 
            // EditAttachmentRequirementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.attachmentRequirementInfoControl);
            this.Controls.Add(this.buttonRemove);
            this.MinimumSize = new System.Drawing.Size(357, 57);
            this.Name = "EditAttachmentRequirementControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(357, 57);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
