using System;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Business;
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;

namespace Rallato.AttachmentAPI.UI
{
    /// <summary>
    /// The dialog of the payers' required claim attachments: the requirement list (add, edit, delete,
    /// import) and a Close button.
    /// </summary>
    public class ManageRequiredAttachmentsForm : Form, IManageRequiredAttachmentsView
    {
        private readonly ManageRequiredAttachmentsControl _requirementsControl = new ManageRequiredAttachmentsControl { Dock = DockStyle.Fill };
        private readonly Button _closeButton = new Button { Text = "&Close", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };

        public ManageRequiredAttachmentsForm()
        {
            Text = "Required Claim Attachments";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(760, 480);
            var buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            _closeButton.Location = new System.Drawing.Point(buttonPanel.Width - _closeButton.Width - 8, 5);
            buttonPanel.Controls.Add(_closeButton);
            Controls.Add(_requirementsControl);
            Controls.Add(buttonPanel);
            AcceptButton = _closeButton;
            CancelButton = _closeButton;
        }

        public void Bind(IManageRequiredAttachmentsViewModel viewModel)
        {
            _requirementsControl.Bind(viewModel);
        }

        /// <summary>Shows the requirements of the view model until the dialog is closed.</summary>
        public DialogResult View(IManageRequiredAttachmentsViewModel viewModel)
        {
            Bind(viewModel);
            return ShowDialog();
        }

        public void ExecuteOrInvoke(Action method)
        {
            if (InvokeRequired)
            {
                BeginInvoke(method);
                return;
            }
            method();
        }
    }
}
