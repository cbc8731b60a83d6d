using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using Pelnero.Common.Entities;
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;
using Rallato.Controls.Core.Buttons;

namespace Rallato.AttachmentAPI.UI
{
    /// <summary>
    /// Adds or edits a payer's required claim attachments: the payer (chosen with Select Payor), one row
    /// per requirement (procedure code and requirement, with a delete button), Add, OK and Cancel.
    /// </summary>
    public class AddOrEditRequiredAttachmentDataForm : BaseView<IAddOrEditAttachmentRequirmentViewModel>, IAddOrEditAttachmentRequirmentView
    {
        private readonly Label _payorLabel = new Label { AutoSize = true, Location = new Point(8, 12) };
        private readonly Button _selectPayorButton = new Button { Text = "&Select Payor...", Location = new Point(8, 34), Width = 110 };
        private readonly AddButton _addButton = new AddButton { Location = new Point(124, 34), Size = new Size(30, 24) };
        private readonly FlowLayoutPanel _requirementsPanel = new FlowLayoutPanel { Location = new Point(8, 64), Size = new Size(380, 240), AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BorderStyle = BorderStyle.FixedSingle };
        private readonly Button _okButton = new Button { Text = "OK", Location = new Point(232, 312) };
        private readonly Button _cancelButton = new Button { Text = "Cancel", Location = new Point(313, 312) };

        public AddOrEditRequiredAttachmentDataForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(396, 344);
            Controls.AddRange(new Control[] { _payorLabel, _selectPayorButton, _addButton, _requirementsPanel, _okButton, _cancelButton });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _selectPayorButton.Click += (s, e) => ViewModel.SelectPayor();
            _addButton.Click += (s, e) => ViewModel.AddRequirement();
            _okButton.Click += (s, e) =>
            {
                ViewModel.DialogResult = DialogResult.OK;
                CloseView();
            };
            _cancelButton.Click += (s, e) =>
            {
                ViewModel.DialogResult = DialogResult.Cancel;
                CloseView();
            };
        }

        /// <summary>Shows the view model's payer and requirements; OK follows OkEnabled.</summary>
        protected override void Bind()
        {
            Text = ViewModel.Title;
            var notifying = ViewModel as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged -= ViewModel_PropertyChanged;
                notifying.PropertyChanged += ViewModel_PropertyChanged;
            }
            ShowRequirements();
            ShowState();
            ViewModel.UpdateOkEnabled();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IAddOrEditAttachmentRequirmentViewModel.Requirements))
            {
                ShowRequirements();
            }
            ShowState();
        }

        private void ShowState()
        {
            _payorLabel.Text = "Payor: " + ViewModel.PayorDescription;
            _selectPayorButton.Enabled = ViewModel.SelectPayorEnabled;
            _addButton.Enabled = ViewModel.AddEnabled;
            _okButton.Enabled = ViewModel.OkEnabled;
        }

        private void ShowRequirements()
        {
            _requirementsPanel.SuspendLayout();
            foreach (Control old in _requirementsPanel.Controls.Cast<Control>().ToList())
            {
                old.Dispose();
            }
            _requirementsPanel.Controls.Clear();
            foreach (RequiredAttachment requirement in ViewModel.Requirements)
            {
                var rowModel = new EditAttachmentRequirementViewModel(requirement, ViewModel);
                rowModel.PropertyChanged += (s, e) => ViewModel.UpdateOkEnabled();
                var row = new EditAttachmentRequirementControl();
                _requirementsPanel.Controls.Add(row);
                row.Bind(rowModel);
                row.RemoveClicked += (s, e) =>
                {
                    ViewModel.Selected = requirement;
                    ViewModel.DeleteRequirement();
                };
            }
            _requirementsPanel.ResumeLayout();
        }
    }
}
