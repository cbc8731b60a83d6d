using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallato.AttachmentAPI.Business;

namespace Rallato.AttachmentAPI.UI
{
    /// <summary>
    /// Turns automatic attaching on or off for the practice and for each attachment source, and opens a
    /// source's own auto-attach settings. OK saves the choices.
    /// </summary>
    public class ManageAttachmentSourcesForm : Form
    {
        private readonly ManageAttachmentViewModel _model;
        private readonly CheckBox _autoAttachCheckBox = new CheckBox { Text = "&Automatically acquire claim attachments", AutoSize = true, Location = new Point(8, 8) };
        private readonly FlowLayoutPanel _sourcesPanel = new FlowLayoutPanel { Location = new Point(8, 34), Size = new Size(350, 200), AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        private readonly Button _okButton = new Button { Text = "OK", Location = new Point(202, 242), DialogResult = DialogResult.OK };
        private readonly Button _cancelButton = new Button { Text = "Cancel", Location = new Point(283, 242), DialogResult = DialogResult.Cancel };
        private readonly List<SourceSettingsControl> _sources = new List<SourceSettingsControl>();

        private ManageAttachmentSourcesForm(ManageAttachmentViewModel model)
        {
            _model = model;
            Text = "Manage Attachment Sources";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(366, 274);
            Controls.AddRange(new Control[] { _autoAttachCheckBox, _sourcesPanel, _okButton, _cancelButton });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _okButton.Click += OkButton_Click;
        }

        public static void Launch(ManageAttachmentViewModel model)
        {
            using (var form = new ManageAttachmentSourcesForm(model))
            {
                form.ShowDialog();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _autoAttachCheckBox.Checked = _model.IsAutoAttachmentEnabled(out bool _);
            foreach (var source in _model.GetAttachmentSources())
            {
                var row = new SourceSettingsControl { SourceName = source.Title, Source = source };
                row.SourceEnabled = _model.GetSourceEnabledFlag(source);
                row.SettingsClick += (s, args) => _model.LaunchAutoAttachSettingsForm(((SourceSettingsControl)s).Source);
                _sources.Add(row);
                _sourcesPanel.Controls.Add(row);
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            _model.SetAutoAttachmentEnabled(_autoAttachCheckBox.Checked);
            foreach (var row in _sources)
            {
                if (row.SourceEnabled != _model.GetSourceEnabledFlag(row.Source))
                {
                    _model.SetSourceEnabledFlag(row.Source, row.SourceEnabled);
                }
            }
        }
    }
}
