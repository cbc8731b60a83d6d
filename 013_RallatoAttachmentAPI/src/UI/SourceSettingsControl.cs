/*
 * User control showing one attachment provider's name, an Enabled toggle button and a settings
 * button; settings clicks are forwarded through SettingsClick with the control as sender.
 */
using Rallato.Common.PartnerComponents;
using System;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.UI
{
    public partial class SourceSettingsControl : UserControl
    {
        public SourceSettingsControl()
        {
            InitializeComponent();
            _sourceEnabledButton.CheckedChanged += CheckButton_CheckedChanged;
        }

        private void CheckButton_CheckedChanged(object sender, EventArgs e)
        {
            _sourceEnabledButton.Text = _sourceEnabledButton.Checked ? "Enabled" : "Disabled";
        }

        public string SourceName
        {
            get { return _providerSourceName.Text; }
            set
            {
                _providerSourceName.Text = value;
            }
        }

        public bool SourceEnabled
        {
            get { return _sourceEnabledButton.Checked; }
            // CheckedChanged does not fire when the value is unchanged, so the label refresh is
            // called directly. Without it, setting false on a fresh control, whose designer text
            // reads Enabled, would leave that text in place.
            set
            {
                _sourceEnabledButton.Checked = value;
                CheckButton_CheckedChanged(null, new EventArgs());
            }
        }

        public event EventHandler SettingsClick;

        public IAttachmentProvider Source { get; set; }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            if (SettingsClick != null) { 
                SettingsClick.Invoke(this, e);
            }
        }
    }
}
